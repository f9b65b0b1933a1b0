/*
 * Keeps the spawn and firing points for 2D monsters and creates monsters at them. Start stores
 * this instance in EasyC, gathers every BirthPointInfor under BirthPointF and FiringPointF, and
 * then gives each spawn point a z depth from its layer. LoadNpc fills Npc with the prefabs for the
 * current level. InstantiateNpc0 then picks one of them at random, places it at a chosen spawn
 * point, and hands it the firing points that share that spawn point's id. LoadNpc must run before
 * InstantiateNpc0 so that Npc is filled.
 */
using UnityEngine;

public class Easy2DControl : MonoBehaviour {

	public static Easy2DControl EasyC = null;
	public GameObject father;
	public BirthPointInfor[] BirthPoint;
	public BirthPointInfor[] FiringPoint;
	public GameObject BirthPointF;
	public GameObject FiringPointF;
	public int LayerSpace;
	public GameObject[] Npc = null;

	Vector3 AirVector3;

    public static Easy2DControl GetEasyC()
    {
        return EasyC;
    }
	
	void Start () 
	{
		EasyC = this;
		Debug.Log("BirthPoint : "+BirthPointF.transform.GetComponentsInChildren<BirthPointInfor>().Length);
		BirthPoint = BirthPointF.transform.GetComponentsInChildren<BirthPointInfor>();
		Debug.Log("BirthPoint : "+BirthPoint.Length);
		FiringPoint = FiringPointF.transform.GetComponentsInChildren<BirthPointInfor>();
		SetLayer();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	public void SetLayer()
	{
		LayerSpace = 32;
		AirVector3 = new Vector3();
		for (int i = 0; i < BirthPoint.Length; i++) 
		{
			// Keeps x and y and replaces z with 32 times the point's Layer divided by
			// GameGlobalInfor.AnimProportion, plus 0.2.
			AirVector3.Set(BirthPoint[i].transform.position.x,BirthPoint[i].transform.position.y,(LayerSpace*BirthPoint[i].GetComponent<BirthPointInfor>().Layer/GameGlobalInfor.AnimProportion)+0.2f);
			BirthPoint[i].transform.position = AirVector3;
		}
	}

	public void LoadNpc(string[][] MonName)
	{
		if(Npc.Length!=0)
		{
			for (int i = 0; i < Npc.Length; i++) 
			{
				Npc[i] = null;
				Resources.UnloadAsset(Npc[i]);
			}
			Npc = null;
		}
		// The array takes the length of the current level's row, so each name in that row gets one
		// slot.
		Npc = new GameObject[MonName[GameInfor.GetGameInfor().Game_LevelID].Length];
		for (int i = 0; i < Npc.Length; i++) 
		{
			Debug.Log("MonName[GameInfor.GetGameInfor().Game_LevelID][i] : "+MonName[GameInfor.GetGameInfor().Game_LevelID][i]);
			// The prefab path is "Prefab/NPC/" plus the name. The "as" cast leaves the slot null
			// when nothing loads under that path.
			Npc[i] = Resources.Load("Prefab/NPC/"+MonName[GameInfor.GetGameInfor().Game_LevelID][i]) as GameObject;
		}
	}
	
	public void InstantiateNpc0(int id,int birth,int Difficulty)
	{
		BirthPointInfor[] BPI_s;
		int Num = 0;
		GameObject Airobj;
		// The first pass counts the matching firing points so the second pass can fill an array of
		// exactly that size. For example, three firing points sharing the spawn point's id give
		// BPI_s a length of 3.
		for (int i = 0; i < FiringPoint.Length; i++) 
		{
			if(BirthPoint[birth].id == FiringPoint[i].id)
			{
				Num++;
			}
		}

		BPI_s = new BirthPointInfor[Num];
		Num = 0;

		for (int i = 0; i < FiringPoint.Length; i++) 
		{
			if(BirthPoint[birth].id == FiringPoint[i].id)
			{
				BPI_s[Num]=FiringPoint[i];
				Num++;
			}
		}

		int k = Random.Range(0,Npc.Length);
		if(Npc[k].GetComponent<Monster>().M_Type!=M_TYPE.M_TYPE_TEACHING)
		{
			Airobj = Instantiate(Npc[k],BirthPoint[birth].transform.position,Quaternion.identity) as GameObject;
		}
		else
		{
			// A teaching monster is tilted 90 degrees about x. It goes to spawn point 0 when id is
			// 2 and to the given spawn point otherwise, but SetInfor below still reads scale and
			// layer from the given point.
			Airobj = Instantiate(Npc[k],BirthPoint[(id-2)==0 ? 0 : birth].transform.position,Quaternion.Euler(new Vector3(90,0,0))) as GameObject;
		}
		Airobj.transform.parent = father.transform;
		Airobj.GetComponent<Monster>().SetInfor(id,BirthPoint[birth].scale,BirthPoint[birth].Layer,BPI_s,Difficulty,BirthPoint[birth]);
		// The name comes from Game_MonsterName at the same level and the same random index k used
		// to pick the prefab.
		Airobj.name = GameInfor.GetGameInfor().Game_MonsterName[GameInfor.GetGameInfor().Game_LevelID][k];
		Airobj.GetComponent<ActorMonsters>().ReState(id);
	}
}
