/*
 * Applies the inspector-set sorting layer name and order to this object's MeshRenderer once, in
 * Awake; later changes to the fields are not applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortingLayerExposer : MonoBehaviour {
	public string SortingLayerName = "Default";
	public int SortingOrder = 10;
	
	void Awake () {
		gameObject.GetComponent<MeshRenderer>().sortingLayerName = SortingLayerName;
		gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
	}
}
