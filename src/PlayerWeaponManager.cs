/*
 * Keeps one of allWeapons active and sets it as the melee manager's right-hand weapon. Number 0
 * means no weapon and n means allWeapons[n - 1]; switchWeapon steps through 0 to Length, so with 3
 * weapons it goes 1, 2, 3, 0, 1.
 */
using UnityEngine;

public class PlayerWeaponManager : MonoBehaviour {
	public GameObject[] allWeapons;
	int currentWeapon;
	// Use this for initialization
	void Start () {
		
	}
	//Called from LevelHandler.cs
	public void assignWeapon(int weaponNumber){
		for (int a = 0; a < allWeapons.Length; a++) {
			allWeapons [a].SetActive (false);
		}
		if (weaponNumber != 0) {
			this.gameObject.GetComponent<vMeleeManager> ().rightWeapon = allWeapons [weaponNumber - 1].transform.GetChild(0).GetComponent<vMeleeWeapon>();
			allWeapons [weaponNumber - 1].SetActive (true);
		} 
		else {
			this.gameObject.GetComponent<vMeleeManager> ().rightWeapon = null;
		}
	}
	//Called from Pick Trigger
	public void switchWeapon(){
		currentWeapon++;
		currentWeapon %= allWeapons.Length + 1;
		assignWeapon (currentWeapon);
	}
}
