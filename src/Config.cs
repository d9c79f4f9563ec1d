using UnityEngine;

/// <summary>
/// Tuning values of the play scene.
/// </summary>
public class Config : MonoBehaviour
{
	public static Config Ins;
	public float maxSpeedFish = 1;
	//reach that hook tiers 2, 3 and 4 add to a fish's own distance (Fish.CheckSeek)
	public float distanceHook1 = 0.5f;
	public float distanceHook2 = 1;
	public float distanceHook3 = 1.5f;

	void Awake ()
	{
		if (Ins == null) {
			Ins = this;
		}
	}
}
