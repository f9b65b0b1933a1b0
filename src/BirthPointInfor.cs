/*
 * Holds inspector-set layer, scale and id values; it has no behaviour.
 */
using UnityEngine;

public class BirthPointInfor : MonoBehaviour {
	
	public int Layer;
	public float scale;
	public int id;
}
