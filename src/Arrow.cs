using UnityEngine;

/// <summary>
/// Moves a pointer arrow back and forth between its anchor and a diagonal offset point, optionally
/// sliding in first, then hides itself after MaxNum round trips.
/// </summary>
public class Arrow : MonoBehaviour {
	
	public bool isStar;
	public bool isSlide;
	public float OffsetV;
	private Vector3 assign = new Vector3(0,0,-64);
	
	private Vector3 airV3;

	private bool isType = true;
	private int CurNum;

	private int L_R = 1;
	private int U_D = 1;
	
	public int MaxNum;
	
	public float Speed;
	
	// Use this for initialization
	void Start () {
		airV3 = new Vector3();
	}
	
	
	// Update is called once per frame
	void Update () {
		if(isSlide)
		{
			// Lerp by a fixed fraction per frame eases in without ever arriving, so the distance
			// check below ends the slide within 1 unit.
			transform.position = Vector3.Lerp(transform.position,assign,Speed);
			if(Vector3.Distance(transform.position,assign) <1)
			{
				isStar = true;
				isSlide = false;
			}
		}
		if(isStar)
		{
			
			// MaxNum of -1 loops forever; CurNum is never counted up in that case.
			if(CurNum < MaxNum || MaxNum == -1)
			{
				if(isType)
				{
					// Horizontal swing is half the vertical one; with OffsetV 40, LEFT_UP targets
					// assign plus (-20, 40).
					airV3.Set(assign.x + OffsetV /2 *L_R,assign.y + OffsetV*U_D,transform.position.z);
					transform.position = Vector3.Lerp(transform.position,airV3,Speed);
					if(Vector3.Distance(transform.position,airV3) < 1)
					{
						isType = false;
					}
				}
				else
				{
					transform.position = Vector3.Lerp(transform.position,assign,Speed);
					if(Vector3.Distance(transform.position,assign) < 1)
					{	
						if(MaxNum != -1)
						CurNum++;
						isType = true;
					}
				}
			}
			else
			{
				// Fires G_ACTORSTATE_NEXT after 0.1 seconds once the bounces are done, then resets CurNum
				// so the next Star call starts counting from zero.
				MessageDispatcher.Instance().DispatchMessage(0.1f,(int)EActorRole.EActorRole_Game,(int)EActorRole.EActorRole_Game,(int)G_ACTORSTATE.G_ACTORSTATE_NEXT,this,null);
				isStar = false;
				this.gameObject.active = false;
				CurNum = 0;
			}
		}
		
	}
	
	/// <summary>
	/// Scale mirrors the sprite to face dir, and L_R and U_D give the sign of the swing toward that
	/// corner.
	/// </summary>
	public void Star(Vector3 pos,bool Slide,ARROW_DIR dir)  
	{
		this.gameObject.active = true;
		switch(dir)
		{
		case ARROW_DIR.LEFT_UP:
			transform.localScale = new Vector3(1,1,1);
			L_R = -1;
			U_D = 1;
			break; 
		case ARROW_DIR.RIGHT_UP: 
			transform.localScale = new Vector3(-1,1,1);
			L_R = 1;
			U_D = 1;
			break; 
		case ARROW_DIR.LEFT_DWON:
			transform.localScale = new Vector3(1,-1,1);
			L_R = -1;
			U_D = -1;
			break; 
		case ARROW_DIR.RIGHT_DWON:
			transform.localScale = new Vector3(-1,-1,1);
			L_R = 1;
			U_D = -1;
			break; 
		}
		if(Slide)
		{
			isSlide = true;
		}
		else
		{
			transform.position = pos;
			isStar = true;
		}
		// When sliding, the arrow keeps its current position and travels toward pos from there.
		assign = pos; 
	}
	
	public void SetPos(Vector3 pos)
	{
		transform.position = pos;
	}
	
	public void End()
	{
		this.gameObject.active = false;
		isSlide = false;
		isStar = false;
		// Reset as a finished run does, so the next Star makes all its MaxNum round trips.
		CurNum = 0;
		isType = true;
		assign = new Vector3(0,0,-64);
	}
}
