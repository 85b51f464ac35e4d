/*
 * Drives scenes through the test base. Frame.Load opens a scene, Frame.Step and Frame.Run advance
 * time, and Click, Tap and Find reach objects by name, after which most tests read back the
 * resulting state. The cases cover the level select and inn flow, the timed Spine animations and
 * the camera of the example scene, a press-to-grow object, the DoLarge branch table and the reset
 * scene. The last test builds a one-bone skeleton by hand to check RotateTimeline's interpolation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Spine;
using UnityEngine;
using Xunit;

public class ExtrasTests : SceneTest
{
	[Fact]
	public void LevelSelectSetsTheLevelAndLoadsStoryGameOrTheInn()
	{
		PlayerPrefs.SetFloat("musicVolume", 0.4f);
		Frame.Load("Start");
		Frame.Step();
		Click("2-5");
		// The button's name is split into both string and int forms, so "2-5" gives "2", "5", 2
		// and 5.
		Assert.Equal(("2", "5", 2, 5), (LevelSelcet.stage, LevelSelcet.level, LevelSelcet.stageInt, LevelSelcet.levelInt));
		Click("Open_Btn");
		Assert.True(Shown("Panel"));
		Click("Close_Btn");
		Assert.False(Shown("Panel"));
		Click("Play_Btn");
		Frame.Step();
		// Loaded lists scene names in load order. Level 2-5 ends in Game, and 1-1 below ends in
		// Story instead.
		Assert.Equal(new[] { "Start", "Loading", "Game" }, Loaded);
		Frame.Load("Start");
		Frame.Step();
		Click("1-1");
		Click("Play_Btn");
		Frame.Step();
		Assert.Equal(new[] { "Start", "Loading", "Story" }, Loaded.TakeLast(3));

		// Setting a non-default scale first shows that the inn button resets it to 1.
		Time.timeScale = 0.5f;
		AudioSource music = Find<AudioSource>("MusicBox");
		Click("Inn_Btn");
		Assert.Equal("Bar_BGM", music.clip.name);
		// 0.4 is the musicVolume pref set at the top of the test.
		Assert.Equal(0.4f, music.volume);
		Assert.Equal(1f, Time.timeScale);
		Frame.Step();
		Assert.Equal("Stage", Loaded.Last());

		Frame.Load("Start");
		Frame.Step();
		music = Find<AudioSource>("MusicBox");
		Click("Replay_Btn");
		Assert.Equal("Bar_BGM", music.clip.name);
		Frame.Step();
		Assert.Equal(new[] { "Start", "Loading", "Game" }, Loaded.TakeLast(3));
	}

	[Fact]
	public void SpineboyJumpsThenRunsAndJumpsAgainWhenTapped()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Debug.Log writes to Console here, so capturing Console.Out lets the "start:" lines be
		// counted. The finally block restores it for later tests.
		Console.SetOut(output);
		try
		{
			Frame.Load("Examples");
			SkeletonAnimation boy = Find<SkeletonAnimation>("spineboy");
			Frame.Run(1.9f);
			Assert.Null(boy.AnimationName);
			while (boy.AnimationName == null) Frame.Step();
			Assert.InRange(Time.time, 1.99f, 2.05f);
			Assert.Equal("jump", boy.AnimationName);
			Frame.Step();
			Assert.Equal("run", boy.AnimationName);
			Frame.Run(1f);
			Assert.Equal("run", boy.AnimationName);
			// The name still reads run, so only the third "start: jump" line in the output proves
			// the tap started a jump.
			Tap("spineboy");
			Assert.Equal("run", boy.AnimationName);
			// Only lines beginning with "start" are kept, and TrimEnd drops any trailing '\r'.
			Assert.Equal(new[] { "start: jump", "start: run", "start: jump" }, output.ToString().Split('\n').Where(l => l.StartsWith("start")).Select(l => l.TrimEnd()));
		}
		finally { Console.SetOut(console); }
	}

	[Fact]
	public void RaptorGrabsItsGunTwoSecondsAfterEmpty()
	{
		Frame.Load("Examples");
		Spine.AnimationState state = Find<SkeletonAnimation>("raptor").state;
		Frame.Step();
		Assert.Equal("empty", state.GetCurrent(1).ToString());
		Frame.Run(1.9f);
		Assert.Equal("empty", state.GetCurrent(1).ToString());
		while (state.GetCurrent(1).ToString() == "empty") Frame.Step();
		Assert.InRange(Time.time, 1.99f, 2.1f);
		Assert.Equal("gungrab", state.GetCurrent(1).ToString());
	}

	[Fact]
	public void TheCameraEasesTowardItsTargetWithinBounds()
	{
		Frame.Load("Examples");
		Transform camera = Camera.main.transform;
		Transform boy = Find("spineboy").transform;
		Frame.Step();
		// One step is expected to cover 5/30 of the 2-unit vertical gap, about 0.333.
		Assert.Equal(2f * 5 / 30, camera.position.y, 3);
		Frame.Run(3f);
		Assert.Equal(2f, camera.position.y, 2);
		boy.position = new Vector3(3, 10, 0);
		Frame.Step();
		Assert.Equal(3f * 5 / 30, camera.position.x, 3);
		Frame.Run(3f);
		// The boy is at y 10 but the camera stops at y 4, and z stays at -10.
		Assert.Equal(new[] { 3f, 4f, -10f }, new[] { camera.position.x, camera.position.y, camera.position.z }.Select(v => (float)Math.Round(v, 2)));
		boy.position = new Vector3(-30, -30, 0);
		Frame.Run(3f);
		// With the boy at (-30, -30) the camera is held at x -5 and y 0, so together with the case
		// above x is bounded below by -5 and y lies in 0..4.
		Assert.Equal(new[] { -5f, 0f }, new[] { camera.position.x, camera.position.y }.Select(v => (float)Math.Round(v, 2)));
	}

	[Fact]
	public void TheTestObjectGrowsUpwardWhileTheMouseIsHeld()
	{
		Frame.Load("Examples");
		Transform t = Find("test").transform;
		Frame.Run(0.5f);
		Assert.Equal(1f, t.localScale.y);
		t.position = new Vector3(2, 0.5f, 1);
		// A null reply means the command ran. Holding for 0.3 s grows scale y from 1 to 1.9 and
		// lifts y from 0.5 to 0.95, half of the 0.9 growth, so the bottom edge stays put.
		Assert.Null(Program.Command("press 0.3"));
		Assert.Equal(1.9f, t.localScale.y, 3);
		Assert.Equal((2f, 1f), (t.position.x, t.position.z));
		Assert.Equal(0.95f, t.position.y, 3);
		Frame.Run(0.5f);
		Assert.Equal(1.9f, t.localScale.y, 3);
	}

	[Fact]
	public void DoLargePicksTheLoopAsItsBranchesSay()
	{
		Frame.Load("Examples");
		TouchareaAnimation area = Find<TouchareaAnimation>("Toucharea");
		SkeletonAnimation sa = area.GetComponent<SkeletonAnimation>();
		(int now, int end, string clip)[] cases = { (0, 2, "size0"), (2, 3, "size2"), (1, 2, "size3"), (4, 4, "size3"), (2, 4, "size2"), (3, 2, "size2"), (3, 1, "size2") };
		foreach (var c in cases)
		{
			area.DoLarge(c.now, c.end);
			Assert.Equal(c.clip, sa.AnimationName);
		}
	}

	[Fact]
	public void TheResetSceneWipesEverySavedValue()
	{
		// Non-default values are seeded so the wipe is visible. Missing keys then read as 0 and
		// "".
		PlayerPrefs.SetInt("PlayerMoney", 5000);
		PlayerPrefs.SetString("RandomMonster0", "M001");
		Frame.Load("Reset");
		Frame.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal("", PlayerPrefs.GetString("RandomMonster0"));
	}

	/// <summary>
	/// keys holds (time, angle) pairs. The bone starts at setup, the timeline is applied at time
	/// with alpha, and the bone's rotation is returned.
	/// </summary>
	static float Rotate(float setup, float time, float alpha, params float[] keys)
	{
		Skeleton skeleton = new Skeleton();
		skeleton.bones.Add(new Bone(new BoneData(setup)));
		RotateTimeline timeline = new RotateTimeline(keys.Length / 2);
		for (int i = 0; i < keys.Length; i += 2) timeline.SetFrame(i / 2, keys[i], keys[i + 1]);
		timeline.Apply(skeleton, 0, time, null, alpha);
		return skeleton.bones[0].rotation;
	}

	[Fact]
	public void RotateTimelineTurnsTheBoneTheShortWay()
	{
		// Before the first key the setup value 10 stays. Halfway from 0 to 90 gives 10+45=55.
		// Halfway from 90 to 45 gives 67.5. From 170 to -170 turns +20 through 180, so 0.75 gives
		// 185, read as -175. After the last key 45 holds, giving 5+45=50. Alpha 0.5 halves 50 to
		// 25. A 350 key wraps to -10.
		Assert.Equal(10f, Rotate(10, 0.5f, 1, 1, 0, 2, 90));
		Assert.Equal(55f, Rotate(10, 0.5f, 1, 0, 0, 1, 90));
		Assert.Equal(67.5f, Rotate(0, 1.5f, 1, 0, 0, 1, 90, 2, 45));
		Assert.Equal(180f, Rotate(0, 0.5f, 1, 0, 170, 1, -170), 3);
		Assert.Equal(-175f, Rotate(0, 0.75f, 1, 0, 170, 1, -170), 3);
		Assert.Equal(50f, Rotate(5, 3, 1, 0, 0, 1, 90, 2, 45));
		Assert.Equal(25f, Rotate(0, 3, 0.5f, 0, 0, 1, 50));
		Assert.Equal(-10f, Rotate(0, 3, 1, 0, 0, 1, 350));
	}
}
