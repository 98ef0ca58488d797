/*
 * A pickup that reacts to an object tagged Player entering it. It plays a sound, moves that object
 * to its next weapon, shows the next objective, activates every NextTarget object, then removes
 * its minimap item and destroys itself.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PickUpTools : MonoBehaviour {
	public GameObject[] NextTarget;
	public string SecondaryObj;
	// Use this for initialization
	void Start () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
			if (SoundManager_Script._instance != null)
			{
				SoundManager_Script._instance.PickUpSound();
			}
			other.gameObject.GetComponent<PlayerWeaponManager> ().switchWeapon ();
			Gameplay_Script_Handler.gsh.showSecondaryObjective (SecondaryObj);
            for (int a = 0; a < NextTarget.Length; a++)
            {
                NextTarget[a].SetActive(true);
            }

            //MiniMap
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(this.gameObject);
        }
    }
}
