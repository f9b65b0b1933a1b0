/*
 * Loads the gun table from the "GunInfor" text resource into a static list that all callers share.
 * At the same moment it sorts guns into four drop-level lists. The constructor and both static
 * getters load only while the list is empty. Each JSON object's values are flattened in order and
 * read by position, so the order of fields in the file matters. Whether a gun is owned is read
 * from PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class LoadGunInfor
{
    /// <summary>
    /// 保存枪械信息的链表
    /// </summary>
    public static ArrayList listArrays = new ArrayList();
    /// <summary>
    /// Filled only during loading. They are created again just before each load.
    /// </summary>
    public static ArrayList DropLV_one;
    public static ArrayList DropLV_two;
    public static ArrayList DropLV_three;
    public static ArrayList DropLV_four;
    public GunInfor guninfor;

    public LoadGunInfor()
    {
        guninfor = new GunInfor();
        if (listArrays.Count == 0)
        {
            DropLV_one = new ArrayList();
            DropLV_two = new ArrayList();
            DropLV_three = new ArrayList();
            DropLV_four = new ArrayList();
            loadAllResources("GunInfor", listArrays);
        }
    }

    /// <summary>
    /// 得到所有物品信息的一个
    /// </summary>
    /// <param name="type">商店物品属性值</param>
    public GunInfor GetGunInfor(int type)
    {

        // Indexes by position in the file, not by gun ID. An index outside the list throws from
        // the ArrayList indexer.
        guninfor = (GunInfor)listArrays[type];
        return guninfor;
    }

    /// <summary>
    /// 得到所有物品信息
    /// </summary>
    public static ArrayList GetAllGun()
    {
        if (listArrays.Count == 0)
        {
            DropLV_one = new ArrayList();
            DropLV_two = new ArrayList();
            DropLV_three = new ArrayList();
            DropLV_four = new ArrayList();
            loadAllResources("GunInfor", listArrays);
        }
        return listArrays;
    }
    /// <summary>
    /// 根据某种筛选规则，返回符合要求的物品的具体信息集合
    /// </summary>
    /// <param name="GunType">物品类型：-1为全选；0为手枪类型；1为机枪类型</param>
    /// <param name="isHave">是否拥有：-1为全选；0为没有拥有；1为已拥有</param>
    /// <param name="GetType">获取方式：-1为全选；0为可直接获取的商店物品；1为不可获取的其它方式得到的物品</param>
    public static ArrayList GetSelectGunListID(int GunType, int isHave, int GetType)
    {
        if (listArrays.Count == 0)
        {
            DropLV_one = new ArrayList();
            DropLV_two = new ArrayList();
            DropLV_three = new ArrayList();
            DropLV_four = new ArrayList();
            loadAllResources("GunInfor", listArrays);
        }
        ArrayList gunIDs = new ArrayList();
        for (int i = 0; i < listArrays.Count; i++)
        {
            GunInfor gunInfor = (GunInfor)listArrays[i];

            if (GunType != -1)
            {

                if (gunInfor.Type != GunType)
                {
                    continue;
                }
            }

            if (isHave != -1)
            {
                if (gunInfor.isHave != isHave)
                {
                    continue;
                }
            }

            // Money 0 counts as GetType 0. Any other value, including -1, counts as 1.
            int GetTypeT = gunInfor.Money == 0 ? 0 : 1;

            if (GetType != -1)
            {
                if (GetTypeT != GetType)
                {
                    continue;
                }
            }
            gunIDs.Add(gunInfor);

        }
        // When a GunType 1 query matches nothing, the first loaded gun is returned instead of an
        // empty list.
        if (GunType == 1)
        {
            if (gunIDs.Count == 0)
            {
                gunIDs.Add(listArrays[0]);
            }
        }
        return gunIDs;
    }
    /// <summary>
    /// 将json的数据一行行分割
    /// </summary>
    public static void loadAllResources(string filename, ArrayList listArrays)
    {
        ArrayList Strs = new ArrayList();
        TextAsset json = Resources.Load("GunInfor") as TextAsset;
        JsonReader reader = new JsonReader(json.text);
        Strs.Clear();
        bool IsStartArr = false;
        while (reader.Read())
        {

            // Object braces are skipped. Outside an array, property names and array markers are
            // dropped and scalar values are kept. After an ArrayStart, every token's value is kept
            // until the matching ArrayEnd, which is itself dropped.
            if (reader.Token != JsonToken.ObjectStart && reader.Token != JsonToken.ObjectEnd)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                {
                    IsStartArr = false;
                }
                if (IsStartArr)
                {
                    Strs.Add(reader.Value);
                }
                else if (!(reader.Token == JsonToken.PropertyName || reader.Token == JsonToken.ArrayEnd || reader.Token == JsonToken.ArrayStart))
                {
                    Strs.Add(reader.Value);
                }

                if (reader.Token == JsonToken.ArrayStart)
                {
                    IsStartArr = true;
                }
            }
            // At each ObjectEnd, the values collected so far become one gun through fixed
            // positions 0 to 20. Fewer than 21 values make the indexer throw, and any values after
            // position 20 are ignored.
            if (reader.Token == JsonToken.ObjectEnd)
            {
                GunInfor mGunInfor = new GunInfor();
                mGunInfor.ID = int.Parse(Strs[0].ToString());
                mGunInfor.Type = int.Parse(Strs[1].ToString());
                mGunInfor.Name = Strs[2].ToString();
                mGunInfor.MC_up = int.Parse(Strs[3].ToString());
                mGunInfor.MC_spare = int.Parse(Strs[4].ToString());
                mGunInfor.MC_spare_up = int.Parse(Strs[5].ToString());
                mGunInfor.ReplaceSpeed = float.Parse(Strs[6].ToString());
                mGunInfor.Recoil = int.Parse(Strs[7].ToString());
                mGunInfor.RateOfFire = float.Parse(Strs[8].ToString());
                mGunInfor.Damage = int.Parse(Strs[9].ToString());
                mGunInfor.SightType = int.Parse(Strs[10].ToString());
                mGunInfor.MoveSpeed = float.Parse(Strs[11].ToString());
                mGunInfor.FireRange = float.Parse(Strs[12].ToString());
                mGunInfor.ImgWidth = int.Parse(Strs[13].ToString());
                mGunInfor.ImgHeight = int.Parse(Strs[14].ToString());
                mGunInfor.SightY = float.Parse(Strs[15].ToString());
                mGunInfor.Level = int.Parse(Strs[16].ToString());
                mGunInfor.Money = int.Parse(Strs[17].ToString());
                mGunInfor.DropLv = int.Parse(Strs[18].ToString());
                mGunInfor.PassDamage = float.Parse(Strs[19].ToString());
                mGunInfor.MusicName = Strs[20].ToString();

                // A gun with Money -1 counts as owned by default, and every other gun as not
                // owned. A value stored under "GunIsHave" plus the ID overrides the default.
                if (mGunInfor.Money == -1)
                {
                    mGunInfor.isHave = PlayerPrefs.GetInt("GunIsHave" + mGunInfor.ID, 1);
                }
                else
                {
                    mGunInfor.isHave = PlayerPrefs.GetInt("GunIsHave" + mGunInfor.ID, 0);
                }

                // DropLv -1, and any value outside 1 to 4, puts the gun in no drop list. Every gun
                // still goes into listArrays.
                switch (mGunInfor.DropLv)
                {
                    case -1:
                        break;
                    case 1:
                        DropLV_one.Add(mGunInfor);
                        break;
                    case 2:
                        DropLV_two.Add(mGunInfor);
                        break;
                    case 3:
                        DropLV_three.Add(mGunInfor);
                        break;
                    case 4:
                        DropLV_four.Add(mGunInfor);
                        break;
                }
                listArrays.Add(mGunInfor);
                // Cleared for each object, so the next gun's values start again at index 0.
                Strs.Clear();
            }
        }
        reader.Close();
    }
    /// <summary>
    /// Returns true only for a string that parses to 1. Other integers give false, and non-numeric
    /// text makes int.Parse throw.
    /// </summary>
    public bool GetBool(string s)
    {
        if (int.Parse(s) == 1)
        {
            return true;
        }
        return false;
    }
}
