/*
 * Builds the default save data for a new game. Nested serializable classes describe fish, coins,
 * maps, upgrades, storage items, missions and quests. Each Create method fills one of these with
 * fixed starting values and passes it to Ultis.SaveData under its own .json name. Start, which
 * Unity runs on this component, calls six creators in a fixed order, but only when
 * DataMission.json is missing from Application.persistentDataPath. CreateDataQuest is public and
 * Start does not call it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data : MonoBehaviour
{
    [System.Serializable]
    public class FishObject
    {
        public int id;

        public int[] numberInMap;
        public float speedMove;
        public float speedSeek;
        public float speedFlee;
        public float[] defend;
        public float distance;
        public int coin;

        /// <summary>
        /// The parameter order (speedMove, speedSeek, speedFlee, distance, defend, coin) differs
        /// from the field order, so callers must match it. The arrays are stored by reference
        /// rather than copied, so fish built from one array share it in memory.
        /// </summary>
        public FishObject(int id, int[] map, float speedMove, float speedSeek,
                          float speedFlee, float distance, float[] defend, int coin)
        {
            this.id = id;

            this.numberInMap = map;
            this.speedMove = speedMove;
            this.speedFlee = speedFlee;
            this.speedSeek = speedSeek;
            this.distance = distance;
            this.defend = defend;
            this.coin = coin;
        }
    }

    [System.Serializable]
    public class DataFish
    {
        /// <summary>
        /// CreateDataFish puts ids 1 to 30 in listFish and ids 31 to 36 in listFishSpecial.
        /// </summary>
        public List<FishObject> listFish;
        public List<FishObject> listFishSpecial;

        public DataFish(List<FishObject> listFish, List<FishObject> listFishSpecial)
        {
            this.listFish         = listFish;
            this.listFishSpecial = listFishSpecial;
        }
    }

    [System.Serializable]
    public class CoinData
    {
        public int curCoin;
        public int curMoney;

        public CoinData(int coin, int money)
        {
            this.curCoin  = coin;
            this.curMoney = money;
        }
    }

    [System.Serializable]
    public class MapInfo
    {
        public int   indexMap;
        public float numberStar;
        public int   status;


        public MapInfo(int indeMap, float numberStar, int status)
        {
            this.indexMap    = indeMap;
            this.numberStar = numberStar;
            this.status      = status;
        }
    }

    [System.Serializable]
    public class DataMap
    {
        public List<MapInfo> listMap;
        public int           curMap;
        public int mapCompleted;

        public DataMap(List<MapInfo> listMap, int curMap, int mapCompleted)
        {
            this.listMap      = listMap;
            this.curMap       = curMap;
            this.mapCompleted = mapCompleted;
        }

        /// <summary>
        /// Sums numberStar over every map. An empty list gives 0; for example, maps with 3, 2.5 and
        /// 0 stars give 5.5. The loop runs over listMap directly, so it needs a non-null list.
        /// </summary>
        public float GetTotalStar()
        {
            float star = 0f;
            foreach (MapInfo obj in listMap)
            {
                star += obj.numberStar;
            }
            return star;
        }
    }

    [System.Serializable]
    public class UpgradeObj
    {
        public float total;
        public float add;
        public int[] cost;
        public int curUpdate;

        public UpgradeObj(float total, float add, int[] cost, int curUpdate)
        {
            this.total     = total;
            this.add     = add;
            this.cost   = cost;
            this.curUpdate = curUpdate;
        }
    }

    [System.Serializable]
    public class DataUpgrade
    {
        public List<UpgradeObj> listUpgrade;

        public DataUpgrade(List<UpgradeObj> listUpgrade)
        {
            this.listUpgrade = listUpgrade;
        }
    }

    [System.Serializable]
    public class StorageObj
    {
        public string name;
        public string info;
        public int    number;
        public int    cost;
        public bool   isCoin;
        public int    add;

        /// <summary>
        /// The constructor takes add before cost, which is the reverse of the field order.
        /// </summary>
        public StorageObj(string name, string info, int number, int add, int cost, bool isCoin)
        {
            this.name   = name;
            this.info   = info;
            this.number = number;
            this.cost   = cost;
            this.isCoin = isCoin;
            this.add    = add;
        }
    }

    [System.Serializable]
    public class DataStorage
    {
        public List<StorageObj> typeStorage;
        public int equip;

        public DataStorage(List<StorageObj> list, int equip)
        {
            this.typeStorage = list;
            this.equip       = equip;
        }
    }

    [System.Serializable]
    public class MissionObj
    {
        public int   index;
        public int   idFish;
        public int   cur;
        public int   max;
        public float cost;
        public bool  isCompleted;
        public int   map;
        public float star;

        /// <summary>
        /// The constructor takes map before idFish, and star before isCompleted.
        /// </summary>
        public MissionObj(int index, int map, int idFish, int cur, int max, float cost, float star, bool isCompleted)
        {
            this.index       = index;
            this.map         = map;
            this.idFish      = idFish;
            this.cur         = cur;
            this.max         = max;
            this.cost        = cost;
            this.star    = star;
            this.isCompleted = isCompleted;
        }
    }

    [System.Serializable]
    public class DataMission
    {
        public List<MissionObj> missions;

        public DataMission(List<MissionObj> mission)
        {
            this.missions = mission;
        }
    }

    /// <summary>
    /// Four constructors, chosen by argument count and by whether the second argument is a string,
    /// each build the display name from their own inputs. Fields a constructor does not set keep
    /// their defaults: 0, false or null.
    /// </summary>
    [System.Serializable]
    public class QuestObject
    {
        public int id;

        public string name = "";
        public string idFish;
        public int    star;
        public bool   status;
        public int    coin;
        public int    money;
        public int cur;
        public int max;
        public bool   isCompleted;
        public bool   isRecieved;


        public QuestObject(int id, string idFish, int coin, int money, int cur, int max, bool isCompleted, bool status, bool isRecieved)
        {
            this.id           = id;
            this.name         = "Catch " + max + " " + idFish;
            this.coin         = coin;
            this.money        = money;
            this.idFish       = idFish;
            this.cur         = cur;
            this.max         = max;
            this.isCompleted  = isCompleted;
            this.status       = status;
            this.isRecieved   = isRecieved;
        }


        public QuestObject(int id, int star, int money, bool isCompleted, bool status, bool isRecieved)
        {
            this.id           = id;
            // This overload has six parameters. It sets star and money but leaves coin, idFish,
            // cur and max at their defaults.
            this.name         = "Earn " + star + "Stars";
            this.money        = money;
            this.star        = star;
            this.isCompleted  = isCompleted;
            this.status       = status;
            this.isRecieved   = isRecieved;
        }

        public QuestObject(int id, string idFish, int coin, int money, bool isCompleted, bool status, bool isRecieved)
        {
            this.id           = id;
            this.name         = "Break your line while reeling a " + idFish;
            this.coin         = coin;
            this.money        = money;
            this.idFish       = idFish;
            this.isCompleted  = isCompleted;
            this.status       = status;
            this.isRecieved   = isRecieved;
        }


        /// <summary>
        /// This overload is told apart from the fish break-line one only by its int second
        /// argument.
        /// </summary>
        public QuestObject(int id, int coin, int money, int max, bool isCompleted, bool status, bool isRecieved)
        {
            this.id           = id;
            this.name         = "Break your line " + max  +   " times";
            this.coin         = coin;
            this.money        = money;
            this.max         = max;
            this.isCompleted  = isCompleted;
            this.status       = status;
            this.isRecieved   = isRecieved;
        }
    }

    [System.Serializable]
    public class DataQuest
    {
        public List<QuestObject> questsFish;
        public List<QuestObject> questsStar;
        public List<QuestObject> questsBreakLine;
        public List<QuestObject> questsBreakNumber;

        public DataQuest(List<QuestObject> questsFish, List<QuestObject> questsStar, List<QuestObject> questsBreakLine,
                         List<QuestObject> questsBreakNumber)
        {
            this.questsFish       = questsFish;
            this.questsStar       = questsStar;
            this.questsBreakLine  = questsBreakLine;
            this.questsBreakNumber = questsBreakNumber;
        }
    }

    // Use this for initialization
    void Start()
    {
        // DataMission.json is the name CreateDataMission passes to Ultis.SaveData, and
        // CreateDataMission runs last below. Its presence therefore skips all six creators.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/DataMission.json"))
        {
            // The creators are independent of each other. The order matters only because the
            // mission file is checked as the marker above.
            CreateDataFish();
            CreateDataStorage();
            CreateDataCoin();
            CreateDataUpgrade();
            CreateDataMap();
            CreateDataMission();
        }
    }

    public void CreateDataQuest()
    {
        List<QuestObject> questsStar = new List<QuestObject>();
        for (int i = 0; i < 10; i++)
        {
            // This resolves to the six-argument star overload: star 10, money 5, named "Earn
            // 10Stars".
            questsStar.Add(new QuestObject(i, 10, 5, false, false, false));
        }

        List<QuestObject> questsBreakNumber = new List<QuestObject>();
        for (int i = 0; i < 10; i++)
        {
            questsBreakNumber.Add(new QuestObject(i, 10, 200, 0, false, false, false));
        }

        List<QuestObject> questsFish = new List<QuestObject>();
        for (int i = 0; i < 30; i++)
        {
            // LoadData.Ins.inputQuest must have at least 30 entries, each with a fish object
            // carrying a Fish component. The nine-argument overload gives coin 200, money 0, cur
            // 0, max 10 and the name "Catch 10 " plus nameFish.
            questsFish.Add(new QuestObject(i,LoadData.Ins.inputQuest[i].fish.GetComponent<Fish>().nameFish, 200,0,0,10,false,false,false));
        }

        List<QuestObject> questsBreakLine = new List<QuestObject>();
        for (int i = 0; i < 30; i++)
        {
            // The string second argument selects the break-line-on-a-fish overload: coin 200,
            // money 0, cur and max left at 0.
            questsBreakLine.Add(new QuestObject(i, LoadData.Ins.inputQuest[i].fish.GetComponent<Fish>().nameFish, 200,0,false,false,false));
        }
        DataQuest dataQuest = new DataQuest(questsFish, questsStar, questsBreakLine, questsBreakNumber);
        // The quest data goes to DataArchi.json, not to a file named after quests.
        Ultis.SaveData<DataQuest>("DataArchi.json", dataQuest);
    }

    void CreateDataFish()
    {
        List<FishObject> listFish = new List<FishObject>();
        List<FishObject> listFishSpecial = new List<FishObject>();
        // Every fish receives this same array instance. Changing it before the save would change
        // all 36 entries.
        int[]             map         = new int[] { 10, 0, 0, 0, 0, 0, 0, 0 };
        for (int i = 0; i < 30; i++)
        {
            // Ids run from 1 to 30. Every regular fish gets speedMove 0.07, speedSeek 10,
            // speedFlee 17, distance 2, eight defend values of 5 and coin 20.
            listFish.Add(new FishObject(i + 1, map, 0.07f, 10.0f, 17.0f, 2, new float[] { 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f }, 20));
        }

        // Starting at i = 30 continues the id sequence, so special fish get ids 31 to 36 with the
        // same stats as regular ones.
        for (int i = 30; i < 36; i++)
        {
            listFishSpecial.Add(new FishObject(i + 1, map, 0.07f, 10.0f, 17.0f, 2, new float[] { 5f, 5f, 5f, 5f, 5f, 5f, 5f, 5f }, 20));
        }

        DataFish data = new DataFish(listFish, listFishSpecial);
        Ultis.SaveData<DataFish>("DataFish.json", data);
    }

    void CreateDataStorage()
    {
        List<StorageObj> list = new List<StorageObj>();
        for (int i = 0; i < 4; i++)
        {
            // Four identical entries: number 0, add 10, cost 1000, isCoin true.
            list.Add(new StorageObj("type1", "fishing", 0, 10, 1000, true));
        }

        // equip starts at 0, the first storage entry.
        DataStorage data = new DataStorage(list, 0);
        Ultis.SaveData<DataStorage>("DataStorage.json", data);
    }

    void CreateDataCoin()
    {
        // The player starts with 10000 in both curCoin and curMoney.
        CoinData dataCoin = new CoinData(10000, 10000);
        Ultis.SaveData<CoinData>("DataCoin.json", dataCoin);
    }

    void CreateDataUpgrade()
    {
        List<UpgradeObj> list = new List<UpgradeObj>();

        // One six-entry cost array is shared by all four upgrades.
        int[] cost = new int[] { 200, 800, 1200, 3200, 5000, 7000 };
        // The four entries start at total/add values of 8/2, 10/2, 3/0.1 and 10/2, each with
        // curUpdate 0.
        list.Add(new UpgradeObj(8f, 2f, cost, 0));

        list.Add(new UpgradeObj(10f, 2f, cost, 0));

        list.Add(new UpgradeObj(3f, 0.1f, cost, 0));

        list.Add(new UpgradeObj(10f, 2f, cost, 0));
        DataUpgrade data = new DataUpgrade(list);
        Ultis.SaveData<DataUpgrade>("DataUpgrade.json", data);
    }

    void CreateDataMap()
    {
        List<MapInfo> list = new List<MapInfo>();
        for (int i = 0; i < 8; i++)
        {
            // indexMap runs from 1 to 8, while the list positions run from 0 to 7. Every map
            // starts with 0 stars and status 0.
            list.Add(new MapInfo(i + 1, 0, 0));
        }

        DataMap data = new DataMap(list, 0, 0);
        Ultis.SaveData<DataMap>("DataMap.json", data);
    }

    void CreateDataMission()
    {
        List<MissionObj> listMis = new List<MissionObj>();

        int map = 0;
        // This creates 32 missions, four per map across eight maps, matching the eight maps from
        // CreateDataMap.
        for (int i = 0; i < 32; i++)
        {
            // map increases before each group of four. For example, i = 0 to 3 give map 1, i = 4
            // gives map 2, and i = 31 gives map 8.
            if (i % 4 == 0)
            {
                map += 1;
            }
            // Each mission targets fish id i + 1, so ids 1 to 32 are used. Each starts at cur 0,
            // needs max 20, costs 0, is worth 1 star and is not completed.
            listMis.Add(new MissionObj(i, map, i + 1, 0, 20, 0, 1, false));
        }

        DataMission data = new DataMission(listMis);
        Ultis.SaveData<DataMission>("DataMission.json", data);
    }
}
