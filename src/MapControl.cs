/*
 * Runs the map-select screen. Map pages sit in a horizontal grid that scrolls one page per arrow
 * button or swipe using DOTween, with page dots kept in step. Swiping is enabled only after the
 * intro. Bottom tabs switch panels and load their data. Selecting a map stores its 1-based number
 * in the static mapSelected and loads its mission. Play saves it as the current map and loads the
 * game scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using static Data;

/// <summary>
/// A press moves none to selected, and a swipe sets up; the scroll handlers then reset to none, so
/// one press triggers at most one page turn.
/// </summary>
public enum StateTouchMap {
	none,
	selected,
	up
}

public class MapControl : MonoBehaviour
{
	public GameObject gridMap;

	int curIndexMap = 0;
	public Ease typeMove;
	/// <summary>
	/// Page width: page i sits at x = -offset × i + posXStart, so with 900 and -200, index 2 is at
	/// -2000.
	/// </summary>
	public float offset = 900;
	public float posXStart = -200;
	public float timeScoll = 2f;
	/// <summary>
	/// Drag distance in world units needed to count as a swipe.
	/// </summary>
	public float maxDistanceDrag = 4;
	Vector3 posStartTouch;
	Vector3 posEndTouch;
	StateTouchMap stateTouch;
	/// <summary>
	/// False while a scroll tween runs, which blocks map selection.
	/// </summary>
	bool isTouchUp = true;
	public Sprite[] spriteDots;
	public GameObject dot;
	public GameObject gridDot;
	public GameObject[] tabGribBottom;
	public GameObject[] btnGribBottom;
	public GameObject tabGoToPlay;
	public GameObject BtnMusic;
	public GameObject BtnSound;
	public GameObject btnNext;
	public GameObject btnPre;
	public GameObject tabMission;
	public GameObject tabFish;
	public static MapControl Ins;
	public static int mapSelected;
	public Sprite[] iconNameMap;
	public Intro intro;
	bool isClickSetting;
	public string[] tips;
	public GameObject bgLoading;

	void Awake ()
	{
		// Restores normal time in case the intro left it paused.
		Time.timeScale = 1;
		// The first instance stays registered; later ones do not replace it.
		if (Ins == null) {
			Ins = this;
		}
	}

	void Start ()
	{
		//hiển thị banner admob
		if (ManagerAds.isRequestAds) {
			ManagerAds.Ins.ShowBanner ();
		}
		SoundManager.Instance.PlayMusic ();
		stateTouch = StateTouchMap.none;
		gridMap.transform.localPosition = new Vector3 (posXStart, 200);
		CreateDot ();
		//mở tab magazine đầu tiên
		OnClickGridButton (0);
		InitTab ();
		//load Data
		LoadData.Ins.LoadDataStart ();
	}

	void InitTab ()
	{
		//ẩn tab go to play
		tabGoToPlay.SetActive (false);
	}

	void CreateDot ()
	{
		// Adds childCount - 1 dots; the scroll handlers index dots by page index.
		for (int i = 0; i < gridMap.transform.childCount - 1; i++) {
			Instantiate (dot, gridDot.transform);
		}
	}

	void Update ()
	{
		//nếu đã qua intro lần đầu thì cho phép drag map
		if (tabGoToPlay != null && Intro.first != 0) {
			if (!tabGoToPlay.activeInHierarchy) {
				ExcuteTouch ();
			}
		}
	}

	//load lại map đã chơi trước đó
	public void BackToMapPlayLast ()
	{
		// The saved map is 1-based: curMap 3 gives index 2, at x = -2000 with the defaults.
		curIndexMap = LoadData.Ins.dataMap.curMap - 1;
		gridMap.transform.localPosition = new Vector3 (-offset * curIndexMap + posXStart, gridMap.transform.localPosition.y);
		// If the index is 0, the second assignment overrides the first.
		gridDot.transform.GetChild (0).GetComponent<Image> ().sprite = spriteDots [0];
		gridDot.transform.GetChild (curIndexMap).GetComponent<Image> ().sprite = spriteDots [1];
		if (curIndexMap == gridMap.transform.childCount - 1) {
			btnNext.SetActive (false);
		} else {
			btnNext.SetActive (true);
		}
		if (curIndexMap == 0) {
			btnPre.SetActive (false);
		} else {
			btnPre.SetActive (true);
		}
	}

	void ExcuteTouch ()
	{
		//Bắt đầu touch
		if (Input.GetMouseButtonDown (0) && stateTouch == StateTouchMap.none) {
			stateTouch = StateTouchMap.selected;
			posStartTouch = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		//di chuyển touch
		if (Input.GetMouseButton (0) && stateTouch == StateTouchMap.selected) {
			posEndTouch = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Dragging right shows the previous page, and dragging left shows the next.
			if (Vector3.Distance (posEndTouch, posStartTouch) > maxDistanceDrag) {			
				if (posEndTouch.x > posStartTouch.x) {
					stateTouch = StateTouchMap.up;
					OnClickBtnPre ();
				} else {
					stateTouch = StateTouchMap.up;
					OnClickBtnNext ();
				}
			}
		}
		//thả touch
		if (Input.GetMouseButtonUp (0) && stateTouch == StateTouchMap.selected) {
			stateTouch = StateTouchMap.none;
		}
	}

	public void OnClickBtnNext ()
	{
		if (curIndexMap < gridMap.transform.childCount - 1) {
			btnPre.SetActive (true);
			curIndexMap++;
			isTouchUp = false;
			// Stops the running tween without finishing it, so the new one starts from the current
			// position. SetUpdate(true) uses unscaled time, so scrolling works while timeScale is
			// 0.
			gridMap.transform.DOKill (false);
			gridMap.transform.DOLocalMoveX (-offset * curIndexMap + posXStart, timeScoll).SetEase (typeMove).OnComplete (OnCompleteClickPlay).SetUpdate (true);
			// Moves the selected dot from the old page to the new one.
			gridDot.transform.GetChild (curIndexMap - 1).GetComponent<Image> ().sprite = spriteDots [0];
			gridDot.transform.GetChild (curIndexMap).GetComponent<Image> ().sprite = spriteDots [1];
			if (curIndexMap >= gridMap.transform.childCount - 1) {
				btnNext.SetActive (false);
			}
		}
		stateTouch = StateTouchMap.none;
	}

	void OnCompleteClickPlay ()
	{
		isTouchUp = true;
	}

	public void OnClickBtnPre ()
	{
		if (curIndexMap > 0) {
			btnNext.SetActive (true);
			curIndexMap--;
			isTouchUp = false;
			gridMap.transform.DOKill (false);
			gridMap.transform.DOLocalMoveX (-offset * curIndexMap + posXStart, timeScoll).SetEase (typeMove).OnComplete (OnCompleteClickPlay).SetUpdate (true);
			gridDot.transform.GetChild (curIndexMap + 1).GetComponent<Image> ().sprite = spriteDots [0];
			gridDot.transform.GetChild (curIndexMap).GetComponent<Image> ().sprite = spriteDots [1];
			if (curIndexMap <= 0) {
				btnPre.SetActive (false);
			}
		}
		stateTouch = StateTouchMap.none;
	}

	//click Btn : Map,SuperMarket,Storage,Qyuest
	public void OnClickGridButton (int index)
	{
		for (int i = 0; i < tabGribBottom.Length; i++) {
			//is excute grid we selected ,disable grid orthers
			if (index == i) {	
				// Quest data is loaded only the first time the quest tab opens.
				if (i == 3 && LoadData.Ins.dataQuest == null) {
					LoadData.Ins.LoadDataQuest ();
				}
				//are not grid map 
				if (i != 0) {
					// Only the map tab shows the page arrows.
					btnNext.SetActive (false);
					btnPre.SetActive (false);
				} else {
					//are grid map
					if (curIndexMap >= gridMap.transform.childCount - 1) {
						btnNext.SetActive (false);
					} else {
						btnNext.SetActive (true);
					}
					if (curIndexMap <= 0) {
						btnPre.SetActive (false);
					} else {
						btnPre.SetActive (true);
					}
				}
				tabGribBottom [i].SetActive (true);
				btnGribBottom [i].GetComponent<Image> ().enabled = true;
				//disable button close selected map
				tabGoToPlay.SetActive (false);
			} else {
				tabGribBottom [i].SetActive (false);
				btnGribBottom [i].GetComponent<Image> ().enabled = false;
				tabGoToPlay.SetActive (false);
			}
		}
		//load all data
		switch (index) {
		case 2:
			LoadData.Ins.LoadDataStorage ();
			break;
		case 1:
			LoadData.Ins.LoadDataUpgrade ();
			break;
		}
	}

	public void OnClickSelectMap ()
	{
		// Clicks are ignored while the grid is still scrolling.
		if (isTouchUp == true) {
			//lấy số map từ tên object
			int index = Ultis.ConvertStringToInt (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
			//luu lai map đang chọn
		
			mapSelected = index;
			//lấy Data mission từ file
			LoadData.Ins.LoadDataMission (index);
			//đổi icon name map
			tabGoToPlay.transform.GetChild (6).GetComponent<Image> ().sprite = iconNameMap [index - 1];
			//hiển thị  tap go to play
			tabGoToPlay.SetActive (true);
			//load intro click map
			intro.ClickMap ();

		}
	}

	public void OnClickBtnSetting ()
	{
		// Each click toggles the buttons: slide out to 144 and 44, or back to 244.
		isClickSetting = !isClickSetting;
		if (isClickSetting) {
			BtnMusic.transform.DOLocalMoveY (144, 0.6f);
			BtnSound.transform.DOLocalMoveY (44, 0.6f);
		} else {
			BtnMusic.transform.DOLocalMoveY (244, 0.6f);
			BtnSound.transform.DOLocalMoveY (244, 0.6f);
		}
	}

	public void OnClickBtnMission (int index)
	{
		//0:tabMission , 1 tab Fish
		if (index == 0) {
			tabMission.SetActive (true);
			tabFish.SetActive (false);				
		} else {
			tabMission.SetActive (false);			
			tabFish.SetActive (true);
		}
	}

	public void OnClickBtnPlay ()
	{
		//tắt banner
		ManagerAds.Ins.bannerView.Hide ();
		//resume time
		Time.timeScale = 1;
		//save data map
		LoadData.Ins.dataMap.listMap [mapSelected - 1].status = 2;
		LoadData.Ins.dataMap.curMap = mapSelected;
		Ultis.SaveData <DataMap> ("DataMap.json", LoadData.Ins.dataMap);
		//hiển thị bản loading
		bgLoading.SetActive (true);
		// The integer Random.Range excludes its maximum, so any tip index is valid.
		bgLoading.GetComponentInChildren<Text> ().text = tips [Random.Range (0, tips.Length)];
		//load scene playgame
		SceneManager.LoadSceneAsync ("test");
	}

	public void OnClickButtonClose ()
	{
		// While the first-run intro is active, the go-to-play tab cannot be closed.
		if (Intro.first != 0) {
			tabGoToPlay.SetActive (false);
		}
	}
}
