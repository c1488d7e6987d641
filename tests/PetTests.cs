/*
 * Tests the pet scene: taps on body regions and on scene objects, the idle cycle, particle timing
 * and the rotating cube. PlayTest gives the item page tests and these their shared helpers: Clips
 * pulls the clip names logged for one object, SetCoins sets the coins in memory and on disk, and
 * State reads the main scene state. Random variants are matched with patterns, or waited for in
 * bounded loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class PlayTest : GameTest
{
	protected static List<string> Clips(string obj)
	{
		string p = "* clip " + obj + ": ";
		// Log lines read "* clip Name: clip", and only the clip part is returned.
		return Host.Log.Where(l => l.StartsWith(p)).Select(l => l.Substring(p.Length)).ToList();
	}

	protected static void SetCoins(int coins)
	{
		GameController.ownedCoin = GameController.currentSaveData.coins = coins;
		GameController.saveAll();
	}

	protected static MainSceneState State()
	{
		return GameObject.FindWithTag("mainSceneController").GetComponent<MainSceneController>().mainSceneState;
	}
}

public class PetTests : PlayTest
{
	[Fact]
	public void EachRegionPlaysItsClipAndSoundAndLaterTapsWait()
	{
		FreshMain();
		string[] region = { "Head", "LHand", "RHand", "LFoot", "RFoot", "Body" };
		string[] clip = { "head", "Lhand", "Rhand", "Lfoot", "Rfoot", "chest" };
		string[] sound = { "head", "hand", "hand", "foot", "foot", "chest" };
		for (int i = 0; i < 6; i++) {
			Host.Log.Clear();
			Play("tap " + region[i], "tap " + region[(i + 1) % 6]);
			// The second tap lands while the first clip plays, so only one clip starts; its suffix
			// 0 or 1 is a random variant.
			Assert.Matches("^" + clip[i] + "[01]$", Assert.Single(Clips("Pet")));
			Assert.True(Saw("* sound se_" + sound[i]));
			Play("wait 2.1");
			Assert.StartsWith("idle", Clips("Pet").Last());
		}
		Host.Log.Clear();
		// Variant 1 is random, so taps repeat up to 30 times until chest1 turns up.
		for (int n = 0; n < 30 && !Saw("* clip Pet: chest1"); n++)
			Play("wait 2.1", "tap Body");
		Play("wait 1");
		Assert.True(GameObject.Find("PetSparkle").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void BundledHatShowsForItsClipAndHidesAfter()
	{
		FreshMain();
		for (int n = 0; n < 30 && !Saw("* clip Pet: head1"); n++)
			Play("wait 2.1", "tap Head");
		Assert.True(Shown("PetHat"));
		Assert.True(Saw("* clip PetHat: hat_pop"));
		Play("wait 2.1");
		Assert.False(Shown("PetHat"));
	}

	[Fact]
	public void IdleCyclePlaysIdle0FourTimesThenAnotherIdle()
	{
		FreshMain();
		// 19.5 seconds run through two cycles of four idle0 clips, each followed by idle1 or
		// idle2.
		Play("wait 19.5");
		// the first idle0 began as the scene loaded, before the log was cleared
		Assert.Matches("^idle0,idle0,idle0,idle[12],idle0,idle0,idle0,idle0,idle[12]$", string.Join(",", Clips("Pet")));
	}

	[Fact]
	public void SceneObjectsLoopIdleAndATapPlaysAPlayClipWithParticlesAndSound()
	{
		FreshMain();
		string[] fx = { "ladybugSparkle", "boxSparkle", "carSmoke" };
		string[] obj = { "ladybug", "box", "car" };
		for (int i = 0; i < 3; i++) {
			Play("wait 2.1");
			Assert.Equal(new[] { "idle0" }, Clips(obj[i]).Distinct());
			Host.Log.Clear();
			Play("tap " + obj[i], "wait 2.1");
			Assert.Matches("^play[01]$", Clips(obj[i])[0]);
			Assert.True(Saw("* sound se_" + obj[i]));
			Assert.True(Saw("* particles " + fx[i] + " on"));
			Assert.True(Saw("* particles " + fx[i] + " off"));
			Assert.Equal("idle0", Clips(obj[i]).Last());
		}
	}

	[Fact]
	public void SceneObjectParticlesCountFramesAt30Fps()
	{
		FreshMain();
		ParticleEmitter fx = GameObject.Find("carSmoke").GetComponent<ParticleEmitter>();
		float t0 = Time.time, on = -1, off = -1;
		Play("tap car");
		for (int i = 0; i < 60; i++) {
			Host.Step();
			if (fx.emit && on < 0)
				on = Time.time;
			if (!fx.emit && on >= 0 && off < 0)
				off = Time.time;
		}
		// the touch lands one frame after t0; startFrame 10, duration 30
		Assert.InRange(on - t0, 10.5f / 30, 11.5f / 30);
		Assert.InRange(off - on, 29.5f / 30, 30.5f / 30);
	}

	[Fact]
	public void CubeTurnsAboutZAtItsSpeedAndToggleStopsAndResumesIt()
	{
		FreshMain();
		Transform cube = GameObject.Find("Cube").transform;
		Func<float, float> turn = s => {
			float z = cube.eulerAngles.z;
			Play("wait " + s);
			// Adding 360 before the modulo handles wrap past 360: from 350 to 20 gives (20 - 350 +
			// 360) % 360 = 30.
			return (cube.eulerAngles.z - z + 360) % 360;
		};
		// 30 degrees in 2 seconds is 15 degrees a second, as the 1-second turn after resuming
		// confirms.
		Assert.Equal(30, turn(2), 2);
		cube.GetComponent<CubeRotator>().togglePauseRotation();
		Assert.Equal(0, turn(1), 3);
		cube.GetComponent<CubeRotator>().togglePauseRotation();
		Assert.Equal(15, turn(1), 2);
		Assert.Equal(0, cube.eulerAngles.x);
		Assert.Equal(0, cube.eulerAngles.y);
	}
}
