// Stand-in for the FPS weapons kit: the player, its weapons, one shot per fire press, and the AI type.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public GameObject weaponCameraObj;
	public PlayerWeapons PlayerWeaponsComponent;
}

public class PlayerWeapons : MonoBehaviour
{
	public int firstWeapon;
	public WeaponBehavior[] weaponOrder;

	/// <summary>
	/// Always the weaponOrder slot named by firstWeapon, so this stub has no weapon switching,
	/// unlike the kit.
	/// </summary>
	public WeaponBehavior CurrentWeaponBehaviorComponent {
		get { return weaponOrder [firstWeapon]; }
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public delegate void FireOneShot ();
	public delegate void BulletsUpdate (int clipSize, int bulletsLeft);
	public static event FireOneShot onFireOneShot;
	public static event BulletsUpdate onBulletsUpdate;

	public float fireRate;
	public int bulletsPerClip;
	public int bulletsLeft;
	public int bulletsToReload;
	public float damage = 100;
	public float range = 1000;
	float nextFireTime;

	public void Fire ()
	{
		if (bulletsLeft <= 0 || Time.time < nextFireTime)
			return;
		nextFireTime = Time.time + fireRate;
		bulletsLeft--;
		if (onFireOneShot != null)
			onFireOneShot ();
		if (onBulletsUpdate != null)
			onBulletsUpdate (bulletsPerClip, bulletsLeft);
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, range))
			hit.collider.SendMessageUpwards (hit.collider.name == "Head" ? "HeadShot" : "ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
}

public class InputControl : MonoBehaviour
{
	public GameObject fireButton;
	public PlayerWeapons playerWeapons;

	public void ButtonDown (GameObject obj)
	{
		if (obj == fireButton)
			playerWeapons.CurrentWeaponBehaviorComponent.Fire ();
	}

	// One shot per press: releasing has nothing to stop.
	public void ButtonUp (GameObject obj)
	{
	}
}

/// <summary>
/// Empty, unlike the kit's AI, which drives NPC movement and combat.
/// </summary>
public class AI : MonoBehaviour
{
}
