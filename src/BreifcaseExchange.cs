/*
 * Stages a timed briefcase swap between two characters. Both pause and idle for talkingTime
 * seconds. After six seconds this character plays the exchange animation, and one second later the
 * visible briefcase passes to the other character by toggling their briefCase objects. Any
 * character alert cancels the pending coroutines and resumes this character's movement.
 */
using UnityEngine;
using System.Collections;

public class BreifcaseExchange : MonoBehaviour
{
	CharacterBehaviour _characterBehav;
	GameObject _otherGuy;
	public GameObject briefCase;
	public bool targetGuy;
	public int talkingTime=10;
	void OnEnable(){
		CharacterBehaviour.OnCharacterAlert += CharacterBehaviour_OnCharacterAlert;
		if(targetGuy){
			GamePlayManager.onWrongEnemyKilled += GamePlayManager_onWrongEnemyKilled;
		}
	}
	void OnDisable(){
		CharacterBehaviour.OnCharacterAlert -= CharacterBehaviour_OnCharacterAlert;
		if(targetGuy){
			GamePlayManager.onWrongEnemyKilled -= GamePlayManager_onWrongEnemyKilled;
		}
	}

	// Use this for initialization
	void Start () {
		_characterBehav = gameObject.GetComponent<CharacterBehaviour>();
	}
	
	/// <summary>
	/// Start must have cached _characterBehav before this runs, and otherGuy needs a
	/// CharacterBehaviour now and a BreifcaseExchange with briefCase set by the swap step.
	/// </summary>
	public void BriefCaseExchangeWith(GameObject otherGuy){
		_otherGuy = otherGuy;
		CharacterBehaviour otherGuyBehav = otherGuy.GetComponent<CharacterBehaviour>();
		StartCoroutine("replacingBriefCasesCR");
		_characterBehav._spMove.Pause(talkingTime);
		otherGuyBehav._spMove.Pause(talkingTime);
		_characterBehav.playAnimation(CharacterAnimEnum.unarmed_idle_01);
		otherGuyBehav.playAnimation(CharacterAnimEnum.unarmed_idle_01);
		StartCoroutine("resumeWalkingCR",otherGuyBehav);
	}

	IEnumerator resumeWalkingCR(CharacterBehaviour otherGuyBehav){
		yield return new WaitForSeconds(talkingTime);
		_characterBehav.playAnimation(CharacterAnimEnum.Suitcase_walk);
		otherGuyBehav.playAnimation(CharacterAnimEnum.Suitcase_walk);
	}
	void CharacterBehaviour_OnCharacterAlert (GameObject character)
	{
		// The coroutines were started by name, so stopping them by name matches them; only this
		// character's movement is resumed here.
		StopCoroutine("resumeWalkingCR");
		StopCoroutine("replaceBriefCaseEndCR");
		StopCoroutine("replacingBriefCasesCR");
		_characterBehav._spMove.Resume();
	}
	IEnumerator replacingBriefCasesCR(){
		yield return new WaitForSeconds(6);
		_characterBehav.playAnimation(CharacterAnimEnum.bage_exchange_L);
		StartCoroutine("replaceBriefCaseEndCR");

	}
	IEnumerator replaceBriefCaseEndCR(){
		yield return new WaitForSeconds(1);
		BreifcaseExchange otherGuyBCase = _otherGuy.GetComponent<BreifcaseExchange>();
		otherGuyBCase.briefCase.SetActive(true);
		briefCase.SetActive(false);
	}
	/// <summary>
	/// Returns true for any killed character other than this one.
	/// </summary>
	bool GamePlayManager_onWrongEnemyKilled (GameObject killedGuy)
	{
		if(killedGuy != gameObject)
			return true;
		return false;
	}
}
