/*
 * Declares a component class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCCWheelCamera : MonoBehaviour
{

}
