using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using hook1;

/// <summary>
/// Does the host's part: builds the scenes, runs the engine loop and turns each command into the
/// click, drag or animation event that Unity would deliver, then tells what it changed.
/// </summary>
public class Host
{
	public MenuScene menu;
	public PlayScene play;

	public Host (string dataDir)
	{
		EngineLoop.UnloadScene ();
		Directory.CreateDirectory (dataDir);
		Application.persistentDataPath = dataDir;
		Input.mouseHeld = false;
		menu = Scenes.BuildMenu ();
		EngineLoop.Frame ();
	}

	public string Do (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		if (words [0] == "wait") {
			EngineLoop.Run (float.Parse (words [1]));
		} else {
			string error = play != null ? Play (words) : Menu (words);
			if (error != null) {
				return error;
			}
			EngineLoop.Frame ();
		}
		string status = Status ();
		if (SceneManager.sceneRequested == "test") {
			SceneManager.sceneRequested = null;
			EngineLoop.UnloadScene ();
			menu = null;
			play = Scenes.BuildPlay ();
			EngineLoop.Frame ();
			status += "\nscene test loaded\n" + Status ();
		}
		return status;
	}

	// A hidden button can't be clicked.
	static string Click (GameObject button, Action click)
	{
		if (!button.activeInHierarchy) {
			return button.name + " is hidden";
		}
		click ();
		return null;
	}

	string Menu (string[] w)
	{
		MapControl map = menu.map;
		switch (w [0]) {
		case "next":
			return Click (map.btnNext, map.OnClickBtnNext);
		case "prev":
			return Click (map.btnPre, map.OnClickBtnPre);
		case "tab":
			return Click (map.btnGribBottom [int.Parse (w [1])], () => map.OnClickGridButton (int.Parse (w [1])));
		case "settings":
			map.OnClickBtnSetting ();
			return null;
		case "mission":
			return Click (map.tabGoToPlay, () => map.OnClickBtnMission (int.Parse (w [1])));
		case "close":
			return Click (map.tabGoToPlay, map.OnClickButtonClose);
		case "play":
			return Click (map.tabGoToPlay, map.OnClickBtnPlay);
		case "map":
			Transform mapObject = Enumerable.Range (0, map.gridMap.transform.childCount).Select (map.gridMap.transform.GetChild).FirstOrDefault (t => t.name == w [1]);
			if (mapObject == null) {
				return "no map " + w [1];
			}
			EventSystem.current.currentSelectedGameObject = mapObject.gameObject;
			return Click (map.tabGribBottom [0], map.OnClickSelectMap);
		case "swipe":
			Input.mouseHeld = true;
			Input.mousePosition = Vector3.zero;
			EngineLoop.Frame ();
			Input.mousePosition = new Vector3 (float.Parse (w [1]), 0);
			EngineLoop.Frame ();
			Input.mouseHeld = false;
			return null;
		case "fullad":
			menu.demo.ShowFull ();
			return null;
		case "hidebanner":
			menu.demo.HideBanner ();
			return null;
		case "showbanner":
			menu.demo.ShowBanner ();
			return null;
		}
		return "unknown command in the menu: " + w [0];
	}

	string Play (string[] w)
	{
		Intro intro = play.intro;
		switch (w [0]) {
		case "throw":
			play.character.EventKeyThrow ();
			return null;
		case "smile":
			play.character.EventKeySmile ();
			return null;
		case "hold":
		case "release":
			Input.mouseHeld = w [0] == "hold";
			return null;
		case "bite":
			Fish fish = play.fish.Find (f => f.id == int.Parse (w [1]));
			if (fish == null) {
				return "no fish " + w [1];
			}
			if (!play.hook.bodyHook.GetComponent<Collider2D> ().enabled) {
				return "the hook's collider is off";
			}
			play.hook.SendMessage ("OnTriggerEnter2D", fish.GetComponent<Collider2D> ());
			return null;
		case "bg":
			play.background.OnPointerClick (new PointerEventData ());
			return null;
		case "intro":
			switch (w.ElementAtOrDefault (1)) {
			case "next":
				return Click (intro.btnNext, intro.ClickNext);
			case "close":
				return Click (intro.btnClose, intro.OnClickClose);
			case "storage":
				intro.ShowStorage ();
				return null;
			case "closestorage":
				intro.CloseStorage ();
				return null;
			case "upgrade":
				intro.ShowUpgrade ();
				return null;
			case "closeupgrade":
				intro.CloseUpgrade ();
				return null;
			}
			return "intro takes next, close, storage, closestorage, upgrade or closeupgrade";
		}
		return "unknown command in the play scene: " + w [0];
	}

