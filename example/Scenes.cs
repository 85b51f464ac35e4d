/*
 * Registers one builder per scene name with SceneManager and builds each scene from GameObjects
 * and components in code, filling the fields its scripts read. Setup resets the engine first and
 * then registers, so the builders are only passed along here, not run. It also puts six sound
 * prefabs under "Sound/" paths in Resources. The builders share small helpers: Obj and Add create
 * objects at local positions, Inactive hides them, Box adds colliders, Wired connects buttons to
 * ButtonController.OnClick, and Prefab hands factory functions to Frame.Asset. The order in which
 * a builder creates children matters where other fields fetch them by child index.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene files would: only the objects and inspector
/// fields the scripts look up. Scenes are registered in build order.
/// </summary>
public static class Scenes
{
	/// <summary>A clean engine with every scene registered and the sound prefabs the scripts load.</summary>
	public static void Setup()
	{
		// Reset comes before any registration, so the registrations and sound prefabs below go
		// into the reset engine and are not cleared by it.
		Frame.Reset();
		SceneManager.Register("Preload", Preload);
		SceneManager.Register("Loading", Loading);
		SceneManager.Register("Stage", Stage);
		SceneManager.Register("Game", Game);
		SceneManager.Register("Training", Training);
		SceneManager.Register("Setting", Setting);
		SceneManager.Register("Mall", Mall);
		// Start and Story share one builder; the flag picks which buttons are built.
		SceneManager.Register("Start", () => LevelSelect(false));
		SceneManager.Register("Story", () => LevelSelect(true));
		SceneManager.Register("Examples", Examples);
		// The Reset scene holds a single object carrying the Reset component.
		SceneManager.Register("Reset", () => Add<Reset>("Reset"));
		// The number is the length handed to the clip, for example 0.3 for the click sound.
		Sound("Click_Sound", 0.3f);
		Sound("Levelup_Sound", 0.8f);
		Sound("Money_Sound", 1.2f);
		Sound("Win_Sound", 3f);
		Sound("Lost_Sound", 3f);
		Sound("FeverHIT_Sound", 0.4f);
	}

	// ---- helpers for the repeated shapes ----

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent; with a
		// null parent they sit at the root.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		// Each call makes a new object holding just this one component, so the returned
		// component's gameObject is that new object.
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static GameObject Inactive(GameObject go)
	{
		// The object still exists and stays reachable through the fields that hold it, but
		// Program's Active skips it until it is shown again.
		go.SetActive(false);
		return go;
	}

	static BoxCollider Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Its depth is a thin 0.1, and it is solid unless trigger is asked for.
		box.size = new Vector3(width, height, 0.1f);
		box.isTrigger = trigger;
		return box;
	}

	static ChangeLanguage Translated(string name, Transform parent, int code)
	{
		// The ChangeLanguage sits on the same object as the Text, and each translated text gets
		// the same pair of font sizes.
		ChangeLanguage text = Add<Text>(name, parent).gameObject.AddComponent<ChangeLanguage>();
		text.myCode = code;
		text.fontSize = new[] { 30, 32 };
		return text;
	}

	/// <summary>A button that shows later, wired to ButtonController.OnClick as the inspector would.</summary>
	static Button Wired(ButtonController bc, string name, Transform parent)
	{
		Button button = Add<Button>(name, parent);
		// The lambda captures the button, so OnClick receives the clicked button's own object.
		button.onClick.AddListener(() => bc.OnClick(button.gameObject));
		return button;
	}

	static void Buttons(params string[] names)
	{
		// These buttons have no listeners, so a "click" on one invokes an empty onClick and then
		// steps a frame.
		foreach (string name in names) Add<Button>(name);
	}

	/// <summary>
	/// Five(1) gives {1, 1, 1, 1, 1}, one entry for each hero.
	/// </summary>
	static int[] Five(int value) { return Enumerable.Repeat(value, 5).ToArray(); }

	static Camera MainCamera(float size, float y = 0)
	{
		Camera camera = Add<Camera>("Main Camera", null, 0, y, -10);
		// The MainCamera tag lets Camera.main find this camera, which Program's Show uses for
		// screen positions.
		camera.tag = "MainCamera";
		camera.orthographicSize = size;
		return camera;
	}

	static AudioSource MusicBox(string clip = null)
	{
		AudioSource music = Add<AudioSource>("MusicBox");
		music.loop = true;
		// A source made without a clip does not play on awake and has nothing to play until a
		// script sets one.
		music.playOnAwake = clip != null;
		if (clip != null) music.clip = new AudioClip(clip, 120f);
		return music;
	}

	static MusicHandler Music()
	{
		// Music builds a MusicBox with no clip and gives its MusicHandler the three background
		// clips.
		MusicHandler mh = MusicBox().gameObject.AddComponent<MusicHandler>();
		mh.barBGM = new AudioClip("Bar_BGM", 120f);
		mh.battleBGM = new AudioClip("Battle_BGM", 120f);
		mh.battle2BGM = new AudioClip("Battle2_BGM", 120f);
		return mh;
	}

	/// <summary>Five hero levels of 1 and three monster levels; its Awake keeps the first and drops the rest.</summary>
	static PlayerAndLevelSaveData SaveData()
	{
		PlayerAndLevelSaveData data = Add<PlayerAndLevelSaveData>("PlayerAndLevelSaveData");
		data.HeroLV = Five(1);
		data.HeroHpLV = Five(1);
		data.HeroAtkLV = Five(1);
		data.HeroHP = Five(0);
		data.HeroATK = Five(0);
		data.HeroEnergy = Five(0);
		// Three monster levels, all zero.
		data.RandomMonsterLV = new int[3];
		return data;
	}

	/// <summary>
	/// The factory is handed to Frame.Asset unrun; these helpers never call make themselves.
	/// </summary>
	static GameObject Prefab(Func<GameObject> make) { return Frame.Asset(make); }

	static GameObject SoundPrefab(string name, float length)
	{
		return Prefab(() =>
		{
			AudioSource source = Add<AudioSource>(name);
			source.clip = new AudioClip(name, length);
			// Every sound prefab carries DestroySound next to its AudioSource.
			source.gameObject.AddComponent<DestroySound>();
			return source.gameObject;
		});
	}

	/// <summary>
	/// The path is "Sound/" plus the name, for example "Sound/Click_Sound".
	/// </summary>
	static void Sound(string name, float length) { Resources.Register("Sound/" + name, SoundPrefab(name, length)); }

	static GameObject Particle(string name, bool autoDestruct)
	{
		return Prefab(() =>
		{
			ParticleSystem ps = Add<ParticleSystem>(name);
			ps.duration = 1f;
			// The flag picks which of the two clean-up components the particle prefab gets.
			if (autoDestruct) ps.gameObject.AddComponent<CFX_AutoDestructShuriken>();
			else ps.gameObject.AddComponent<DestroyParitcle>();
			return ps.gameObject;
		});
	}

	/// <summary>The trail TouchParticle moves: a looping ParticleSystem, kept for the whole scene.</summary>
	static GameObject TouchTrail()
	{
		return Prefab(() =>
		{
			ParticleSystem ps = Add<ParticleSystem>("TouchTrail");
			ps.loop = true;
			return ps.gameObject;
		});
	}

	// ---- scenes ----

	static void Preload()
	{
		MainCamera(5);
		MusicBox().gameObject.AddComponent<SetVoice>();
		SaveData();
		Add<SetLanguage>("SetLanguage");
		// The Teach object carries the SkeletonAnimation, the TeachAnimation with six animation
		// names, and the TeachHandler that points at both.
		GameObject teach = Obj("Teach");
		teach.AddComponent<SkeletonAnimation>();
		TeachAnimation ta = teach.AddComponent<TeachAnimation>();
		ta.CN01_animation = "CN01";
		ta.CN02_animation = "CN02";
		ta.CN03_animation = "CN03";
		ta.EN01_animation = "EN01";
		ta.EN02_animation = "EN02";
		ta.EN03_animation = "EN03";
		TeachHandler th = teach.AddComponent<TeachHandler>();
		th.TA = ta;
		// th.Button keeps the order of this name list, ending with EnterStageButton.
		th.Button = new[] { "CN01Button", "CN02Button", "EN01Button", "EN02Button", "EnterStageButton" }
			.Select(name => Add<Button>(name).gameObject).ToArray();
		Add<ButtonController>("ButtonController").TeachH = th;
	}

	static void Loading()
	{
		Add<Loading>("Loading");
		GameObject anim = Obj("LoadingAnimation");
		anim.AddComponent<SkeletonAnimation>();
		// LoadingAnimation shares its object with the SkeletonAnimation and gets three animation
		// names.
		LoadingAnimation la = anim.AddComponent<LoadingAnimation>();
		la.FadeIn_animation = "FadeIn";
		la.Await_animation = "Await";
		la.FadeOut_animation = "FadeOut";
	}

	static void Stage()
	{
		MainCamera(8);
		Music();
		SaveData();
		SettingHandler sh = Add<SettingHandler>("Setting Handler");
		WantedPostersManager wpm = Add<WantedPostersManager>("Wanted Posters Handler");
		WantedPoster[] posters = new WantedPoster[3];
		for (int i = 0; i < 3; i++)
		{
			// The posters sit at x -3, 0 and 3 at y 1, and are numbered 1 to 3.
			posters[i] = Add<WantedPoster>("WantedPoster" + (i + 1), null, -3 + 3 * i, 1);
			posters[i].myWantedPosterOrdinal = i + 1;
			posters[i].gameObject.AddComponent<Animator>();
			Box(posters[i].gameObject, 2.4f, 3.2f);
			// The order of these four children matters: the LoadLevelData arrays below fetch them
			// by child index 0 to 3.
			Add<Text>("Name", posters[i].transform, 0, -1);
			Add<Text>("Reward", posters[i].transform, 0, -1.3f);
			Add<Text>("Level", posters[i].transform, 0, 1.3f);
			Add<SpriteRenderer>("Photo", posters[i].transform);
		}
		wpm.wp1 = posters[0];
		wpm.wp2 = posters[1];
		wpm.wp3 = posters[2];
		ButtonController bc = Add<ButtonController>("ButtonController");
		// Stage_Yes and Stage_No are children of this hidden object, so they stay hidden until
		// YesNoUI is shown.
		wpm.YesNoUI = Inactive(Obj("YesNoUI"));
		Wired(bc, "Stage_Yes", wpm.YesNoUI.transform);
		Wired(bc, "Stage_No", wpm.YesNoUI.transform);

		GameObject data = Obj("LevelData");
		// LoadLevelData, LoadMonsterData and LoadHeroData share the LevelData object.
		LoadLevelData lld = data.AddComponent<LoadLevelData>();
		lld.LMD = data.AddComponent<LoadMonsterData>();
		lld.LHD = data.AddComponent<LoadHeroData>();
		lld.SH = sh;
		// Each of these arrays has one slot per poster.
		lld.monsterNames = new string[3];
		lld.codeName = new string[3];
		lld.MonsterHPs = new int[3];
		lld.MonsterATKs = new int[3];
		lld.MonsterRewards = new int[3];
		lld.WantedPosters = posters;
		// Index 0 is the Name child, 1 Reward, 2 Level and 3 Photo, so each array lines up with
		// the posters.
		lld.monsterNamesText = posters.Select(p => p.transform.GetChild(0).GetComponent<Text>()).ToArray();
		lld.monsterRewardsNumberText = posters.Select(p => p.transform.GetChild(1).GetComponent<Text>()).ToArray();
		lld.monstersLVText = posters.Select(p => p.transform.GetChild(2).GetComponent<Text>()).ToArray();
		lld.monsterPhotos = posters.Select(p => p.transform.GetChild(3).GetComponent<SpriteRenderer>()).ToArray();

		ResetWantedHandler rwh = Add<Button>("ResetWanted_Button").gameObject.AddComponent<ResetWantedHandler>();
		rwh.LLD = lld;
		// The handler's ResetWanted_obj is the button object it sits on.
		rwh.ResetWanted_obj = rwh.gameObject;

		TreasureHandler treasure = Add<TreasureHandler>("TreasureHandler");
		// TestNetwork lives on the TreasureHandler's own object.
		treasure.TN = treasure.gameObject.AddComponent<TestNetwork>();
		treasure.LMD = lld.LMD;
		// The chest starts hidden at (2.5, -2), so "tap Treasure" finds nothing until it is shown;
		// its 1.5 by 1.5 box is what a tap then hits.
		treasure.Treasure = Inactive(Obj("Treasure", null, 2.5f, -2));
		treasure.Treasure.AddComponent<SkeletonAnimation>();
		TreasureAnimation chest = treasure.Treasure.AddComponent<TreasureAnimation>();
		chest.idle_animation = "idle";
		chest.open_animation = "open";
		chest.TH = treasure;
		Box(treasure.Treasure, 1.5f, 1.5f);
		// Neither treasure window is made inactive here.
		treasure.normalTreasureUI = Obj("NormalTreasureUI");
		treasure.normalTreasureReward_Text = Add<Text>("NormalReward_Text", treasure.normalTreasureUI.transform);
		Add<Button>("CloseNormalTreasureUI_Button", treasure.normalTreasureUI.transform);
		treasure.adTreasureUI = Obj("AdTreasureUI");
		treasure.adTreasureReward_Text = Add<Text>("AdReward_Text", treasure.adTreasureUI.transform);
		Add<Button>("CloseAdTreasureUI_Button", treasure.adTreasureUI.transform);
		Add<Button>("OpenAdTreasureUI_Button", treasure.adTreasureUI.transform);
		Add<adHandler>("adHandler");

		GirlHandler girl = Add<GirlHandler>("Girl", null, -2.2f, -1);
		// The girl's animation parts live on a child named graphics, not on the Girl object.
		girl.graphics = Obj("graphics", girl.transform).transform;
		girl.graphics.gameObject.AddComponent<SkeletonAnimation>();
		girl.GA = girl.graphics.gameObject.AddComponent<GirlAnimation>();
		girl.GA.Await_animation = "await";
		girl.GA.Walk_animation = "walk";

		StageUIHandler ui = Add<StageUIHandler>("StageUIHandler");
		// Four lit parts, each built by Lighting.
		ui.Window = Lighting("Window");
		ui.Pendant = Lighting("Pendant");
		ui.Sky = Lighting("Sky");
		ui.Candle = Lighting("Candle");

		// Each call to TouchTrail makes a new prefab; Game makes its own with a second call.
		Add<TouchParticle>("TouchParticle").touchParticlePrefab = TouchTrail();
		Buttons("Training_Btn", "Mall_Btn", "Setting_Btn");
		bc.TreasureH = treasure;
		bc.RWH = rwh;
	}

	static UIAnimation Lighting(string name)
	{
		// The SkeletonAnimation and the UIAnimation share one object, which gets four animation
		// names for the light and dark states.
		UIAnimation part = Add<SkeletonAnimation>(name).gameObject.AddComponent<UIAnimation>();
		part.light_Animation = "light";
		part.lightToDark_Animation = "lightToDark";
		part.dark_Animation = "dark";
		part.darkToLight_Animation = "darkToLight";
		return part;
	}

	/// <summary>
	/// The x position of each lane. Index i is used for hero i and line i, and the gaps are not all
	/// equal: 3.8, 3.8, 3.7, 3.8.
	/// </summary>
	public static readonly float[] Lanes = { -7.6f, -3.8f, 0, 3.7f, 7.5f };

	/// <summary>y of the heroes' touchdown boxes, which the rising bubbles meet.</summary>
	public const float HeroY = -8f;

	static void Game()
	{
		// In Unity an orthographic size of 15 is half the view height, so the view spans y -20 to
		// 10, the same span as the 30-high line boxes centred at y -5.
		MainCamera(15, -5);
		Music();
		SaveData();
		LevelHandler lh = Add<LevelHandler>("LevelHandler");

		GameObject bossObj = Obj("Boss", null, 0, 5);
		// The boss sits on layer 8, like the heroes and the mouse prefab.
		bossObj.layer = 8;
		bossObj.AddComponent<SkeletonAnimation>();
		BossAnimation ba = bossObj.AddComponent<BossAnimation>();
		ba.idleAnimation = "idle";
		ba.attackAnimation = "attack";
		ba.attack2Animation = "attack2";
		ba.hurtAnimation = "hurt";
		ba.arriveAnimation = "arrive";
		ba.deadAnimation = "dead";
		bossObj.AddComponent<Boss>().BA = ba;

		GameObject gco = Obj("GameController");
		gco.tag = "GameController";
		GameController gc = gco.AddComponent<GameController>();
		// Fading, BubbleMaker, ParticleMaker and CreateDamageText all share the GameController
		// object.
		Fading fading = gco.AddComponent<Fading>();
		fading.red = Add<SpriteRenderer>("Red", gco.transform);
		BubbleMaker bm = gco.AddComponent<BubbleMaker>();
		ParticleMaker pm = gco.AddComponent<ParticleMaker>();
		CreateDamageText cdt = gco.AddComponent<CreateDamageText>();
		cdt.DamagePrefab = Popup("DamagePopup");
		cdt.HealDamagePrefab = Popup("HealPopup");
		cdt.EnemyDamagePrefab = Popup("EnemyDamagePopup");
		gc.PM = pm;
		gc.CDT = cdt;
		gc.BM = bm;
		// BubbleMaker and GameController hold references to each other.
		bm.GC = gc;

		SkullSkillController ssc = Add<SkullSkillController>("SkullSkillController");
		// Its text child is built below, so it is hidden together with the skill.
		ssc.SkullSkill = Inactive(Obj("SkullSkill"));
		gc.SSC = ssc;
		gc.skullSkillText = Add<Text>("SkullSkill_Text", ssc.SkullSkill.transform);

		// the HUD
		GameObject hud = Obj("HUD");
		gc.teamHPText = Add<Text>("TeamHP_Text", hud.transform);
		gc.comboTextGameobject = Inactive(Obj("Combo", hud.transform));
		// The combo Text and Animator share one hidden object.
		gc.comboText = gc.comboTextGameobject.AddComponent<Text>();
		gc.comboTextAnimation = gc.comboTextGameobject.AddComponent<Animator>();
		gc.comboImageGameobject = Inactive(Obj("ComboImage", hud.transform));
		gc.comboImageGameobject.AddComponent<Image>();
		gc.teamHpScrollbar = Add<Scrollbar>("TeamHP_Bar", hud.transform);
		gc.bossHpScrollbar = Add<Scrollbar>("BossHP_Bar", hud.transform);
		gc.feverScrollbar = Add<Scrollbar>("Fever_Bar", hud.transform);
		gc.feverObj = Inactive(Obj("Fever", hud.transform));
		// The fever tap target sits at the root at z -1, not under the HUD, and starts hidden; its
		// 12 by 20 box is what a tap hits once it is shown.
		gc.feverTap = Inactive(Obj("FeverTap", null, 0, 0, -1));
		gc.feverTap.tag = "FeverCollider";
		gc.feverTap.AddComponent<SkeletonAnimation>();
		gc.FTA = gc.feverTap.AddComponent<FeverTapAnimation>();
		gc.FTA.idleAnimation = "idle";
		gc.FTA.tapAnimation = "tap";
		Box(gc.feverTap, 12, 20);
		gc.shields = new GameObject[3];
		gc.skulls = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gc.shields[i] = Obj("Shield" + (i + 1), hud.transform);
			SkeletonAnimation sa = Add<SkeletonAnimation>("Shield", gc.shields[i].transform);
			// Only the child's SkeletonAnimation is disabled; the Shield and Skull holders stay
			// active.
			sa.enabled = false;
			Shield shield = sa.gameObject.AddComponent<Shield>();
			shield.appearAnimation = "appear";
			shield.disappearAnimation = "disappear";
			gc.skulls[i] = Obj("Skull" + (i + 1), hud.transform);
			sa = Add<SkeletonAnimation>("Skull", gc.skulls[i].transform);
			sa.enabled = false;
			Skull skull = sa.gameObject.AddComponent<Skull>();
			skull.appearAnimation = "appear";
			skull.disappearAnimation = "disappear";
		}
		ButtonController bc = Add<ButtonController>("ButtonController");
		Add<Button>("Restart_Btn", hud.transform);

		// the end screens
		UIHandler uih = Add<UIHandler>("UIHandler");
		gc.UIH = uih;
		// Only the HUD is listed here.
		uih.OffUIForOver = new[] { hud };
		uih.WinUI = Inactive(Obj("WinUI"));
		PlayScoreAnimation psa = uih.WinUI.AddComponent<PlayScoreAnimation>();
		psa.rewardText = Add<Text>("Reward_Text", uih.WinUI.transform);
		psa.myMoneyText = Add<Text>("MyMoney_Text", uih.WinUI.transform);
		psa.bonusText = Add<Text>("Bonus_Text", uih.WinUI.transform);
		uih.WantedPosters_Image = Add<Image>("WantedPoster_Image", uih.WinUI.transform);
		// Both end screens have a button named BackToInn_Btn, and both start hidden, so a click on
		// that name fails until one of them is shown.
		uih.BackToInnUI = Inactive(Wired(bc, "BackToInn_Btn", uih.WinUI.transform).gameObject);
		uih.BackToInnTextUI = Inactive(Add<Text>("BackToInn_Text", uih.WinUI.transform).gameObject);
		uih.LoseUI = Inactive(Obj("LoseUI"));
		uih.OpenLoseUI = new[]
		{
			Inactive(Wired(bc, "TryAgain_Btn", uih.LoseUI.transform).gameObject),
			Inactive(Wired(bc, "BackToInn_Btn", uih.LoseUI.transform).gameObject)
		};

		// five heroes, one a lane, in save-data order; on layer 8 so the touch ray passes them
		int[] classes = { 4, 3, 0, 2, 1 };
		// Hero i gets class classes[i], so lane 0 gets class 4, lane 2 class 0 and lane 4 class 1.
		gc.Heroes = new GameObject[5];
		lh.Heroes = new Hero[5];
		for (int i = 0; i < 5; i++)
		{
			// Hero 2 stands at (0, -8). All five heroes share the name TouchdownPrefab, so a tap
			// by that name picks whichever one Frame.Objects lists first.
			GameObject heroObj = Obj("TouchdownPrefab", null, Lanes[i], HeroY);
			heroObj.layer = 8;
			// A 2 by 1 trigger box.
			Box(heroObj, 2, 1, true);
			heroObj.AddComponent<SkeletonAnimation>();
			HeroAnimation ha = heroObj.AddComponent<HeroAnimation>();
			ha.idleAnimation = "idle";
			ha.attackAnimation = "attack";
			ha.attack2Animation = "attack2";
			ha.CastAnimation = "cast";
			Hero hero = heroObj.AddComponent<Hero>();
			hero.ElementNum = i;
			hero.classesNumber = classes[i];
			hero.energyMax = 5;
			hero.energyText = Add<Text>("Energy", heroObj.transform);
			hero.HA = ha;
			hero.GC = gc;
			hero.PSA = psa;
			// Each hero has its own CreateDamageText that reuses the three popup prefabs of the
			// GameController.
			CreateDamageText popups = heroObj.AddComponent<CreateDamageText>();
			popups.DamagePrefab = cdt.DamagePrefab;
			popups.HealDamagePrefab = cdt.HealDamagePrefab;
			popups.EnemyDamagePrefab = cdt.EnemyDamagePrefab;
			gc.Heroes[i] = heroObj;
			lh.Heroes[i] = hero;
		}

		// five lines along the lanes, behind the bubbles
		Color[] colors = { new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 0, 0), new Color(0.5f, 0, 0.5f), new Color(1, 1, 0) };
		for (int i = 0; i < 5; i++)
		{
			// Lines sit at z 1, one lane each at y -5.
			Line line = Add<SpriteRenderer>("Line" + i, null, Lanes[i], -5, 1).gameObject.AddComponent<Line>();
			line.tag = "Line";
			// Every line gets the whole colour array; LineIndex is its lane.
			line.colors = colors;
			line.LineIndex = i;
			Box(line.gameObject, 0.4f, 30, true);
		}

		OnTouchDown touch = Add<OnTouchDown>("OnTouchDown");
		touch.GC = gc;
		// The touch handler starts with bossState 1.
		touch.bossState = 1;
		touch.touchParticlePrefab = TouchTrail();
		touch.mousePrefab = Prefab(() =>
		{
			GameObject mouse = Obj("Mouse");
			mouse.tag = "Mouse";
			mouse.layer = 8;
			mouse.AddComponent<Mouse>();
			// The mouse prefab is tagged Mouse, sits on layer 8 and has a small 0.5 trigger box
			// with a Sprite child.
			Box(mouse, 0.5f, 0.5f, true);
			Add<SpriteRenderer>("Sprite", mouse.transform);
			return mouse;
		});

		// Both sound prefabs are made once here and captured by the bubble factory, so every
		// bubble it builds refers to the same two.
		GameObject bubbleSound = SoundPrefab("Bubble_Sound", 0.3f), noBubbleSound = SoundPrefab("NoBubble_Sound", 0.3f);
		bm.BubblePrefab = Prefab(() =>
		{
			Bubble bubble = Add<SpriteRenderer>("Bubble").gameObject.AddComponent<Bubble>();
			// Each bubble gets five element sprites in this order.
			bubble.ElementSprite = new[] { "Wood", "Water", "Fire", "Electric", "Dark" }.Select(e => new Sprite(e + "_Bubble")).ToArray();
			bubble.bubbleSoundEffect = bubbleSound;
			bubble.noBubbleSoundEffect = noBubbleSound;
			Box(bubble.gameObject, 2, 2, true);
			Add<SpriteRenderer>("Arrow", bubble.transform);
			return bubble.gameObject;
		});
		bm.endLinePrefab = Prefab(() => Add<EndLine>("EndLine").gameObject);
		bm.cuePercentPrefab = Prefab(() =>
		{
			GameObject cue = Add<CuePercent>("CuePercent").gameObject;
			Add<Text>("Text", cue.transform);
			return cue;
		});
		// The first four particles use CFX_AutoDestructShuriken; the next three use
		// DestroyParitcle.
		pm.YesBubble = Particle("YesBubble", true);
		pm.NoBubble = Particle("NoBubble", true);
		pm.Nowbubble = Particle("NowBubble", true);
		pm.elementBubble = Particle("ElementBubble", true);
		pm.Critical = Particle("Critical", false);
		pm.Weak = Particle("Weak", false);
		pm.shieldBreak = Particle("ShieldBreak", false);
		pm.hit = HitPrefab("Hit");
		pm.hitHeal = HitPrefab("HitHeal");
	}

	static GameObject Popup(string name)
	{
		return Prefab(() =>
		{
			SetLifeSpawn life = Add<SetLifeSpawn>(name);
			// SetLifeSpawn is given its own object as the thing it controls.
			life.myGameObjectOrComponent = life.gameObject;
			Add<Text>("Text", life.transform);
			return life.gameObject;
		});
	}

	static GameObject HitPrefab(string name)
	{
		return Prefab(() => Add<SkeletonAnimation>(name).gameObject.AddComponent<HitAnimation>().gameObject);
	}

	static void Training()
	{
		MainCamera(5);
		SaveData();
		TrainingHandler th = Add<TrainingHandler>("TrainingHandler");
		// Every per-hero stat array starts at five zeros.
		th.HeroHP = Five(0);
		th.HeroUpHpLV = Five(0);
		th.HeroUpHp = Five(0);
		th.HeroUpHpReward = Five(0);
		th.HeroATK = Five(0);
		th.HeroUpATKLV = Five(0);
		th.HeroUpATK = Five(0);
		th.HeroUpATKReward = Five(0);
		th.HeroClass = new[] { 11, 12, 13, 14, 15 };
		th.HeroName = new[] { 21, 22, 23, 24, 25 };
		th.HeroSkillName = new[] { 31, 32, 33, 34, 35 };
		th.HeroSkillDes = new[] { 41, 42, 43, 44, 45 };
		th.playerMoney = Add<Text>("PlayerMoney_Text");
		th.NowHP = Add<Text>("NowHP_Text");
		th.NowATK = Add<Text>("NowATK_Text");
		th.AddHP = Add<Text>("AddHP_Text");
		th.AddATK = Add<Text>("AddATK_Text");
		th.CostHPMoney = Add<Text>("CostHPMoney_Text");
		th.CostATKMoney = Add<Text>("CostATKMoney_Text");
		th.NowHeroLV = Add<Text>("NowHeroLV_Text");
		th.NowHeroClass = Add<Text>("NowHeroClass_Text");
		th.NowHeroName = Add<Text>("NowHeroName_Text");
		// These two ChangeLanguage components sit on existing texts, so unlike Translated they get
		// no code here.
		th.heroClass_Language = th.NowHeroClass.gameObject.AddComponent<ChangeLanguage>();
		th.heroClass_Language.fontSize = new[] { 30, 32 };
		th.heroName_Language = th.NowHeroName.gameObject.AddComponent<ChangeLanguage>();
		th.heroName_Language.fontSize = new[] { 30, 32 };
		th.heroSkill_Languague = Translated("HeroSkill_Text", null, 31);
		th.heroSkillDes_Languague = Translated("HeroSkillDes_Text", null, 41);
		string[] heroes = { "Priest", "Soldier", "Warrior", "Wizard", "Archer" };
		// The level texts, head shots, element objects, show animations and buttons all follow
		// this hero order.
		th.AllHeroLV = heroes.Select(h => Add<Text>(h + "LV_Text")).ToArray();
		th.HeroHeadShot = heroes.Select(h => Add<Image>(h + "_HeadShot")).ToArray();
		th.HeroesElement = heroes.Select(h => Obj(h + "_Element")).ToArray();
		th.LHD = Add<LoadHeroData>("LoadHeroData");
		th.LHD.TH = th;
		th.BHA = Add<SkeletonAnimation>("BigHero").gameObject.AddComponent<BigHeroAnimation>();
		th.BHA.HeroAnimation = heroes.Select(h => h + "_show").ToArray();
		// One button per hero, such as Priest_Btn, then the three shared ones.
		Buttons(heroes.Select(h => h + "_Btn").Concat(new[] { "HP+_Btn", "ATK+_Btn", "Bar_Btn" }).ToArray());
		Add<ButtonController>("ButtonController").TH = th;
	}

	static void Setting()
	{
		MainCamera(5);
		// The Bar_BGM clip makes this music box play on awake.
		MusicBox("Bar_BGM");
		SettingHandler sh = Add<SettingHandler>("Setting Handler");
		sh.music_img = Add<Image>("Music_Image");
		sh.sound_img = Add<Image>("Sound_Image");
		// Index 0 is the On sprite and index 1 the Off sprite.
		sh.music = new[] { new Sprite("Music_On"), new Sprite("Music_Off") };
		sh.sound = new[] { new Sprite("Sound_On"), new Sprite("Sound_Off") };
		sh.setting_Text = new[]
		{
			Translated("Music_Text", null, 1), Translated("Sound_Text", null, 2), Translated("Language_Text", null, 3),
			Translated("Reset_Text", null, 4), Translated("Credit_Text", null, 5)
		};
		// The reset board is not made inactive, so its buttons can be clicked straight away.
		sh.resetCheck_board = Obj("ResetCheck_Board");
		sh.ResetAll_Text = new[]
		{
			Translated("ResetAsk_Text", sh.resetCheck_board.transform, 6), Translated("ResetYes_Text", sh.resetCheck_board.transform, 7),
			Translated("ResetNo_Text", sh.resetCheck_board.transform, 8)
		};
		Add<Button>("ResetYes_Button", sh.resetCheck_board.transform);
		Add<Button>("ResetNo_Button", sh.resetCheck_board.transform);
		// The credit board is likewise not made inactive.
		sh.credit_board = Obj("Credit_Board");
		sh.CreditAll_Text = new[] { Translated("CreditTitle_Text", sh.credit_board.transform, 9), Translated("CreditBody_Text", sh.credit_board.transform, 10) };
		Add<Button>("CreditClose_Button", sh.credit_board.transform);
		Buttons("Music_Button", "Sound_Button", "Language_Button", "Reset_Button", "Credit_Button", "Bar_Btn");
		Add<ButtonController>("ButtonController");
	}

	static void Mall()
	{
		MainCamera(5);
		Prime31IABHandler p31 = Add<Prime31IABHandler>("Prime31IABHandler");
		Buttons("0.99USD_Text", "1.99USD_Text", "3.99USD_Text", "7.99USD_Text", "19.99USD_Text", "Bar_Btn");
		// The controller gets the store handler through P31.
		Add<ButtonController>("ButtonController").P31 = p31;
	}

	/// <summary>The Start scene (level select), or with story the Story scene; buttons wired as the inspector would.</summary>
	static void LevelSelect(bool story)
	{
		MainCamera(5);
		MusicBox("Menu_BGM");
		Add<AudioSource>("soundVD").playOnAwake = false;
		LevelSelcet ls = Add<LevelSelcet>("EventControoler");
		// Both s and l start as "1".
		ls.s = "1";
		ls.l = "1";
		ls.bgmSource = new AudioClip("Bar_BGM", 120f);
		if (story)
		{
			Add<Button>("Game_Btn").onClick.AddListener(ls.GotoScene_Game);
			Add<Button>("Inn_Btn").onClick.AddListener(ls.GotoScene_Satge);
			// Story returns here with only the Game and Inn buttons.
			return;
		}
		foreach (string level in new[] { "1-1", "2-5" })
		{
			Button button = Add<Button>(level);
			// Each level button passes its own object to setLevel.
			button.onClick.AddListener(() => ls.setLevel(button.gameObject));
		}
		Add<Button>("Play_Btn").onClick.AddListener(ls.LoadingGame);
		Add<Button>("Replay_Btn").onClick.AddListener(ls.RePlayGame);
		Add<Button>("Inn_Btn").onClick.AddListener(ls.GotoScene_Satge);
		GameObject panel = Inactive(Obj("Panel"));
		Add<Button>("Open_Btn").onClick.AddListener(() => ls.OpenGUI(panel));
		// Close_Btn is inside the hidden panel, so a click on it finds no active button until the
		// panel becomes active.
		Add<Button>("Close_Btn", panel.transform).onClick.AddListener(() => ls.CloseGUI(panel));
	}

	static void Examples()
	{
		Camera camera = MainCamera(5);
		// The camera follows spineboy with a 2-unit upward offset and keeps its z at -10 within
		// the min and max bounds.
		ConstrainedCamera follow = camera.gameObject.AddComponent<ConstrainedCamera>();
		GameObject spineboy = Obj("spineboy");
		spineboy.AddComponent<SkeletonAnimation>();
		spineboy.AddComponent<Spineboy>();
		Box(spineboy, 2, 4);
		follow.target = spineboy.transform;
		follow.offset = new Vector3(0, 2, -10);
		follow.min = new Vector3(-5, 0, -10);
		follow.max = new Vector3(5, 4, -10);
		// The raptor stands 4 units to the right of spineboy.
		Add<SkeletonAnimation>("raptor", null, 4, 0).gameObject.AddComponent<Raptor>();
		Add<test>("test", null, 0, 0.5f);
		TouchareaAnimation area = Add<SkeletonAnimation>("Toucharea").gameObject.AddComponent<TouchareaAnimation>();
		// Five size animations, index 0 to 4.
		area.largeAnimation = new[] { "size0", "size1", "size2", "size3", "size4" };
	}
}
