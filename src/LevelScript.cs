/*
 * Holds one level's characters and its kill count. startGame starts the behaviour of each
 * character that has CharacterBehaviour and is active and enabled. alertAllcharacters calls
 * onAlert on each active CommonCharacterBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelScript : MonoBehaviour {
	/// <summary>
	/// GamePlayManager removes characters from this list as they die, so alerts reach only the
	/// living ones.
	/// </summary>
	public List<GameObject> _characters;

	[HideInInspector]
	public int killCount;

	public  bool isDay = false;

	void Start () {
		startGame ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void startGame () {
		foreach (GameObject _gO in _characters) {
			CharacterBehaviour _characterBeh = _gO.GetComponent<CharacterBehaviour> ();
			if (_characterBeh != null && _characterBeh.isActiveAndEnabled) {
				_characterBeh.startCharacterBehaviour ();
			}
		}
	}

	public void alertAllcharacters () {
		foreach (GameObject _gO in _characters) {
			if (_gO.GetComponent<CommonCharacterBehaviour> () != null) {
			CommonCharacterBehaviour _cBeh = _gO.GetComponent<CommonCharacterBehaviour> ();
				if (_cBeh != null && _cBeh.isActiveAndEnabled) {
					_cBeh.onAlert ();
				}
			}
		}
	}
}
