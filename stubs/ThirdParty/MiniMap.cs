// Stand-in for the minimap plug-in: the map's followed target and removable map items.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem (bool inmediate)
	{
		Debug.Log ("minimap item removed: " + gameObject.name);
		Destroy (this);
	}
}
