/*
 * Checks the inn scene against the Level and Monster tables in Resources: the wanted posters, the
 * treasure chest, the ads flag, the barmaid's walk, the light and dark cycle, the navigation, the
 * click sounds and the touch trail. Each table is read once, its header line is dropped, and each
 * line is split on commas. Figure and Grouped recompute what a poster should hold and show. Tests
 * advance frames with Frame.Step and Frame.Run, then read PlayerPrefs, the save-data singleton and
 * the scene objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	/// <summary>
	/// Both fields are static, so the files are read once for the class. Column indexes below count
	/// from 0.
	/// </summary>
	static readonly string[][] Levels = Table("Level"), Monsters = Table("Monster");

	static string[][] Table(string name)
	{
		// Skip(1) drops the header line. The path is under the test binaries' base directory.
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".csv")).Skip(1).Select(l => l.Split(',')).ToArray();
	}

	/// <summary>
	/// The Level row holds a percentage, and the Monster row for monsterLV holds the base value
	/// (levels are 1-based, hence − 1). The division is integer: a ratio of 150 and a base of 333
	/// give 49950 / 100 = 499.
	/// </summary>
	static int Figure(string[] level, int ratioColumn, int monsterLV, int baseColumn)
	{
		return int.Parse(level[ratioColumn]) * int.Parse(Monsters[monsterLV - 1][baseColumn]) / 100;
	}

	/// <summary>
	/// Values from 1000 up get invariant comma grouping, so 12345 becomes "12,345". Smaller values
	/// such as 800 stay "800".
	/// </summary>
	static string Grouped(int value) { return value >= 1000 ? value.ToString("#,0", CultureInfo.InvariantCulture) : value.ToString(); }

	/// <summary>Each poster's code, name and figures belong to one row of Level.csv.</summary>
	static void AssertPostersMatchTheirRows()
	{
		// Posters are numbered 1 to 3, while RandomMonsterLV and the RandomMonster keys are
		// 0-based.
		for (int i = 1; i <= 3; i++)
		{
			WantedPoster poster = Find<WantedPoster>("WantedPoster" + i);
			int lv = PlayerAndLevelSaveData.gm.RandomMonsterLV[i - 1];
			// Single also fails if the code appears in no row or in more than one. Column 0 is the
			// code, 1 the name, and 5 to 7 the ratios for HP, ATK and reward, matched to Monster
			// columns 1 to 3.
			string[] row = Levels.Single(r => r[0] == poster.myMonsterCode);
			Assert.Equal(row[1], poster.myMonsterName);
			Assert.Equal(Figure(row, 5, lv, 1), poster.myMonsterHP);
			Assert.Equal(Figure(row, 6, lv, 2), poster.myMonsterATK);
			Assert.Equal(Figure(row, 7, lv, 3), poster.myMonsterReward);
			Assert.Equal(poster.myMonsterName, TextOf("Name", poster));
			Assert.Equal(Grouped(poster.myMonsterReward), TextOf("Reward", poster));
			Assert.Equal(lv.ToString(), TextOf("Level", poster));
			// Child 3's sprite is named after the monster.
			Assert.Equal(poster.myMonsterName, poster.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite.name);
			// A later visit restores the posters from these keys.
			Assert.Equal(poster.myMonsterCode, PlayerPrefs.GetString("RandomMonster" + (i - 1)));
		}
	}

	/// <summary>
	/// Only direct children are searched. A missing child gives null, which makes the caller's
	/// equality check fail instead of throwing.
	/// </summary>
	static string TextOf(string child, WantedPoster poster)
	{
		for (int c = 0; c < poster.transform.childCount; c++)
			if (poster.transform.GetChild(c).name == child) return poster.transform.GetChild(c).GetComponent<UnityEngine.UI.Text>().text;
		return null;
	}

	[Fact]
	public void FirstVisitRollsThreeTargetsAndALaterVisitRestoresThem()
	{
		// PlayerPrefs are empty, so this is a first visit. It sets every level to 1 and both sound
		// flags to 0, which means on.
		Frame.Load("Stage");
		Frame.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("isFirstPlay"));
		Assert.Equal(1, PlayerPrefs.GetInt("Hero4AtkLV"));
		Assert.Equal(0, PlayerPrefs.GetInt("isOpenMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("isOpenSound"));
		Assert.True(Find<AudioSource>("MusicBox").isPlaying);
		PlayerAndLevelSaveData gm = PlayerAndLevelSaveData.gm;
		Assert.Equal(1, gm.PlayerLV);
		Assert.Equal(new[] { 300, 500, 400, 250, 300 }, gm.HeroHP);
		Assert.Equal(new[] { 40, 30, 60, 70, 55 }, gm.HeroATK);
		// FeverATK is the hero attacks' sum divided by 10 in integers: 255 / 10 = 25.
		Assert.Equal((40 + 30 + 60 + 70 + 55) / 10, gm.FeverATK);
		// Monster levels run from 1 to 11 inclusive.
		Assert.All(gm.RandomMonsterLV, lv => Assert.InRange(lv, 1, 11));
		AssertPostersMatchTheirRows();

		string[] codes = Enumerable.Range(1, 3).Select(i => Find<WantedPoster>("WantedPoster" + i).myMonsterCode).ToArray();
		string[] rewards = Enumerable.Range(1, 3).Select(i => TextOf("Reward", Find<WantedPoster>("WantedPoster" + i))).ToArray();
		// Reloading gives the same codes and rewards, so the targets are restored rather than
		// rolled again.
		Frame.Load("Stage");
		Frame.Step();
		Assert.Equal(codes, Enumerable.Range(1, 3).Select(i => Find<WantedPoster>("WantedPoster" + i).myMonsterCode));
		Assert.Equal(rewards, Enumerable.Range(1, 3).Select(i => TextOf("Reward", Find<WantedPoster>("WantedPoster" + i))));
		AssertPostersMatchTheirRows();
		Assert.Equal((40 + 30 + 60 + 70 + 55) / 10, gm.FeverATK);
	}

	[Fact]
	public void ATappedPosterComesForwardAndStageYesStartsTheBattle()
	{
		Frame.Load("Stage");
		Frame.Step();
		WantedPoster first = Find<WantedPoster>("WantedPoster1");
		// The first tap moves the poster forward, copies its figures into the save data and shows
		// Stage_Yes and Stage_No.
		Tap("WantedPoster1");
		Assert.Equal("foward", first.GetComponent<Animator>().state);
		Assert.Equal(first.myMonsterCode, PlayerAndLevelSaveData.gm.SelectedLevelName);
		Assert.Equal(first.myMonsterHP, PlayerAndLevelSaveData.gm.MonsterHP);
		Assert.Equal(first.myMonsterATK, PlayerAndLevelSaveData.gm.MonsterATK);
		Assert.Equal(first.myMonsterReward, PlayerAndLevelSaveData.gm.MonsterReward);
		Assert.Equal(first.myMonsterName, PlayerAndLevelSaveData.gm.MonsterName);
		Assert.True(Shown("Stage_Yes") && Shown("Stage_No"));

		// Tapping a second poster while one is forward does nothing.
		Tap("WantedPoster2");
		Assert.Null(Find<Animator>("WantedPoster2").state);
		Assert.Equal(first.myMonsterCode, PlayerAndLevelSaveData.gm.SelectedLevelName);

		// Tapping the forward poster again sends it back, clears the selection and hides the
		// buttons. Stage_No does the same.
		Tap("WantedPoster1");
		Assert.Equal("backward", first.GetComponent<Animator>().state);
		Assert.Equal("", PlayerAndLevelSaveData.gm.SelectedLevelName);
		Assert.False(Shown("Stage_Yes"));

		Tap("WantedPoster2");
		Click("Stage_No");
		Assert.Equal("backward", Find<Animator>("WantedPoster2").state);
		Assert.Equal("", PlayerAndLevelSaveData.gm.SelectedLevelName);
		Assert.False(Shown("Stage_No"));

		Tap("WantedPoster3");
		// Stage_Yes loads Game by way of Loading after one step.
		Click("Stage_Yes");
		Frame.Step();
		Assert.Equal(new[] { "Stage", "Loading", "Game" }, Loaded);
	}

	[Fact]
	public void ResetWantedRollsNewTargetsFromTheirOwnRowsAndGoes()
	{
		// The player has hero 0 at HP level 15 and hero 1 at HP level 40.
		Returning(15, 40);
		Frame.Load("Stage");
		Frame.Step();
		Click("ResetWanted_Button");
		// The button hides after one use, so further rolls call ResetWanted directly.
		Assert.False(Shown("ResetWanted_Button"));
		AssertPostersMatchTheirRows();
		LoadLevelData lld = Find<LoadLevelData>("LevelData");
		for (int i = 0; i < 6; i++)
		{
			lld.ResetWanted();
			AssertPostersMatchTheirRows();
		}
	}

	[Fact]
	public void TheChestShowsOnHalfTheVisitsWithTheFlagAndPaysHalfTheRewardOffline()
	{
		// No network means the chest only ever gives the normal reward.
		Frame.Network = NetworkReachability.NotReachable;
		Returning();
		var shown = new List<bool>();
		// Each visit consumes canShowAd and sets it back to 0. The chest appears on some visits
		// and not on others, and the loop stops once both have been seen or after 40 visits.
		while (!shown.Contains(true) || !shown.Contains(false))
		{
			Assert.True(shown.Count < 40);
			PlayerPrefs.SetInt("canShowAd", 1);
			Frame.Load("Stage");
			Frame.Step();
			Assert.Equal(0, PlayerPrefs.GetInt("canShowAd"));
			shown.Add(Shown("Treasure"));
		}
		// This visit has no flag set, so no chest appears.
		Frame.Load("Stage");
		Frame.Step();
		Assert.False(Shown("Treasure"));
		PlayerPrefs.SetInt("PlayerMoney", 1000);
		while (!Shown("Treasure"))
		{
			PlayerPrefs.SetInt("canShowAd", 1);
			Frame.Load("Stage");
			Frame.Step();
		}
		Tap("Treasure");
		Frame.Run(1f);
		// One second after the tap the reward board is not up yet. Within the next 0.1 s it
		// appears, the chest goes, and 200 is added: 1000 becomes 1200.
		Assert.False(Shown("NormalTreasureUI"));
		Frame.Run(0.1f);
		Assert.False(Shown("Treasure"));
		Assert.Equal("200", TextOf("NormalReward_Text"));
		Assert.Equal(1200, PlayerPrefs.GetInt("PlayerMoney"));
		Click("CloseNormalTreasureUI_Button");
		Assert.False(Shown("NormalTreasureUI"));
	}

	[Fact]
	public void OnlineTheChestMayOfferAnAdForTwiceTheReward()
	{
		Frame.Network = NetworkReachability.ReachableViaLocalAreaNetwork;
		Returning();
		Frame.Load("Stage");
		Frame.Step();
		TreasureHandler th = Find<TreasureHandler>("TreasureHandler");
		// OpenTreasure is called directly until it picks the ad board, at most 40 times.
		for (int i = 0; !Shown("AdTreasureUI"); i++)
		{
			Assert.True(i < 40);
			th.OpenTreasure();
		}
		Assert.Equal("800", TextOf("AdReward_Text"));
		int money = PlayerPrefs.GetInt("PlayerMoney");
		// Taking the ad pays 800 and shows it on the normal board.
		Click("OpenAdTreasureUI_Button");
		Assert.False(Shown("AdTreasureUI"));
		Assert.Equal("800", TextOf("NormalReward_Text"));
		Assert.Equal(money + 800, PlayerPrefs.GetInt("PlayerMoney"));
		// At least one new open is forced after the payout, then the loop repeats until the ad
		// board shows, so the close button can be checked.
		th.OpenTreasure();
		while (!Shown("AdTreasureUI")) th.OpenTreasure();
		Click("CloseAdTreasureUI_Button");
		Assert.False(Shown("AdTreasureUI"));
	}

	[Theory]
	[InlineData(14, 0)]
	[InlineData(15, 1)]
	public void APlayerOfLevelThreeSetsTheAdsFlag(int heroLevel, int flag)
	{
		Returning(heroLevel);
		Frame.Load("Stage");
		Frame.Step();
		// The threshold for the flag lies between hero HP levels 14 and 15.
		Assert.Equal(flag, PlayerPrefs.GetInt("canShowAd"));
	}

	[Fact]
	public void TheBarmaidWaitsWalksToTheOtherEndAndWaitsAgain()
	{
		// The scene is stepped without an initial Step, and each animation change is logged with
		// its time, x position and |rotation.y|. A turn of 180° about y gives a quaternion y of
		// ±1, so the turn values are 0 or 1.
		Frame.Load("Stage");
		GameObject girl = Find("Girl");
		SkeletonAnimation graphics = Find<SkeletonAnimation>("graphics");
		var changes = new List<(float time, string name, float x, float turn)>();
		while (Time.time < 30)
		{
			string before = graphics.AnimationName;
			Frame.Step();
			if (graphics.AnimationName != before)
				changes.Add((Time.time, graphics.AnimationName, girl.transform.position.x, Mathf.Abs(graphics.transform.localRotation.y)));
		}
		// The barmaid starts walking at about 8 s unturned and stops near x = −0.87 after about
		// 1.3 s. She waits 6 to 10 s, then walks back turned and stops near x = −2.2.
		Assert.Equal(new[] { "walk", "await", "walk", "await" }, changes.Take(4).Select(c => c.name));
		Assert.InRange(changes[0].time, 8f, 8.1f);
		Assert.Equal(0f, changes[0].turn, 3);
		Assert.InRange(changes[1].x, -0.9f, -0.85f);
		Assert.InRange(changes[1].time - changes[0].time, 1.2f, 1.4f);
		Assert.InRange(changes[2].time - changes[1].time, 5.9f, 10.1f);
		Assert.Equal(1f, changes[2].turn, 3);
		Assert.InRange(changes[3].x, -2.25f, -2.2f);
	}

	[Fact]
	public void TheInnTurnsFromLightToDarkAndBack()
	{
		Frame.Load("Stage");
		Frame.Step();
		var played = new Dictionary<string, List<string>>();
		foreach (string part in new[] { "Sky", "Window", "Pendant", "Candle" })
		{
			var list = played[part] = new List<string>();
			Find<SkeletonAnimation>(part).state.End += (state, track) => list.Add(state.GetCurrent(track).ToString());
		}
		// lightOrDark 0 means the cycle starts light. The transition clip name is built from both
		// states, for example "lightToDark".
		string first = Find<StageUIHandler>("StageUIHandler").lightOrDark == 0 ? "light" : "dark";
		string second = first == "light" ? "dark" : "light";
		// By 7.1 s, Sky and Window have each finished the start state and the transition, and
		// Candle has not finished anything. Pendant and Candle catch up by 39.5 s.
		Frame.Run(7.1f);
		Assert.Equal(new[] { first, first + "To" + char.ToUpper(second[0]) + second.Substring(1) }, played["Sky"]);
		Assert.Equal(played["Sky"], played["Window"]);
		Assert.Empty(played["Candle"]);
		Frame.Run(32.4f);
		Assert.Equal(played["Sky"], played["Pendant"]);
		Assert.Equal(played["Sky"], played["Candle"]);
		Frame.Run(1f);
		Assert.Equal(second, Find<SkeletonAnimation>("Candle").AnimationName);
		Assert.Equal(second, Find<SkeletonAnimation>("Sky").AnimationName);
	}

	[Theory]
	[InlineData("Training_Btn", "Training")]
	[InlineData("Mall_Btn", "Mall")]
	[InlineData("Setting_Btn", "Setting")]
	public void NavigationButtonsLoadTheirScenesByWayOfLoadingWithAClick(string button, string scene)
	{
		Returning();
		Frame.Load("Stage");
		Frame.Step();
		// onClick is invoked directly instead of through Click, and it spawns a click sound at
		// once.
		Find<UnityEngine.UI.Button>(button).onClick.Invoke();
		Assert.True(Shown("Click_Sound(Clone)"));
		Frame.Run(0.1f);
		Assert.Equal(new[] { "Stage", "Loading", scene }, Loaded);
	}

	[Fact]
	public void SoundEffectsGoWhenTheirClipEndsAndAreMutedWithTheSoundOff()
	{
		Returning();
		Frame.Load("Stage");
		Frame.Step();
		Tap("WantedPoster1");
		AudioSource click = Find<AudioSource>("Click_Sound(Clone)");
		Assert.True(click.isPlaying);
		Assert.Equal(1f, click.volume);
		// A sound clone is removed within 0.3 s, once its clip ends.
		Frame.Run(0.3f);
		Assert.False(Shown("Click_Sound(Clone)"));
		// A value of 1 means the sound is off, so the next clone plays at volume 0.
		PlayerPrefs.SetInt("isOpenSound", 1);
		Tap("WantedPoster1");
		Assert.Equal(0f, Find<AudioSource>("Click_Sound(Clone)").volume);
	}

	[Fact]
	public void TheTouchTrailFollowsAMovingFingerAndStops()
	{
		Frame.Load("Stage");
		// The trail is spawned within the first second but stays idle.
		Frame.Run(1f);
		ParticleSystem trail = Find<ParticleSystem>("TouchTrail(Clone)");
		Assert.False(trail.isPlaying);
		// Touching down alone does not start the trail. Moving to (540, 960) does, and it places
		// the trail at world (0, 0).
		Frame.Step(false, new Touch { position = new Vector2(100, 100), phase = TouchPhase.Began });
		Frame.Step(false, new Touch { position = new Vector2(540, 960), phase = TouchPhase.Moved });
		Assert.True(trail.isPlaying);
		Assert.Equal(0f, trail.transform.position.x, 3);
		Assert.Equal(0f, trail.transform.position.y, 3);
		// The trail keeps playing through 28 stationary frames and stops within the next 0.1 s.
		// Moving starts it again, and lifting the finger stops it at once.
		for (int i = 0; i < 28; i++) Frame.Step(false, new Touch { position = new Vector2(540, 960), phase = TouchPhase.Stationary });
		Assert.True(trail.isPlaying);
		Frame.Run(0.1f);
		Assert.False(trail.isPlaying);
		Frame.Step(false, new Touch { position = new Vector2(540, 960), phase = TouchPhase.Moved });
		Assert.True(trail.isPlaying);
		Frame.Step(false, new Touch { position = new Vector2(540, 960), phase = TouchPhase.Ended });
		Assert.False(trail.isPlaying);
	}
}