	static string On (GameObject obj)
	{
		return obj == null ? "gone" : obj.activeInHierarchy ? "on" : "off";
	}

	static string Sound (string clip)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSource> ().Any (s => s.clip.name == clip && s.isPlaying) ? "playing" : "off";
	}

	public string Status ()
	{
		if (play != null) {
			HookControl hook = play.hook;
			Intro intro = play.intro;
			string fish = string.Join ("\n", play.fish.Select (f => $"fish {f.id} {f.typeFish} at {(Vector2)f.transform.position} {f.fishState}{(f.isHooked ? " hooked" : "")}"));
			return fish + $"\nhook {hook.hookState}, can bite {hook.isCanBite}, hooked {hook.isHooked}, pull {hook.isPull}, shown {hook.bodyHook.GetComponent<SpriteRenderer> ().enabled}, collider {hook.bodyHook.GetComponent<Collider2D> ().enabled}, buttons {hook.btnStorage.interactable}; meter {On (hook.sliderForce)} {hook.sliderForce.transform.GetChild (0).GetComponent<_2dxFX_Clipping> ()._ClipRight:0.00} defend {hook.sliderForce.transform.GetChild (2).GetComponent<TextMeshPro> ().text}, splash {On (hook.splash)}, fight sound {Sound ("fishingFight")}"
				+ $"\ntutorial: cast {On (intro.castIntro)}, attack panel {On (intro.parentAttIntro)} att {On (intro.attIntro)} defense {On (intro.fishDefense)} both {On (intro.attAndDef)} next {On (intro.btnNext)} close {On (intro.btnClose)}, storage {On (intro.storage)}, line break {On (intro.broken)}, upgrade {On (intro.upgrade)}; time scale {Time.timeScale}";
		}
		MapControl map = menu.map;
		LoadData data = menu.loadData;
		Transform dots = map.gridDot.transform;
		float x = map.gridMap.transform.localPosition.x;
		string lit = string.Join (",", Enumerable.Range (0, dots.childCount).Where (i => dots.GetChild (i).GetComponent<Image> ().sprite == map.spriteDots [1]).Select (i => i + 1));
		string quests = data.dataQuest == null ? "-" : $"{data.dataQuest.questsFish.Count}/{data.dataQuest.questsStar.Count}/{data.dataQuest.questsBreakLine.Count}/{data.dataQuest.questsBreakNumber.Count}";
		string missions = data.missions == null ? "-" : string.Join (",", data.missions.Select (m => m.idFish));
		return $"grid x {x:0} (map {Math.Round ((map.posXStart - x) / map.offset) + 1}), dots {dots.childCount} lit {lit}, next {On (map.btnNext)}, prev {On (map.btnPre)}, tab {Array.FindIndex (map.tabGribBottom, t => t.activeSelf)}, play panel {On (map.tabGoToPlay)} (map {MapControl.mapSelected}, missions {On (map.tabMission)}, fish {On (map.tabFish)}), music button y {map.BtnMusic.transform.localPosition.y:0}, sound button y {map.BtnSound.transform.localPosition.y:0}, tutorial arrow {On (menu.intro.arrow)} {menu.intro.arrow.transform.localPosition}"
			+ $"\nbanner {(menu.ads.bannerView.isShowing ? "shown" : "hidden")}, full ad {(menu.ads.interstitial.isShowing ? "shown" : "not shown")}, music {Sound ("musicMenu")}; attack {data.totalAtt}, line {data.totalLine}, hook {data.typeHook}, quests {quests}, missions (fish ids) {missions}; loading {On (map.bgLoading)} {map.bgLoading.GetComponentInChildren<Text> ()?.text}; scene requested {SceneManager.sceneRequested ?? "-"}";
	}
}
