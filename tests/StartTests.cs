/*
 * Checks the Preload scene's first-launch setup and tutorial, the Loading scene's handoff and the
 * survival of the save-data object across scene loads. Tests set the system culture and
 * PlayerPrefs first, then load scenes and advance frames.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void FirstLaunchStoresTheSystemLanguageOnceAndTheMusicVolume()
	{
		// On the first launch the language comes from the system culture: zh-TW gives 2. The music
		// volume is stored as 1 and applied.
		System(CultureInfo.GetCultureInfo("zh-TW"));
		Frame.Load("Preload");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(1f, Find<AudioSource>("MusicBox").volume);
		Assert.Equal(1f, PlayerPrefs.GetFloat("musicVolume"));

		System(CultureInfo.GetCultureInfo("en-US"));
		PlayerPrefs.SetFloat("musicVolume", 0.3f);
		// Once Language is stored, a different culture does not change it. The saved volume of 0.3
		// is applied.
		Frame.Load("Preload");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(0.3f, Find<AudioSource>("MusicBox").volume);

		PlayerPrefs.DeleteAll();
		Frame.Load("Preload");
		// After all prefs are wiped, the en-US culture gives 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
	}

	[Theory]
	[InlineData("en-US", "EN")]
	[InlineData("zh-TW", "CN")]
	public void TutorialPlaysThePagesInTheSystemLanguageThenEntersTheInn(string culture, string page)
	{
		// Pages are named after a prefix, EN or CN. Each page's button appears only after a delay:
		// about 5.4 s, 4.7 s and 2 s. Each click moves to the next page.
		System(CultureInfo.GetCultureInfo(culture));
		Frame.Load("Preload");
		var played = new List<string>();
		SkeletonAnimation teach = Find<SkeletonAnimation>("Teach");
		teach.state.End += (state, track) => played.Add(state.GetCurrent(track).ToString());
		Frame.Step();
		Assert.Equal(new[] { page + "01" }, played);
		Frame.Run(5.3f);
		Assert.False(Shown(page + "01Button"));
		Frame.Run(0.1f);
		Click(page + "01Button");
		Assert.Equal(page + "02", teach.AnimationName);
		Frame.Run(4.6f);
		Assert.False(Shown(page + "02Button"));
		Frame.Run(0.1f);
		Click(page + "02Button");
		Assert.Equal(page + "03", teach.AnimationName);
		Frame.Run(1.9f);
		Assert.False(Shown("EnterStageButton"));
		Frame.Run(0.1f);
		Click("EnterStageButton");
		Frame.Step();
		Assert.Equal(new[] { "Preload", "Loading", "Stage" }, Loaded);
	}

	[Fact]
	public void ReturningPlayerGoesStraightToTheInn()
	{
		// isFirstPlay 1 skips the tutorial and goes through Loading to Stage within 0.1 s.
		PlayerPrefs.SetInt("isFirstPlay", 1);
		Frame.Load("Preload");
		Frame.Run(0.1f);
		Assert.Equal(new[] { "Preload", "Loading", "Stage" }, Loaded);
		Assert.False(Shown("Teach"));
	}

	[Fact]
	public void LoadingLoadsTheSceneNamedInGlobal()
	{
		// The Loading scene loads whatever scene Global's loadName names.
		Global.GetInstance().loadName = "Mall";
		Frame.Load("Loading");
		Frame.Step();
		Assert.Equal(new[] { "Loading", "Mall" }, Loaded);
	}

	[Fact]
	public void SaveDataSurvivesSceneLoadsAndASecondOneIsDropped()
	{
		Frame.Load("Preload");
		PlayerAndLevelSaveData kept = PlayerAndLevelSaveData.gm;
		kept.PlayerMoney = 123;
		Frame.Load("Mall");
		Frame.Step();
		Assert.Same(kept, PlayerAndLevelSaveData.gm);
		// Stage brings another save-data object. Only the first one survives, and Assert.True
		// relies on Unity's bool conversion to check that it has not been destroyed.
		Frame.Load("Stage");
		Frame.Step();
		Assert.True(kept);
		Assert.Same(kept, PlayerAndLevelSaveData.gm);
		Assert.Single(Frame.Objects, go => go.name == "PlayerAndLevelSaveData");
		Assert.Equal(123, PlayerAndLevelSaveData.gm.PlayerMoney);
	}
}
