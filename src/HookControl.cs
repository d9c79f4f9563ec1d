using UnityEngine;
using UnityEngine.UI;

namespace hook1
{
	public enum HookState {
		none,
		cast
	}

	/// <summary>
	/// The rod (this transform), its line and the hook: casting, biting, pulling and the line
	/// breaking.
	/// </summary>
	public class HookControl : MonoBehaviour
	{
		public static HookControl Ins;
		public GameObject bodyHook;
		public Transform headHook;
		public Rigidbody2D ribHead;
		public Button btnStorage;
		public Button btnUpgrade;
		public GameObject splash;
		//tension meter: child 0 the bar, child 2 the fish's defend text
		public GameObject sliderForce;
		public GameObject fishHooked;
		public HookState hookState;
		public bool isCanCast;
		public bool isPull;
		public bool isHooked;
		public bool isCanBite;
		public bool isFlee;
		public Intro intro;

		void Awake ()
		{
			if (Ins == null) {
				Ins = this;
			}
		}

		void Start ()
		{
			LoadData.Ins.LoadDataStorage ();
			LoadData.Ins.LoadDataUpgrade ();
			LoadData.Ins.LoadDataFish ();
		}

		//called by the throw's animation event: the hook is in the water
		public void WaitCast ()
		{
			hookState = HookState.cast;
			isCanBite = true;
			//locked until the smile's animation event
			btnStorage.interactable = false;
			btnUpgrade.interactable = false;
			intro.CloseCast ();
		}

		void Update ()
		{
			isPull = isHooked && Input.GetMouseButton (0);
		}

		void OnTriggerEnter2D (Collider2D other)
		{
			Fish fish = other.GetComponent<Fish> ();
			if (fish != null && fish.fishState == FishState.seek) {
				fish.Bite ();
				fish.ViewSliderForce ();
			}
		}

		//line out, from the rod to the hook head
		public float DistanceHook ()
		{
			return Vector2.Distance (transform.position, headHook.position);
		}

		public void BreakLine ()
		{
			isHooked = false;
			isFlee = false;
			fishHooked = null;
			splash.SetActive (false);
			hookState = HookState.none;
			intro.ShowLineBreak ();
		}
	}
}
