/*
 * Wires scene UI buttons to game actions by object name. Start looks up each listed name in the
 * current scene, skips names that are not present, and attaches a click listener that passes the
 * object to OnClick. OnClick switches on that name to play a click or level-up sound, then either
 * changes scene through the Loading scene or calls a training, settings, treasure, wanted-reset,
 * purchase or tutorial handler. Handlers are found by name in Awake or assigned in the Inspector,
 * and Start closes the panels only of handlers that exist.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class ButtonController : MonoBehaviour 
{
	WantedPostersManager WPM;
	SettingHandler SH;
	public TrainingHandler TH;
	public TreasureHandler TreasureH;
	public ResetWantedHandler RWH;
	public Prime31IABHandler P31;
	public TeachHandler TeachH;

	void Awake()
	{
		// Scenes without this object leave WPM null instead of throwing on GetComponent.
		if (GameObject.Find ("Wanted Posters Handler") != null) 
		{
			WPM = GameObject.Find ("Wanted Posters Handler").GetComponent<WantedPostersManager>();
		}
		if (GameObject.Find ("Setting Handler") != null) 
		{
			SH = GameObject.Find ("Setting Handler").GetComponent<SettingHandler>();
		}
	}

	void Start () 
	{
		// Each name must match a GameObject's name exactly and must also appear as a case in
		// OnClick. A name listed here but not handled there falls through to the default log.
		List<string> buttonNames = new List<string> ();
		buttonNames.Add ("Restart_Btn");
		buttonNames.Add ("Stage_Yes");
		buttonNames.Add ("Stage_No");
		buttonNames.Add ("BackToInn_Btn");
		buttonNames.Add ("TryAgain_Btn");
		buttonNames.Add ("Training_Btn");
		buttonNames.Add ("Bar_Btn");
		buttonNames.Add ("Mall_Btn");
		buttonNames.Add ("Setting_Btn");
		buttonNames.Add ("Priest_Btn");
		buttonNames.Add ("Soldier_Btn");
		buttonNames.Add ("Warrior_Btn");
		buttonNames.Add ("Wizard_Btn");
		buttonNames.Add ("Archer_Btn");
		buttonNames.Add ("HP+_Btn");
		buttonNames.Add ("ATK+_Btn");
		buttonNames.Add ("Music_Button");
		buttonNames.Add ("Sound_Button");
		buttonNames.Add ("Language_Button");
		buttonNames.Add ("Reset_Button");
		buttonNames.Add ("ResetYes_Button");
		buttonNames.Add ("ResetNo_Button");
		buttonNames.Add ("Credit_Button");
		buttonNames.Add ("CreditClose_Button");

		buttonNames.Add ("CloseNormalTreasureUI_Button");
		buttonNames.Add ("CloseAdTreasureUI_Button");
		buttonNames.Add ("OpenAdTreasureUI_Button");

		buttonNames.Add ("ResetWanted_Button");

		buttonNames.Add ("0.99USD_Text");
		buttonNames.Add ("1.99USD_Text");
		buttonNames.Add ("3.99USD_Text");
		buttonNames.Add ("7.99USD_Text");
		buttonNames.Add ("19.99USD_Text");

		buttonNames.Add ("CN01Button");
		buttonNames.Add ("CN02Button");
		buttonNames.Add ("EN01Button");
		buttonNames.Add ("EN02Button");
		buttonNames.Add ("EnterStageButton");

		foreach (string item in buttonNames) 
		{
			GameObject btnObj = GameObject.Find (item);
			if (btnObj != null) 
			{
				// GetComponent returns null when the object has no Button, so every listed object
				// must carry one. btnObj is declared inside the loop, so each listener passes its
				// own object.
				var btn = btnObj.GetComponent<Button> ();
				btn.onClick.AddListener(() => { OnClick(btnObj); } );
			}
		}

		// A missing or destroyed Unity object tests as false, so panels are closed only where
		// their handler exists.
		if (SH) 
		{
			SH.CloseResetUI();
			SH.CloseCredittUI();
		}
		if (TreasureH) 
		{
			TreasureH.CloseNormalTreasureUI();
			TreasureH.CloseAdTreasureUI();
		}
		if (TeachH) 
		{
			TeachH.CloseAllBtn();
		}
	}

	public void OnClick(GameObject sender)
	{
		switch (sender.name) 
		{
		case "Restart_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			// Scene changes go through the Loading scene, with the target scene name stored first
			// in Global's loadName.
			Global.GetInstance ().loadName = "Stage";
			Application.LoadLevel("Loading");
			break;
		case "Stage_Yes":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Game";
			Application.LoadLevel("Loading");
			break;
		case "Stage_No":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			// WPM is set only when the Wanted Posters Handler object exists, so this case needs it
			// in the scene.
			WPM.OffWantedPoster();
			break;
		case "BackToInn_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Stage";
			Application.LoadLevel("Loading");
			break;
		case "TryAgain_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			// Reloads the current scene by index instead of going through Loading.
			Application.LoadLevel(Application.loadedLevel);
			break;
		case "Training_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Training";
			Application.LoadLevel("Loading");
			break;
		case "Bar_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Stage";
			Application.LoadLevel("Loading");
			break;
		case "Mall_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Mall";
			Application.LoadLevel("Loading");
			break;
		case "Setting_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			Global.GetInstance ().loadName = "Setting";
			Application.LoadLevel("Loading");
			break;

		case "Priest_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			// Class indices 0 to 4 are passed in the order Priest, Soldier, Warrior, Wizard,
			// Archer.
			TH.SetClassUpProperty(0);
			break;
		case "Soldier_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TH.SetClassUpProperty(1);
			break;
		case "Warrior_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TH.SetClassUpProperty(2);
			break;
		case "Wizard_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TH.SetClassUpProperty(3);
			break;
		case "Archer_Btn":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TH.SetClassUpProperty(4);
			break;
		case "HP+_Btn":
			// Stat upgrades play the level-up sound instead of the click sound.
			Instantiate(Resources.Load("Sound/Levelup_Sound"));
			TH.AddHeroHP();
			break;
		case "ATK+_Btn":
			Instantiate(Resources.Load("Sound/Levelup_Sound"));
			TH.AddHeroATK();
			break;

		case "Music_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.SetMusic();
			break;
		case "Sound_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.SetSound();
			break;
		case "Language_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.ChangeLanguage();
			break;
		case "Reset_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.OpenResetUI();
			break;
		case "ResetYes_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.ResetRecord();
			SH.CloseResetUI();
			break;
		case "ResetNo_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.CloseResetUI();
			break;
		case "Credit_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.OpenCredittUI();
			break;
		case "CreditClose_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			SH.CloseCredittUI();
			break;

		case "CloseNormalTreasureUI_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TreasureH.CloseNormalTreasureUI();
			break;
		case "CloseAdTreasureUI_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TreasureH.CloseAdTreasureUI();
			break;
		case "OpenAdTreasureUI_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TreasureH.PlayTreasureAd();
			break;

		case "ResetWanted_Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			RWH.ResetWanted();
			break;

		// Each price button sends a fixed product identifier to the purchase handler as a
		// non-consumable purchase.
		case "0.99USD_Text":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			P31.PurchaseNonConsumable("com.quaderex.mi_10000");
			break;
		case "1.99USD_Text":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			P31.PurchaseNonConsumable("com.quaderex.mi_30000");
			break;
		case "3.99USD_Text":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			P31.PurchaseNonConsumable("com.quaderex.mi_100000");
			break;
		case "7.99USD_Text":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			P31.PurchaseNonConsumable("com.quaderex.mi_300000");
			break;
		case "19.99USD_Text":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			P31.PurchaseNonConsumable("com.quaderex.mi_1000000");
			break;

		case "CN01Button":
			// Each tutorial button calls the next numbered method on TeachH, e.g. CN01Button calls
			// PlayCN02.
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TeachH.PlayCN02();
			break;
		case "CN02Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TeachH.PlayCN03();
			break;
		case "EN01Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TeachH.PlayEN02();
			break;
		case "EN02Button":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TeachH.PlayEN03();
			break;
		case "EnterStageButton":
			Instantiate(Resources.Load("Sound/Click_Sound"));
			TeachH.EnterStage();
			break;

		default:
			Debug.Log ("none");
			break;
		}
	}
}
