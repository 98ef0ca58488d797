/*
 * Base component whose virtual onAlert only logs; CharacterBehaviour overrides it.
 */
using UnityEngine;

public class CommonCharacterBehaviour : MonoBehaviour {

				public virtual void onAlert ()
				{
								Debug.Log ("CommonCharacterBehaviour::onAlert()");
				}
}
