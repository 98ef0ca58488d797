using UnityEngine;

/// <summary>
/// A character's hit points. Hits arrive by SendMessage; the death reaches the character's own
/// scripts first, then the scene's manager through onDie. It dies once.
/// </summary>
public class S3DCharacterDamage : MonoBehaviour {
	public delegate void CharacterDie (GameObject characterObj);
	public static event CharacterDie onDie;

	public float hitPoints = 100;
	public bool hitHeadShot;

	public void ApplyDamage (float damage) {
		if (hitPoints <= 0)
			return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			SendMessage ("S3DCharacterDamage_onDie", gameObject, SendMessageOptions.DontRequireReceiver);
			if (onDie != null) {
				onDie (gameObject);
			}
		}
	}

	public void HeadShot (float damage) {
		if (hitPoints <= 0)
			return;
		hitHeadShot = true;
		ApplyDamage (damage);
	}
}
