/*
 * Swaps child a for child a+1: it removes child a's minimap icon and the object itself, activates
 * the next child and asks the parent's LevelHandler to show the transform button.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemiesRigSwitch : MonoBehaviour
{
    public void ActiveAIComponent(int a)
    {
        transform.GetChild(a).GetComponent<bl_MiniMapItem>().DestroyItem(true);
        transform.parent.GetComponent<LevelHandler>().ShowTransformationbutton();
        // Destroy takes effect after the current frame, so GetChild(a+1) below still finds the
        // next sibling.
        Destroy(transform.GetChild(a).gameObject);
        transform.GetChild(a+1).gameObject.SetActive(true);
    }

}
