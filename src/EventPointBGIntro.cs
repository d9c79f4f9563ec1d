using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards any click on this background to the intro script, which looks up ShowAtt by name at
/// runtime and opens the attack panel.
/// </summary>
public class EventPointBGIntro : MonoBehaviour, IPointerClickHandler
{
	public Intro introScript;
	public void OnPointerClick (PointerEventData eventData)
	{
		introScript.SendMessage ("ShowAtt");
	}

}
