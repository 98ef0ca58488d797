using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; Start and Update are both empty.
/// </summary>
public class RCCHoodCamera : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
