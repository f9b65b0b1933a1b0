/*
 * Floating headshot popup that shows the headshot streak as "X" plus the count. Each frame it
 * lowers the alpha of its own material and of the count label, raises its local y by ScaleSpeed,
 * and destroys itself once alpha falls below 0.1.
 */
using UnityEngine;

public class HeadshotSpe : MonoBehaviour {
	bool isLost;     //是否消失
	/// <summary>
	/// //透明度衰减速度
	/// </summary>
	public float ColorSpeed;
	public float ScaleSpeed;
	public SpriteText Num;
	// Use this for initialization
	void Start () {
		isLost = true;
		if(Num!=null){
			Num.Text = "X"+GunControl.GetGunControl().ContinuousHeadShot.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isLost){
			Color newColor = GetComponent<MeshRenderer>().material.color;
			if(Num!=null){
				// The -= on the local copy runs on both lines. With a = 1 and ColorSpeed 0.05, the
				// label gets 0.95 and the popup's own material gets 0.90, so the popup fades twice
				// as fast.
				Num.renderer.material.color = new Color(newColor.r, newColor.g, newColor.b, newColor.a-=ColorSpeed);
			}			
			GetComponent<MeshRenderer>().material.color = new Color(newColor.r, newColor.g, newColor.b, newColor.a-=ColorSpeed);
			if(GetComponent<MeshRenderer>().material.color.a<0.1f){
				Died();
			}
			Vector3 reV = transform.localPosition;
			transform.localPosition = new Vector3(reV.x, reV.y+=ScaleSpeed, reV.z);
		}
	}
	public void Died(){
		// This destroys the whole GameObject, including a Num label that is its child.
		Destroy(transform.gameObject);
	}
}
