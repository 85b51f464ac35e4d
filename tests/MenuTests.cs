/*
 * Drives the Training, Setting and Mall scenes through simulated clicks and checks their UI texts,
 * PlayerPrefs and the shared save data. Each test except the new-player one reaches its scene
 * through Enter, which seeds a returning player, loads Stage and clicks the matching navigation
 * button. For the whole test, Console output goes into a StringWriter so that logged exceptions
 * and purchase messages can be asserted on. Dispose puts the real console back before the base
 * class checks Frame.Errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Tests clear its builder when they want to read the log of one step only.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// This initializer runs before the constructor body redirects Console, so it keeps the
	/// original writer for Dispose.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public MenuTests() { Console.SetOut(output); }

	public override void Dispose()
	{
		// Restoring comes before base.Dispose, so the console is back even when the base assertion
		// on Frame.Errors throws.
		Console.SetOut(console);
		base.Dispose();
	}

	/// <summary>
	/// Returning sets Language to 1 itself, so the requested language and money must be written
	/// after it. heroLevels are the HP levels of heroes 0 onward, and 1 for the rest. Any scene
	/// other than Training or Setting is reached through Mall_Btn.
	/// </summary>
	void Enter(string scene, int money = 0, int language = 1, params int[] heroLevels)
	{
		Returning(heroLevels);
		PlayerPrefs.SetInt("Language", language);
		PlayerPrefs.SetInt("PlayerMoney", money);
		Frame.Load("Stage");
		// One step lets the Stage scripts start before the button is clicked.
		Frame.Step();
		Click(scene == "Training" ? "Training_Btn" : scene == "Setting" ? "Setting_Btn" : "Mall_Btn");
		// Navigation passes through Loading, so the last loaded scene is the one that counts.
		Frame.Run(0.1f);
		Assert.Equal(scene, Loaded.Last());
	}

	[Fact]
	public void TrainingShowsTheSelectedHeroAndPlaysAnotherHerosClip()
	{
		Enter("Training", 12345, 2);
		Assert.Equal("12,345", TextOf("PlayerMoney_Text"));
		// These are the level-1 Priest figures. The next-step values are a tenth higher (300 to
		// 330, 40 to 44), each step costs 200, and the hero level reads 1.
		Assert.Equal(new[] { "300", "40", "330", "44", "200", "200", "1" },
			new[] { "NowHP_Text", "NowATK_Text", "AddHP_Text", "AddATK_Text", "CostHPMoney_Text", "CostATKMoney_Text", "NowHeroLV_Text" }.Select(TextOf));
		Assert.Equal("1", TextOf("ArcherLV_Text"));
		Assert.Equal(new[] { "牧師", "莉娜", "聖光", "治療全隊" }, new[] { "NowHeroClass_Text", "NowHeroName_Text", "HeroSkill_Text", "HeroSkillDes_Text" }.Select(TextOf));
		Assert.True(Shown("Priest_Element"));
		Assert.False(Shown("Soldier_Element"));
		// The selected hero's headshot is white and the others are dimmed to half grey.
		Assert.Equal(Color.white, Find<Image>("Priest_HeadShot").color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Find<Image>("Wizard_HeadShot").color);

		var played = new List<string>();
		// Each clip that ends on BigHero is recorded as the text its track entry prints.
		Find<SkeletonAnimation>("BigHero").state.End += (state, track) => played.Add(state.GetCurrent(track).ToString());
		Click("Wizard_Btn");
		Assert.Equal(new[] { "250", "70", "275", "77" }, new[] { "NowHP_Text", "NowATK_Text", "AddHP_Text", "AddATK_Text" }.Select(TextOf));
		Assert.Equal("法師", TextOf("NowHeroClass_Text"));
		Assert.True(Shown("Wizard_Element") && !Shown("Priest_Element"));
		// The second click on the hero who is already selected is what plays a clip.
		Click("Wizard_Btn");
		Assert.Equal(new[] { "Wizard_show" }, played);
	}

	[Fact]
	public void ANewPlayerReadsEnglishAndAClickWhoseHandlerThrowsIsReported()
	{
		// A new player who skipped Preload has no Language yet: the texts read as English.
		Frame.Load("Training");
		// Language is unset here, so it reads as 0.
		Frame.Step();
		Click("Wizard_Btn");
		Assert.Equal("Wizard", TextOf("NowHeroClass_Text"));
		// A saved language the table lacks makes the hero buttons throw.
		PlayerPrefs.SetInt("Language", 3);
		Click("Priest_Btn");
		// The handler's exception is recorded in Frame.Errors and also printed to the console.
		// Navigation keeps working afterwards.
		Assert.IsType<IndexOutOfRangeException>(Assert.Single(Frame.Errors));
		Assert.Contains("IndexOutOfRangeException", output.ToString());
		Click("Bar_Btn");
		Frame.Run(0.1f);
		Assert.Equal("Stage", Loaded.Last());
		// The base Dispose asserts that Frame.Errors is empty, so this expected error must be
		// removed.
		Frame.Errors.Clear();
	}

	[Fact]
	public void TrainingBuysOneStepWhenTheMoneyCoversIt()
	{
		// With 450 money, an HP step costs 200 and leaves 250. HP goes to 330, and the next step
		// shows 360 at a cost of 300. The hero level is HpLV + AtkLV − 1, so 2 + 1 − 1 = 2.
		Enter("Training", 450);
		Click("HP+_Btn");
		Assert.Equal(250, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("Hero0HpLV"));
		Assert.Equal(330, PlayerAndLevelSaveData.gm.HeroHP[0]);
		Assert.Equal(new[] { "330", "360", "300", "2", "250" }, new[] { "NowHP_Text", "AddHP_Text", "CostHPMoney_Text", "NowHeroLV_Text", "PlayerMoney_Text" }.Select(TextOf));
		// The ATK step costs 200 and leaves 50. The hero level becomes 2 + 2 − 1 = 3.
		Click("ATK+_Btn");
		Assert.Equal(50, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("Hero0AtkLV"));
		Assert.Equal("3", TextOf("NowHeroLV_Text"));
		// 50 no longer covers a step, so the money, the level and the ATK of 44 stay unchanged.
		Click("ATK+_Btn");
		Assert.Equal(50, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("Hero0AtkLV"));
		Assert.Equal("44", TextOf("NowATK_Text"));
	}

	[Fact]
	public void MusicAndSoundButtonsTurnThemOffAndOn()
	{
		Enter("Setting");
		AudioSource music = Find<AudioSource>("MusicBox");
		Assert.Equal("Music_On", Find<Image>("Music_Image").sprite.name);
		// The flag is inverted: isOpenMusic 1 means the music is off, which stops it and sets its
		// volume to 0.
		Click("Music_Button");
		Assert.False(music.isPlaying);
		Assert.Equal(0f, music.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("isOpenMusic"));
		Assert.Equal("Music_Off", Find<Image>("Music_Image").sprite.name);
		Click("Music_Button");
		Assert.True(music.isPlaying);
		Assert.Equal(1f, music.volume);
		Assert.Equal("Music_On", Find<Image>("Music_Image").sprite.name);

		Click("Sound_Button");
		// isOpenSound 1 means the sound is off as well.
		Assert.Equal(1, PlayerPrefs.GetInt("isOpenSound"));
		Assert.Equal("Sound_Off", Find<Image>("Sound_Image").sprite.name);
		Click("Credit_Button");
		// Last picks the newest clone, because clones from earlier clicks may still exist. With
		// the sound off, it spawns at volume 0.
		Assert.Equal(0f, Frame.Objects.Last(go => go.name == "Click_Sound(Clone)").GetComponent<AudioSource>().volume);
		Click("Sound_Button");
		Assert.Equal(0, PlayerPrefs.GetInt("isOpenSound"));
		Assert.Equal("Sound_On", Find<Image>("Sound_Image").sprite.name);
	}

	[Fact]
	public void LanguageButtonSwitchesEverySettingTextAndTheOpenBoards()
	{
		Enter("Setting");
		Assert.Equal("Music", TextOf("Music_Text"));
		// The credit board is opened before the switch so the test can check that open boards are
		// retranslated too.
		Click("Credit_Button");
		// The button toggles Language between 1 and 2.
		Click("Language_Button");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(new[] { "音樂", "音效", "語言", "重置", "製作名單", "製作名單" },
			new[] { "Music_Text", "Sound_Text", "Language_Text", "Reset_Text", "Credit_Text", "CreditTitle_Text" }.Select(TextOf));
		// A board opened after the switch shows the current language.
		Click("Reset_Button");
		Assert.Equal("是", TextOf("ResetYes_Text"));
		Click("Language_Button");
		Assert.Equal(new[] { "Music", "Yes", "Credits" }, new[] { "Music_Text", "ResetYes_Text", "CreditTitle_Text" }.Select(TextOf));
	}

	[Fact]
	public void ResetWipesProgressAndTakesTheSystemLanguageCreditsOpenAndClose()
	{
		// The player starts with 900 money and language 1, hero 0 at HP level 3 and hero 1 at HP
		// level 2.
		Enter("Setting", 900, 1, 3, 2);
		// Sound is turned off first so the test can show that the reset turns it back on.
		Click("Sound_Button");
		Click("Reset_Button");
		Assert.True(Shown("ResetCheck_Board"));
		Click("ResetNo_Button");
		Assert.False(Shown("ResetCheck_Board"));
		Assert.Equal(900, PlayerPrefs.GetInt("PlayerMoney"));

		// The reset takes its language from the system culture, so switching to zh-TW here is what
		// makes Language 2 afterwards.
		System(CultureInfo.GetCultureInfo("zh-TW"));
		Click("Reset_Button");
		Click("ResetYes_Button");
		Assert.False(Shown("ResetCheck_Board"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstPlay"));
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal("音樂", TextOf("Music_Text"));
		Assert.Equal("Sound_On", Find<Image>("Sound_Image").sprite.name);

		Click("Credit_Button");
		Assert.True(Shown("Credit_Board"));
		Click("CreditClose_Button");
		Assert.False(Shown("Credit_Board"));

		// The test goes back to Stage and into Training to see the wiped money and hero levels.
		Click("Bar_Btn");
		Frame.Run(0.1f);
		Click("Training_Btn");
		Frame.Run(0.1f);
		Assert.Equal(new[] { "0", "1", "1", "1", "1", "1" },
			new[] { "PlayerMoney_Text", "PriestLV_Text", "SoldierLV_Text", "WarriorLV_Text", "WizardLV_Text", "ArcherLV_Text" }.Select(TextOf));
	}

	[Fact]
	public void TheShopAsksForProductsAndEveryPurchaseAnswersUnpaid()
	{
		Enter("Mall", 100);
		// Entering the shop requests the product list.
		Assert.Contains("Product list received", output.ToString());
		string[] buttons = { "0.99USD_Text", "1.99USD_Text", "3.99USD_Text", "7.99USD_Text", "19.99USD_Text" };
		string[] products = { "mi_10000", "mi_30000", "mi_100000", "mi_300000", "mi_1000000" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// The log is cleared so each purchase's messages are checked on their own.
			output.GetStringBuilder().Clear();
			Click(buttons[i]);
			string log = output.ToString();
			// Every purchase logs result False and an error, and the product list is requested
			// again. The money never changes.
			Assert.Contains("purchasing product com.quaderex." + products[i] + " result: False", log);
			Assert.Contains("purchase error: ", log);
			Assert.Contains("Product list received", log);
		}
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerMoney"));
	}
}
