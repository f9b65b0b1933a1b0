/*
 * Makes a dropped item fade out after LostTime: Start schedules Lost, which sets isLost, and
 * Update then lowers the material alpha by 0.01 per frame and destroys the object once alpha falls
 * below 0.1.
 */
using UnityEngine;

public class Drop : MonoBehaviour {
	
	private bool isLost;
	public float LostTime;
	
	public int type;
	public int gunID;
	// Use this for initialization
	void Start () {
		Invoke("Lost",LostTime);
	}   
	
	// Update is called once per frame
	void Update () {
		if(isLost)
		{
			Color color = GetComponent<MeshRenderer>().material.color;
            GetComponent<MeshRenderer>().material.color = new Color(color.r, color.g, color.b, color.a -= 0.01f);
            if (GetComponent<MeshRenderer>().material.color.a < 0.1f)
            {
                Died();
            }
			
		}
	}
	
	public void SetType(int t,int id)
	{
		type = t;
		gunID = id;
	}
	
	void Lost()
	{
		isLost = true;
	}
	
	public void Died()
	{
		Destroy(transform.gameObject);
		
	}
}
