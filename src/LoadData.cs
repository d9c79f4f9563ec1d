using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using static Data;

/// <summary>
/// Reads the save files that Data writes, for the menu and the play scene.
/// </summary>
public class LoadData : MonoBehaviour
{
	[System.Serializable]
	public class InputQuest
	{
		public GameObject fish;
	}

	public static LoadData Ins;
	public Data data;
	//one entry per fish, in id order; Data.CreateDataQuest reads 30 of them
	public InputQuest[] inputQuest;
	public DataMap dataMap;
	public DataQuest dataQuest;
	public DataStorage dataStorage;
	public DataUpgrade dataUpgrade;
	//the missions of the map picked last
	public List<MissionObj> missions;
	public TypeHook typeHook;
	public float totalAtt;
	public float totalLine;

	void Awake ()
	{
		if (Ins == null) {
			Ins = this;
		}
	}

	public void LoadDataStart ()
	{
		dataMap = Ultis.ReadData<DataMap> ("DataMap.json");
		//curMap is 0 until a map has been played
		if (dataMap.curMap > 0) {
			MapControl.Ins.BackToMapPlayLast ();
		}
	}

	public void LoadDataStorage ()
	{
		dataStorage = Ultis.ReadData<DataStorage> ("DataStorage.json");
		typeHook = (TypeHook)dataStorage.equip;
	}

	public void LoadDataUpgrade ()
	{
		dataUpgrade = Ultis.ReadData<DataUpgrade> ("DataUpgrade.json");
		totalAtt = dataUpgrade.listUpgrade [0].total;
		totalLine = dataUpgrade.listUpgrade [1].total;
	}

	public void LoadDataQuest ()
	{
		if (!File.Exists (Path.Combine (Application.persistentDataPath, "DataArchi.json"))) {
			data.CreateDataQuest ();
		}
		dataQuest = Ultis.ReadData<DataQuest> ("DataArchi.json");
	}

	public void LoadDataMission (int map)
	{
		missions = Ultis.ReadData<DataMission> ("DataMission.json").missions.FindAll (m => m.map == map);
	}

	public void LoadDataFish ()
	{
		DataFish dataFish = Ultis.ReadData<DataFish> ("DataFish.json");
		List<FishObject> all = dataFish.listFish.Concat (dataFish.listFishSpecial).ToList ();
		foreach (Fish fish in FindObjectsOfType<Fish> ()) {
			FishObject obj = all.Find (f => f.id == fish.id);
			fish.speedMove = obj.speedMove;
			fish.speedSeek = obj.speedSeek;
			fish.speedFlee = obj.speedFlee;
			fish.distance = obj.distance;
			fish.coin = obj.coin;
			fish.defend = obj.defend [MapControl.mapSelected - 1];
		}
	}
}
