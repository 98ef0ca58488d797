/*
 * Reacts to the player touching this object: a ladder shows the action button, and anything else
 * shows the door-open button and stores its door and house indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollisoinDetect : MonoBehaviour
{
    public bool Ladder;

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.CompareTag("Player"))
        {

            if (Ladder)
            {
                Gameplay_Script_Handler.gsh.ActionButton.SetActive(true);
            }
            else
            {
                Gameplay_Script_Handler.gsh.showDoorOpenBtn();
                // The door index is this object's place among its siblings and the house index is
                // its grandparent's; DoorOpenBtnPressed later reads both to find the door.
                GameConstants.doorNo = gameObject.transform.GetSiblingIndex();
                GameConstants.HouseNo = gameObject.transform.parent.parent.GetSiblingIndex();
            }

        }

    }
}
