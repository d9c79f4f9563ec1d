/*
 * Runs a first-play tutorial gated by the saved "first" key. Start loads it into the static first,
 * which MapControl also reads. The cast, reel, attack/defense, storage, line-break and upgrade
 * tips each open once, guarded by their own flag and by first being 0. The attack tip pauses time
 * until OnClickClose saves first = 1 and resumes. The storage, line-break and upgrade tips switch
 * HookControl.isCanCast on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using hook1;
using TMPro;

public class Intro : MonoBehaviour
{
	public GameObject fillBG;
	public GameObject arrow;
	public static int first;
	public GameObject castIntro;
	bool isCloseCast;
	public GameObject reelIntro;
	public bool isCloseReel;
	public GameObject attIntro;
	public GameObject fishDefense;
	int clickNext;
	public GameObject btnNext;
	public GameObject btnClose;
	bool isShowAtt;
	public GameObject txtDefense;
	public GameObject iconDefense;
	public GameObject attAndDef;
	public GameObject parentAttIntro;
	public GameObject storage;
	public GameObject upgrade;
	public GameObject broken;
	public bool isShowStorage;
	bool isShowBreak;

	void Start ()
	{
		CheckIntroFirst ();
	}

	public void CheckIntroFirst ()
	{
		// A missing key reads as 0, which means the tutorial has not been finished.
		first = PlayerPrefs.GetInt ("first", 0);
		if (first == 0) {
			//active
			if (fillBG != null && arrow != null) {
				fillBG.SetActive (true);
				arrow.SetActive (true);
			}
			if (castIntro != null) {
				castIntro.SetActive (true);
			}
		} else {
			//deactive
			if (fillBG != null && arrow != null) {
				fillBG.SetActive (false);
				arrow.SetActive (false);
			}
			if (castIntro != null) {
				castIntro.SetActive (false);
			}
		}
	}

	public void ClickMap ()
	{
		arrow.transform.localPosition = new Vector3 (98, -137);
	}

	public void CloseCast ()
	{
		if (!isCloseCast && first == 0) {
			isCloseCast = true;
			castIntro.SetActive (false);
		}

	}

	void ShowReel ()
	{
		reelIntro.SetActive (true);
	}

	public void CloseReel ()
	{
		if (!isCloseReel && first == 0) {
			print ("here ");
			isCloseReel = true;
			reelIntro.SetActive (false);
		}

	}

	/// <summary>
	/// The first click removes the attack panel's child 1 and shows defense; every later click
	/// shows the combined view.
	/// </summary>
	public void ClickNext ()
	{
		if (clickNext == 0) {
			clickNext = 1;
			Destroy (attIntro.transform.GetChild (1).gameObject);
			ShowDefense ();
		} else {
			ShowAttAndDefense ();
		}
	}

	public void ShowAtt ()
	{
		//show att menu

		if (first == 0 && !isShowAtt) {
			SoundManager.Instance.PauseClipLoop (TypeClip.reelHook);
			isShowAtt = true;
			reelIntro.SetActive (false);
			// Time stays frozen until OnClickClose sets it back to 1.
			Time.timeScale = 0;
			parentAttIntro.SetActive (true);		
			attIntro.SetActive (true);
			btnNext.SetActive (true);
		}
	}

	void ShowDefense ()
	{
		fishDefense.SetActive (true);
		// Moved to the UI sorting layer to draw above the panel; ShowAttAndDefense sets the text
		// and icon back to Default.
		fishDefense.GetComponent<TextMeshPro> ().sortingLayerID = SortingLayer.NameToID ("UI");
		txtDefense.GetComponent<TextMeshPro> ().sortingLayerID = SortingLayer.NameToID ("UI");
		iconDefense.GetComponent<SpriteRenderer> ().sortingLayerID = SortingLayer.NameToID ("UI");

	}

	void ShowAttAndDefense ()
	{
			
		Destroy (fishDefense);	
		txtDefense.GetComponent<TextMeshPro> ().sortingLayerID = SortingLayer.NameToID ("Default");
		iconDefense.GetComponent<SpriteRenderer> ().sortingLayerID = SortingLayer.NameToID ("Default");
		attAndDef.SetActive (true);
		btnNext.SetActive (false);
		//show Att and Defense
		btnClose.SetActive (true);

	}

	public void OnClickClose ()
	{
		//close background
		parentAttIntro.SetActive (false);
		Destroy (fishDefense);
		// Saving 1 makes the next CheckIntroFirst hide the tutorial.
		PlayerPrefs.SetInt ("first", 1);
		Time.timeScale = 1;
	}

	public void ShowStorage ()
	{
		if (!isShowStorage && first == 0) {
			HookControl.Ins.isCanCast = true;
			isShowStorage = true;
			storage.SetActive (true);
		}
	}

	public void CloseStorage ()
	{
		if (storage.activeInHierarchy) {
			storage.SetActive (false);
			HookControl.Ins.isCanCast = false;
		}

	}

	public void ShowLineBreak ()
	{
		// The line-break tip can only appear after the storage tip has been shown.
		if (!isShowBreak && isShowStorage && first == 0) {
			SoundManager.Instance.PauseClipLoop (TypeClip.reelHook);

			HookControl.Ins.isCanCast = true;
			isShowBreak = true;
			broken.SetActive (true);
		}
	}

	public void ShowUpgrade ()
	{
		broken.SetActive (false);
		upgrade.SetActive (true);
	}

	public void CloseUpgrade ()
	{
		if (upgrade.activeInHierarchy) {
			upgrade.SetActive (false);
			HookControl.Ins.isCanCast = false;
		}
	}

}
