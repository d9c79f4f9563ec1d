/*
 * Shows or re-arms the shared hook singleton's body for animation-style event handlers: one
 * re-enables its sprite and collider and starts the cast wait, the other shows it, unlocks storage
 * and upgrade buttons and resets the hook state.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	public void EventKeyThrow ()
	{
		//ném móc
		if (hook1.HookControl.Ins != null) {
			hook1.HookControl.Ins.bodyHook.GetComponent<SpriteRenderer> ().enabled = true;
			hook1.HookControl.Ins.bodyHook.GetComponent<Collider2D> ().enabled = true;
			hook1.HookControl.Ins.WaitCast ();
		}

	}

	public void EventKeySmile ()
	{
		//cười hiện móc
		if (hook1.HookControl.Ins != null) {
			hook1.HookControl.Ins.bodyHook.GetComponent<SpriteRenderer> ().enabled = true;
			hook1.HookControl.Ins.btnStorage.interactable = true;
			hook1.HookControl.Ins.btnUpgrade.interactable = true;
			hook1.HookControl.Ins.hookState = hook1.HookState.none;
		}

	}

	public void EventDisableHook ()
	{
	}
}
