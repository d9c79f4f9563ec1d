/*
 * Drives the menu scene through a Host built on a fresh temp directory, sending text commands with
 * Do and checking save files, map browsing, bottom tabs, settings and ad state. Each test makes
 * its own directory with NewDir, so save files do not carry over between tests. A test that needs
 * an earlier run builds a second Host on the same directory. LitDots turns the lit page dots into
 * an index string that is compared with the expected current map. The assembly attribute turns off
 * parallel runs for both test classes, since they share static state such as PlayerPrefs and
 * LoadData.Ins.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Data;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests
{
	/// <summary>
	/// CreateTempSubdirectory makes a new, uniquely named folder under the system temp path, so
	/// each call gets an empty save directory; PlayTests also uses it.
	/// </summary>
	internal static string NewDir ()
	{
		return Directory.CreateTempSubdirectory ("fishing").FullName;
	}

	/// <summary>
	/// Returns the indices of dot children whose sprite is spriteDots[1], joined by commas; with
	/// eight dots and only the third lit it returns "2".
	/// </summary>
	static string LitDots (MapControl map)
	{
		Transform dots = map.gridDot.transform;
		return string.Join (",", Enumerable.Range (0, dots.childCount).Where (i => dots.GetChild (i).GetComponent<Image> ().sprite == map.spriteDots [1]));
	}

	[Fact]
	public void FirstStartWritesTheSaveFilesAndOpensTheMapTab ()
	{
		string dir = NewDir ();
		MenuScene menu = new Host (dir).menu;
		// The file name is passed as the failure message, so a failed check reports which save
		// file was not written.
		foreach (string file in new [] { "DataFish", "DataStorage", "DataCoin", "DataUpgrade", "DataMap", "DataMission" }) {
			Assert.True (File.Exists (Path.Combine (dir, file + ".json")), file);
		}
		MapControl map = menu.map;
		// Only the first of the four bottom tabs is active, which is the map tab.
		Assert.Equal (new [] { true, false, false, false }, map.tabGribBottom.Select (t => t.activeSelf));
		Assert.Equal (8, map.gridDot.transform.childCount);
		Assert.Equal ("0", LitDots (map));
		// Map positions follow -200 - 900 × index, so map index 0 sits at -200.
		Assert.Equal (new Vector3 (-200, 200), map.gridMap.transform.localPosition);
		Assert.True (map.btnNext.activeSelf && !map.btnPre.activeSelf);
		Assert.True (menu.ads.bannerView.isShowing);
		AudioSource music = menu.sound.GetComponent<AudioSource> ();
		Assert.True (music.isPlaying && music.loop);
		Assert.Equal ("musicMenu", music.clip.name);
	}

	[Fact]
	public void NextStartReturnsToTheMapPlayedLast ()
	{
		string dir = NewDir ();
		Host first = new Host (dir);
		// Playing map 3 should be remembered, so the second Host on the same directory opens on
		// it.
		first.Do ("map 3");
		first.Do ("play");
		MapControl map = new Host (dir).menu.map;
		// Map 3 is index 2: -200 - 900 × 2 = -2000, and dot 2 is lit.
		Assert.Equal (-2000, map.gridMap.transform.localPosition.x);
		Assert.Equal ("2", LitDots (map));
		Assert.True (map.btnNext.activeSelf && map.btnPre.activeSelf);
	}

	[Fact]
	public void BottomTabsLoadTheirSaveFiles ()
	{
		string dir = NewDir ();
		Host host = new Host (dir);
		LoadData data = host.menu.loadData;
		host.Do ("tab 1");
		Assert.Equal ((8f, 10f), (data.totalAtt, data.totalLine));
		Assert.False (host.menu.map.btnNext.activeSelf || host.menu.map.tabGribBottom [0].activeSelf);
		// The storage file is edited on disk between tabs, so tab 2 must reread it; equip 2 gives
		// TypeHook.type3.
		DataStorage storage = Ultis.ReadData<DataStorage> ("DataStorage.json");
		storage.equip = 2;
		Ultis.SaveData ("DataStorage.json", storage);
		host.Do ("tab 2");
		Assert.Equal (TypeHook.type3, data.typeHook);
		// The quest file does not exist until tab 3 is opened, which creates and fills it.
		Assert.False (File.Exists (Path.Combine (dir, "DataArchi.json")));
		host.Do ("tab 3");
		DataQuest quests = Ultis.ReadData<DataQuest> ("DataArchi.json");
		Assert.Equal (new [] { 30, 10, 30, 10 }, new [] { quests.questsFish.Count, quests.questsStar.Count, quests.questsBreakLine.Count, quests.questsBreakNumber.Count });
		Assert.Equal ("Catch 10 fish 1", quests.questsFish [0].name);
		Assert.Equal ("Earn 10Stars", quests.questsStar [0].name);
		Assert.Equal ("Break your line while reeling a fish 30", quests.questsBreakLine [29].name);
		Assert.Equal ("Break your line 0 times", quests.questsBreakNumber [9].name);
		Assert.Equal (30, data.dataQuest.questsFish.Count);
	}

	[Fact]
	public void PickAMapAndPlay ()
	{
		Host host = new Host (NewDir ());
		MenuScene menu = host.menu;
		MapControl map = menu.map;
		host.Do ("map 2");
		// Map 2 loads the missions for fish ids 5 to 8.
		Assert.Equal (new [] { 5, 6, 7, 8 }, menu.loadData.missions.Select (m => m.idFish));
		Assert.True (map.tabGoToPlay.activeSelf);
		// Map 2 uses icon index 1, shown on child 6 of the play panel.
		Assert.Same (map.iconNameMap [1], map.tabGoToPlay.transform.GetChild (6).GetComponent<Image> ().sprite);
		Assert.Equal (new Vector3 (98, -137), menu.intro.arrow.transform.localPosition);
		host.Do ("mission 1");
		Assert.True (map.tabFish.activeSelf && !map.tabMission.activeSelf);
		host.Do ("close");
		Assert.True (map.tabGoToPlay.activeSelf);
		// The tip is read before play and must then hold one of the map's tips.
		Text tip = map.bgLoading.transform.GetChild (0).GetComponent<Text> ();
		host.Do ("play");
		Assert.False (menu.ads.bannerView.isShowing);
		DataMap saved = Ultis.ReadData<DataMap> ("DataMap.json");
		// Playing map index 1 saves status 2 on that map and sets curMap to 2.
		Assert.Equal ((2, 2), (saved.listMap [1].status, saved.curMap));
		Assert.Contains (tip.text, map.tips);
		Assert.NotNull (host.play);
	}

	[Fact]
	public void BrowsingMovesOneMapAtATime ()
	{
		string dir = NewDir ();
		Host host = new Host (dir);
		MapControl map = host.menu.map;
		host.Do ("next");
		Assert.Equal ("1", LitDots (map));
		Assert.True (map.btnPre.activeSelf);
		host.Do ("map 2");
		Assert.False (map.tabGoToPlay.activeSelf);
		// The wait lets the slide finish before the position is read: index 1 gives -200 - 900 =
		// -1100.
		host.Do ("wait 2");
		Assert.Equal (-1100, map.gridMap.transform.localPosition.x);
		host.Do ("prev");
		host.Do ("wait 2");
		Assert.Equal (-200, map.gridMap.transform.localPosition.x);
		Assert.False (map.btnPre.activeSelf);
		// Seven steps from index 0 reach the last of the eight maps, so next is hidden and a
		// further swipe leaves dot 7 lit.
		for (int i = 0; i < 7; i++) {
			host.Do ("next");
		}
		host.Do ("wait 2");
		Assert.Equal (-6500, map.gridMap.transform.localPosition.x);
		Assert.Equal ("7", LitDots (map));
		Assert.False (map.btnNext.activeSelf);
		host.Do ("swipe 10");
		Assert.Equal ("7", LitDots (map));
		PlayerPrefs.SetInt ("first", 1);
		host = new Host (dir);
		map = host.menu.map;
		// After the restart the map starts at index 0, and a negative swipe moves forward one map,
		// to -1100.
		host.Do ("swipe -10");
		host.Do ("wait 2");
		Assert.Equal (-1100, map.gridMap.transform.localPosition.x);
		Assert.Equal ("1", LitDots (map));
	}

	[Fact]
	public void SettingsSlideOutAndBack ()
	{
		Host host = new Host (NewDir ());
		Transform music = host.menu.map.BtnMusic.transform;
		Transform sound = host.menu.map.BtnSound.transform;
		host.Do ("settings");
		host.Do ("wait 1");
		// The first press slides music and sound down from y 244 to 144 and 44; the second press
		// brings both back to 244.
		Assert.Equal ((144f, 44f), (music.localPosition.y, sound.localPosition.y));
		host.Do ("settings");
		host.Do ("wait 1");
		Assert.Equal ((244f, 244f), (music.localPosition.y, sound.localPosition.y));
	}

	[Fact]
	public void DemoButtonsHideAndShowTheBannerAndShowTheFullAd ()
	{
		Host host = new Host (NewDir ());
		host.Do ("hidebanner");
		Assert.False (host.menu.ads.bannerView.isShowing);
		host.Do ("showbanner");
		Assert.True (host.menu.ads.bannerView.isShowing);
		host.Do ("fullad");
		Assert.True (host.menu.ads.interstitial.isShowing);
	}
}
