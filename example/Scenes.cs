using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using hook1;

public class MenuScene
{
	public Data data;
	public LoadData loadData;
	public ManagerAds ads;
	public SoundManager sound;
	public Intro intro;
	public MapControl map;
	public DemoQc demo;
}

public class PlayScene
{
	public HookControl hook;
	public Character character;
	public Intro intro;
	public EventPointBGIntro background;
	public List<Fish> fish;
}

/// <summary>
/// Builds each scene as its scene file would: objects, components and the fields the Inspector
/// wires. Sprites and clips are blank, named after what they stand for.
/// </summary>
public static class Scenes
{
	static GameObject Obj (string name, Transform parent = null, bool active = true)
	{
		GameObject obj = new GameObject (name);
		obj.transform.SetParent (parent);
		obj.SetActive (active);
		return obj;
	}

	static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component, new ()
	{
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static Sprite Blank (string name)
	{
		return new Sprite { name = name };
	}

	static SoundManager Sound ()
	{
		SoundManager sound = Add<SoundManager> ("SoundManager");
		sound.clips = System.Enum.GetNames (typeof (TypeClip)).Select (n => new AudioClip { name = n }).ToArray ();
		return sound;
	}

	public static MenuScene BuildMenu ()
	{
		MenuScene scene = new MenuScene ();
		//Data first, as the project's script execution order has it
		scene.data = Add<Data> ("Data");
		scene.loadData = Add<LoadData> ("LoadData");
		scene.loadData.data = scene.data;
		scene.loadData.inputQuest = Enumerable.Range (1, 30).Select (i => new LoadData.InputQuest { fish = FishPrefab (i) }).ToArray ();
		scene.ads = Add<ManagerAds> ("ManagerAds");
		scene.ads.idBanner = "banner";
		scene.ads.idFull = "full";
		scene.sound = Sound ();
		scene.intro = Add<Intro> ("Intro");
		scene.intro.fillBG = Obj ("FillBG", scene.intro.transform, false);
		scene.intro.arrow = Obj ("Arrow", scene.intro.transform, false);
		MapControl map = scene.map = Add<MapControl> ("MapControl");
		map.typeMove = Ease.OutQuad;
		map.gridMap = Obj ("GridMap", map.transform);
		for (int i = 1; i <= 8; i++) {
			Obj (i.ToString (), map.gridMap.transform);
		}
		map.spriteDots = new [] { Blank ("dot"), Blank ("dot selected") };
		map.dot = Obj ("Dot");
		map.dot.AddComponent<Image> ().sprite = map.spriteDots [0];
		map.gridDot = Obj ("GridDot", map.transform);
		Add<Image> ("Dot", map.gridDot.transform).sprite = map.spriteDots [1];
		string[] tabs = { "Map", "Supermarket", "Storage", "Quest" };
		map.tabGribBottom = tabs.Select (t => Obj ("Tab" + t, map.transform)).ToArray ();
		map.btnGribBottom = tabs.Select (t => Add<Image> ("Btn" + t, map.transform).gameObject).ToArray ();
		map.tabGoToPlay = Obj ("TabGoToPlay", map.transform);
		foreach (string child in new [] { "TabMission", "TabFish", "BtnMission", "BtnFish", "BtnClose", "BtnPlay" }) {
			Obj (child, map.tabGoToPlay.transform);
		}
		Add<Image> ("NameMap", map.tabGoToPlay.transform);
		map.tabMission = map.tabGoToPlay.transform.GetChild (0).gameObject;
		map.tabFish = map.tabGoToPlay.transform.GetChild (1).gameObject;
		map.tabFish.SetActive (false);
		map.BtnMusic = Obj ("BtnMusic", map.transform);
		map.BtnSound = Obj ("BtnSound", map.transform);
		map.BtnMusic.transform.localPosition = map.BtnSound.transform.localPosition = new Vector3 (0, 244);
		map.btnNext = Obj ("BtnNext", map.transform);
		map.btnPre = Obj ("BtnPre", map.transform);
		map.iconNameMap = Enumerable.Range (1, 8).Select (i => Blank ("name of map " + i)).ToArray ();
		map.intro = scene.intro;
		map.tips = new [] { "Hold the screen to reel in.", "A longer line lets a fish run further.", "Better hooks attract more kinds of fish." };
		map.bgLoading = Obj ("BgLoading", map.transform, false);
		Add<Text> ("Tip", map.bgLoading.transform);
		scene.demo = Add<DemoQc> ("DemoQc");
		return scene;
	}

	static GameObject FishPrefab (int id)
	{
		Fish fish = Add<Fish> ("Fish " + id, null, false);
		fish.id = id;
		fish.nameFish = "fish " + id;
		return fish.gameObject;
	}

	public static PlayScene BuildPlay ()
	{
		PlayScene scene = new PlayScene ();
		Add<Config> ("Config");
		Add<LoadData> ("LoadData");
		Sound ();
		HookControl hook = scene.hook = Add<HookControl> ("Rod");
		hook.transform.localPosition = new Vector3 (0, 2);
		hook.bodyHook = Obj ("Hook");
		hook.bodyHook.transform.localPosition = new Vector3 (0, -3);
		hook.bodyHook.AddComponent<SpriteRenderer> ().enabled = false;
		hook.bodyHook.AddComponent<CircleCollider2D> ().enabled = false;
		hook.headHook = Obj ("HookHead").transform;
		hook.headHook.localPosition = new Vector3 (0, -3);
		hook.headHook.gameObject.AddComponent<CircleCollider2D> ();
		hook.ribHead = hook.headHook.gameObject.AddComponent<Rigidbody2D> ();
		hook.ribHead.gravityScale = 0;
		Obj ("Eye", hook.headHook);
		hook.btnStorage = Add<Button> ("BtnStorage");
		hook.btnUpgrade = Add<Button> ("BtnUpgrade");
		hook.splash = Obj ("Splash", null, false);
		hook.sliderForce = Obj ("SliderForce", null, false);
		Add<_2dxFX_Clipping> ("Bar", hook.sliderForce.transform);
		Obj ("Frame", hook.sliderForce.transform);
		Add<TextMeshPro> ("Defend", hook.sliderForce.transform);
		scene.character = Add<Character> ("Character");
		Intro intro = scene.intro = hook.intro = Add<Intro> ("Intro");
		intro.castIntro = Obj ("CastIntro", intro.transform, false);
		intro.reelIntro = Obj ("ReelIntro", intro.transform, false);
		intro.parentAttIntro = Obj ("ParentAttIntro", intro.transform, false);
		intro.attIntro = Obj ("AttIntro", intro.parentAttIntro.transform, false);
		Obj ("Att", intro.attIntro.transform);
		Obj ("AttHint", intro.attIntro.transform);
		intro.fishDefense = Add<TextMeshPro> ("FishDefense", intro.parentAttIntro.transform, false).gameObject;
		intro.txtDefense = Add<TextMeshPro> ("TxtDefense", intro.parentAttIntro.transform).gameObject;
		intro.iconDefense = Add<SpriteRenderer> ("IconDefense", intro.parentAttIntro.transform).gameObject;
		intro.attAndDef = Obj ("AttAndDef", intro.parentAttIntro.transform, false);
		intro.btnNext = Obj ("BtnNext", intro.parentAttIntro.transform, false);
		intro.btnClose = Obj ("BtnClose", intro.parentAttIntro.transform, false);
		intro.storage = Obj ("Storage", intro.transform, false);
		intro.upgrade = Obj ("Upgrade", intro.transform, false);
		intro.broken = Obj ("Broken", intro.transform, false);
		scene.background = Add<EventPointBGIntro> ("BGIntro");
		scene.background.introScript = intro;
		scene.fish = new List<Fish> { NewFish (1, FishType.type1, 1.5f, -3), NewFish (2, FishType.type2, -4, -5), NewFish (3, FishType.type3, 5, -6) };
		return scene;
	}

	static Fish NewFish (int id, FishType type, float x, float y)
	{
		Fish fish = Add<Fish> ("Fish " + id);
		fish.id = id;
		fish.typeFish = type;
		fish.nameFish = "fish " + id;
		fish.transform.localPosition = new Vector3 (x, y);
		fish.gameObject.AddComponent<Rigidbody2D> ().drag = 1;
		fish.gameObject.AddComponent<CircleCollider2D> ();
		Obj ("Mouth", fish.transform).transform.localPosition = new Vector3 (0.5f, 0);
		return fish;
	}
}
