/*
 * Tests the fishing scene, reached through ToPlay, which opens map 1 and presses play on a fresh
 * Host. Commands such as throw, bite, hold, release and wait drive the hook and the fish. The
 * asserts check the hook state, the fish state, the force slider, the fight sound and the
 * tutorial. One test sets LoadData.Ins.typeHook directly to change the hook tier.
 */
using System.Linq;
using UnityEngine;
using TMPro;
using hook1;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// The directory is passed in so a test can start a second run on the same save files.
	/// </summary>
	static Host ToPlay (string dir)
	{
		Host host = new Host (dir);
		host.Do ("map 1");
		host.Do ("play");
		return host;
	}

	[Fact]
	public void ThrowAndSmileAnimationEvents ()
	{
		Host host = ToPlay (MenuTests.NewDir ());
		HookControl hook = host.play.hook;
		host.Do ("throw");
		// Casting shows the hook and turns on its collider, and locks storage and upgrade until
		// the smile event ends the cast.
		Assert.True (hook.bodyHook.GetComponent<SpriteRenderer> ().enabled && hook.bodyHook.GetComponent<Collider2D> ().enabled);
		Assert.Equal (HookState.cast, hook.hookState);
		Assert.True (hook.isCanBite);
		Assert.False (hook.btnStorage.interactable || hook.btnUpgrade.interactable);
		Assert.False (host.play.intro.castIntro.activeSelf);
		host.Do ("smile");
		Assert.Equal (HookState.none, hook.hookState);
		Assert.True (hook.btnStorage.interactable && hook.btnUpgrade.interactable);
	}

	[Fact]
	public void FishSeeksBitesFightsAndBreaksTheLineWhenHeld ()
	{
		Host host = ToPlay (MenuTests.NewDir ());
		HookControl hook = host.play.hook;
		Fish fish = host.play.fish [0];
		Assert.Equal ((0.07f, 2f, 5f), (fish.speedMove, fish.distance, fish.defend));
		host.Do ("throw");
		Assert.Equal (FishState.seek, fish.fishState);
		host.Do ("intro storage");
		host.Do ("bite 1");
		Assert.True (fish.isHooked && hook.isHooked);
		Assert.Same (fish.gameObject, hook.fishHooked);
		Assert.True (hook.sliderForce.activeSelf);
		// The slider label shows the fish's defend value of 5.
		Assert.Equal ("5", hook.sliderForce.transform.GetChild (2).GetComponent<TextMeshPro> ().text);
		host.Do ("hold");
		// Holding for 0.4 s fills the force clip past 0.9, and one more second breaks the line:
		// the fish is freed, the state resets and the broken-line tutorial is shown.
		host.Do ("wait 0.4");
		Assert.True (fish.isHooked && hook.isPull);
		Assert.True (hook.sliderForce.transform.GetChild (0).GetComponent<_2dxFX_Clipping> ()._ClipRight > 0.9f);
		host.Do ("wait 1");
		Assert.False (fish.isHooked || hook.isHooked || hook.isFlee);
		Assert.Null (hook.fishHooked);
		Assert.False (hook.sliderForce.activeSelf || hook.splash.activeSelf);
		Assert.Equal (HookState.none, hook.hookState);
		Assert.True (host.play.intro.broken.activeSelf);
		host.Do ("release");
		host.Do ("throw");
		host.Do ("bite 1");
		host.Do ("hold");
		// A longer hold of 0.7 s fills the clip to exactly 1, and the line breaks within the next
		// second.
		host.Do ("wait 0.7");
		Assert.True (fish.isHooked && hook.sliderForce.transform.GetChild (0).GetComponent<_2dxFX_Clipping> ()._ClipRight == 1);
		host.Do ("wait 1");
		Assert.False (fish.isHooked);
	}

	[Fact]
	public void HookTiersChooseWhichFishSeek ()
	{
		Host host = ToPlay (MenuTests.NewDir ());
		Fish[] fish = host.play.fish.ToArray ();
		Assert.Equal (new [] { FishType.type1, FishType.type2, FishType.type3 }, fish.Select (f => f.typeFish));
		// With the starting hook only the type1 fish seeks; a type2 hook still leaves the type3
		// fish out, and an unnamed value such as 9 stops every fish.
		Assert.Equal (new [] { true, false, false }, fish.Select (f => f.CheckSeek ()));
		LoadData.Ins.typeHook = TypeHook.type2;
		Assert.True (fish [0].CheckSeek ());
		Assert.False (fish [2].CheckSeek ());
		LoadData.Ins.typeHook = (TypeHook)9;
		Assert.Equal (new [] { false, false, false }, fish.Select (f => f.CheckSeek ()));
	}

	[Fact]
	public void FightSoundStartsOnceAndPausesWhileTheFishRests ()
	{
		Host host = ToPlay (MenuTests.NewDir ());
		host.Do ("throw");
		host.Do ("bite 1");
		host.Do ("wait 2");
		// Single fails unless exactly one source is playing the fight clip.
		AudioSource fight = Object.FindObjectsOfType<AudioSource> ().Single (s => s.clip.name == "fishingFight");
		Assert.True (fight.isPlaying && host.play.hook.splash.activeSelf);
		// The sound starts once when the fight begins, stops with the splash while the fish rests
		// with the fish still hooked, then starts a second time when the fight resumes.
		Assert.Equal (1, fight.timesStarted);
		host.Do ("wait 1.5");
		Assert.False (fight.isPlaying || host.play.hook.splash.activeSelf);
		Assert.True (host.play.fish [0].isHooked);
		host.Do ("wait 2");
		Assert.True (fight.isPlaying);
		Assert.Equal (2, fight.timesStarted);
		Assert.True (host.play.fish [0].isHooked);
	}

	[Fact]
	public void TutorialBackgroundOpensTheAttackPanelAndClosingEndsTheTutorial ()
	{
		string dir = MenuTests.NewDir ();
		Host host = ToPlay (dir);
		Intro intro = host.play.intro;
		Assert.True (intro.castIntro.activeSelf);
		host.Do ("bg");
		Assert.True (intro.parentAttIntro.activeSelf && intro.attIntro.activeSelf && intro.btnNext.activeSelf);
		// Time scale 0 pauses the game while the attack panel is open; closing it restores 1.
		Assert.Equal (0, Time.timeScale);
		host.Do ("intro next");
		Assert.Equal (1, intro.attIntro.transform.childCount);
		Assert.True (intro.fishDefense.activeSelf);
		Assert.Equal (SortingLayer.NameToID ("UI"), intro.txtDefense.GetComponent<TextMeshPro> ().sortingLayerID);
		host.Do ("intro next");
		// Unity's overloaded equality makes a destroyed object compare equal to null, which
		// Assert.Null would not detect.
		Assert.True (intro.fishDefense == null);
		Assert.True (intro.attAndDef.activeSelf && intro.btnClose.activeSelf && !intro.btnNext.activeSelf);
		host.Do ("intro close");
		Assert.False (intro.parentAttIntro.activeSelf);
		Assert.Equal (1, Time.timeScale);
		// Closing the tutorial stores first = 1, so a second run on the same directory skips the
		// cast tutorial.
		Assert.Equal (1, PlayerPrefs.GetInt ("first"));
		Assert.False (ToPlay (dir).play.intro.castIntro.activeSelf);
	}
}
