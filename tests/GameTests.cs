/*
 * Plays the battle scene through its rules. EnterBattle goes from the inn through the first wanted
 * poster into Game, stores the GameController in gc, sets gc.BM.enabled from its flag and runs 0.1
 * s so play has begun. Helpers find heroes by class, list live bubbles, count objects by name and
 * wait for a newly risen bubble that passes a test. The tests then check beats and end lines,
 * swipes, matches, hero skills, boss attacks, HP cues, combo and fever, the skull skill, the win
 * and loss screens and effect lifetimes, mostly by stepping frames and reading gc's fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>
	/// Set by EnterBattle, which every test calls first. HeroOf relies on it.
	/// </summary>
	GameController gc;

	static readonly string[] Elements = { "Wood", "Water", "Fire", "Electric", "Dark" };

	/// <summary>From the inn through the first poster into the battle, started and Gameing.</summary>
	void EnterBattle(bool bubbles = true)
	{
		Returning();
		// A known starting purse lets the win test expect 500 plus the reward and bonus.
		PlayerPrefs.SetInt("PlayerMoney", 500);
		Frame.Load("Stage");
		Frame.Step();
		Tap("WantedPoster1");
		Click("Stage_Yes");
		Frame.Step();
		Assert.Equal("Game", Loaded.Last());
		gc = Find<GameController>("GameController");
		// Tests that set energy or HP by hand pass false.
		gc.BM.enabled = bubbles;
		Frame.Run(0.1f);
	}

	/// <summary>
	/// Single throws unless exactly one hero has the class, so every class asked for here must
	/// appear once in gc.Heroes.
	/// </summary>
	Hero HeroOf(string classes) { return gc.Heroes.Select(h => h.GetComponent<Hero>()).Single(h => h.classes == classes); }

	List<Bubble> Bubbles() { return Frame.Objects.Select(go => go.GetComponent<Bubble>()).Where(b => b != null).ToList(); }

	int Count(string name) { return Frame.Objects.Count(go => go.name == name); }

	/// <summary>Runs until a bubble that passes the test is on its way up, well below the heroes.</summary>
	Bubble WaitForBubble(System.Func<Bubble, bool> wanted)
	{
		// Gives up after 3000 frames by throwing, so a test cannot hang.
		for (int i = 0; i < 3000; i++)
		{
			Frame.Step();
			// Objects named "Bubble(Clone)" are skipped. A y below -18 picks a bubble that has
			// only just appeared, since new ones start between -20 and -19.5.
			Bubble b = Bubbles().FirstOrDefault(x => x.name != "Bubble(Clone)" && x.transform.position.y < -18 && wanted(x));
			if (b != null) return b;
		}
		throw new Xunit.Sdk.XunitException("no such bubble came");
	}

	[Fact]
	public void StartLoadsTheBossGivesTheHeroesTheirSavedFiguresAndFillsTheBars()
	{
		EnterBattle();
		string code = PlayerAndLevelSaveData.gm.SelectedLevelName;
		// The boss prefab for the saved level code is cloned into the scene.
		Assert.True(Shown(code + "(Clone)"));
		Assert.Equal(PlayerAndLevelSaveData.gm.HeroHP, gc.Heroes.Select(h => h.GetComponent<Hero>().Hero_HP));
		Assert.Equal(PlayerAndLevelSaveData.gm.HeroATK, gc.Heroes.Select(h => h.GetComponent<Hero>().Hero_ATK));
		// The heroes' HP sums to 1750. Both HP bars start full at 1 and the fever bar empty at 0.
		Assert.Equal(1750, gc.teamHpMax);
		Assert.Equal("1750", gc.teamHPText.text);
		Assert.Equal(PlayerAndLevelSaveData.gm.MonsterHP, gc.bossHpMax);
		Assert.Equal(1f, gc.teamHpScrollbar.size);
		Assert.Equal(1f, gc.bossHpScrollbar.size);
		Assert.Equal(0f, gc.feverScrollbar.size);
		AudioSource music = Find<AudioSource>("MusicBox");
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip.name, new[] { "Battle_BGM", "Battle2_BGM" });
		Assert.Equal(GameController.TurnState.Gameing, gc._turnstate);
		Assert.Equal("idle", Find<SkeletonAnimation>("Boss").AnimationName);
	}

	/// <summary>A note is two beats of 0.597 s, plus at most a frame at each wait's end.</summary>
	static void AssertWholeNotes(float gap, int atLeast)
	{
		// Rounds the gap to a whole count of 1.2 s notes, then checks the average per note. A gap
		// of 2.41 s gives (int)(2.008+0.5)=2 notes at 1.205 s each, which lies within 1.194 and
		// 1.194 plus three frames.
		int notes = (int)(gap / 1.2f + 0.5f);
		Assert.True(notes >= atLeast && gap / notes >= 1.194f && gap / notes <= 1.194f + 3 * Frame.Length, "a gap of " + gap + " s");
	}

	[Fact]
	public void BeatsBringBubblesGapsAndEndLinesThatRiseAndGoWhenPlayStops()
	{
		EnterBattle();
		var seen = new Dictionary<Bubble, float>();
		var lines = new Dictionary<GameObject, float>();
		var elements = new List<int>();
		float start = Time.time;
		// 24 s of play is watched, about 20 notes.
		while (Time.time < start + 24)
		{
			Frame.Step();
			foreach (Bubble b in Bubbles().Where(b => !seen.ContainsKey(b) && b.name != "Bubble(Clone)"))
			{
				seen[b] = Time.time;
				elements.Add(b.ElementNum);
				Assert.InRange(b.transform.position.y, -20f, -19.5f);
			}
			foreach (GameObject line in Frame.Objects.Where(go => go.name == "EndLine(Clone)" && !lines.ContainsKey(go))) lines[line] = Time.time;
		}
		List<float> times = seen.Values.OrderBy(t => t).ToList();
		Assert.InRange(times.Count, 10, 20);
		for (int i = 1; i < times.Count; i++) AssertWholeNotes(times[i] - times[i - 1], 1);
		// No two bubbles in a row share an element.
		for (int i = 1; i < elements.Count; i++) Assert.NotEqual(elements[i - 1], elements[i]);
		List<float> lineTimes = lines.Values.ToList();
		Assert.InRange(lineTimes.Count, 4, 6);
		// End lines are at least four notes apart.
		for (int i = 1; i < lineTimes.Count; i++) AssertWholeNotes(lineTimes[i] - lineTimes[i - 1], 4);

		GameObject last = lines.Keys.Last();
		float y = last.transform.position.y;
		Frame.Run(0.5f);
		// A line rises about 3 units in 0.5 s and is destroyed within the next 3.7 s.
		Assert.Equal(y + 3f, last.transform.position.y, 1);
		Frame.Run(3.7f);
		Assert.False(last);

		// Leaving the Gameing state clears every bubble within two frames.
		gc._turnstate = GameController.TurnState.Setting;
		Frame.Step();
		Frame.Step();
		Assert.Empty(Bubbles());
	}

	[Fact]
	public void ASwipeSlidesTheTouchedBubbleWholeLanes()
	{
		EnterBattle();
		Camera camera = Camera.main;
		Mouse follower = Find<Mouse>("Mouse(Clone)");
		Bubble bubble = WaitForBubble(b => b.PosIndex == 1);
		Vector3 from = camera.WorldToScreenPoint(bubble.transform.position);
		// Touching a bubble dims it to alpha 0.5, adds the NowBubble marker as its second child
		// and gives the follower the bubble's sprite.
		Frame.Step(false, new Touch { position = from, phase = TouchPhase.Began });
		Assert.Equal(0.5f, bubble.GetComponent<SpriteRenderer>().color.a);
		Assert.True(bubble.transform.GetChild(1).name == "NowBubble(Clone)");
		Assert.Same(bubble.GetComponent<SpriteRenderer>().sprite, follower.GetComponentInChildren<SpriteRenderer>().sprite);
		Vector3 to = camera.WorldToScreenPoint(new Vector3(Scenes.Lanes[3], bubble.transform.position.y, 0));
		var crossed = new List<Color>();
		// The drag runs in six equal moves, recording Line2's colour at each step so the lane
		// crossing can be caught.
		for (int i = 1; i <= 6; i++)
		{
			Frame.Step(false, new Touch { position = new Vector2(from.x + (to.x - from.x) * i / 6, from.y), phase = TouchPhase.Moved });
			crossed.Add(Find<SpriteRenderer>("Line2").color);
		}
		// Elements 3 and 4 swap colour slots. Element 3 expects colors[4], element 4 expects
		// colors[3], and the others use their own index.
		Assert.Contains(Find<Line>("Line2").colors[bubble.ElementNum == 3 ? 4 : bubble.ElementNum == 4 ? 3 : bubble.ElementNum], crossed);
		Assert.NotEqual(Color.white, Find<SpriteRenderer>("Line3").color);
		Frame.Step(false, new Touch { position = to, phase = TouchPhase.Ended });
		Assert.Equal(1f, bubble.GetComponent<SpriteRenderer>().color.a);
		Frame.Run(0.3f);
		Assert.Equal(3, bubble.PosIndex);
		// A swipe from lane 1 to lane 3 moves two lanes of 3.8, to Lanes[1] + 7.6.
		Assert.Equal(Scenes.Lanes[1] + 2 * 3.8f, bubble.transform.position.x, 3);
		Assert.Equal("Arrow", bubble.transform.GetChild(0).name);
		Frame.Run(0.5f);
		Assert.Equal(Color.white, Find<SpriteRenderer>("Line3").color);
		Assert.True(bubble.transform.childCount == 0 || bubble.transform.GetChild(0).name != "Arrow");

		Bubble next = WaitForBubble(b => b.PosIndex == 4);
		from = camera.WorldToScreenPoint(next.transform.position);
		// A 200-pixel swipe right from lane 4 leaves the bubble in lane 4.
		Program.Swipe(from.x, from.y, from.x + 200, from.y);
		Frame.Run(0.3f);
		Assert.Equal(4, next.PosIndex);
		Assert.Equal(Scenes.Lanes[4], next.transform.position.x, 3);

		// With bossState at 2, a swipe toward lane 0 leaves the bubble in lane 1.
		Find<OnTouchDown>("OnTouchDown").bossState = 2;
		next = WaitForBubble(b => b.PosIndex == 1);
		from = camera.WorldToScreenPoint(next.transform.position);
		to = camera.WorldToScreenPoint(new Vector3(Scenes.Lanes[0], next.transform.position.y, 0));
		Program.Swipe(from.x, from.y, to.x, from.y);
		Frame.Run(0.3f);
		Assert.Equal(1, next.PosIndex);
		Assert.Equal(Scenes.Lanes[1], next.transform.position.x, 3);
	}

	[Fact]
	public void AMatchingBubbleAddsEnergyComboAndAnAttackAndAMismatchFeedsTheEnemy()
	{
		EnterBattle();
		// A bubble counts as a match when its element equals its lane index. The hero in that lane
		// is the one checked.
		Bubble match = WaitForBubble(b => b.ElementNum == b.PosIndex);
		Hero hero = gc.Heroes[match.PosIndex].GetComponent<Hero>();
		// Raising the cap keeps one match from filling the bar and firing the skill.
		hero.energyMax = 100;
		int bossHp = 0, energy = 0, combo = 0, sounds = 0;
		// Values are read before each step, so once the bubble is gone they hold the figures from
		// just before it was consumed.
		while (match)
		{
			bossHp = gc.bossHp;
			energy = hero.energy;
			combo = gc.combo;
			sounds = Count("Bubble_Sound(Clone)");
			Frame.Step();
		}
		Assert.Equal(energy + 1, hero.energy);
		Assert.Equal(hero.energy.ToString(), hero.energyText.text);
		Assert.Equal(combo + 1, gc.combo);
		// One match gives +1 energy, +1 combo, the hero's basic damage to the boss, an attack
		// animation and one sound.
		Assert.Equal(bossHp - gc.CountBasicDamage(hero.classes, hero.Hero_ATK), gc.bossHp);
		Assert.Equal("attack", hero.GetComponent<SkeletonAnimation>().AnimationName.Substring(0, 6));
		Assert.Equal(sounds + 1, Count("Bubble_Sound(Clone)"));
		Assert.True(Count("YesBubble(Clone)") >= 1 && Count("DamagePopup(Clone)") >= 1);

		Bubble miss = WaitForBubble(b => b.ElementNum != b.PosIndex);
		int enemy = 0;
		while (miss)
		{
			enemy = gc.enemyEnergy;
			Frame.Step();
		}
		Assert.Equal(0, gc.combo);
		// Enemy energy wraps at 3, so a miss at 2 gives 0.
		Assert.Equal((enemy + 1) % 3, gc.enemyEnergy);
		Assert.True(Count("NoBubble(Clone)") >= 1 && Count("NoBubble_Sound(Clone)") >= 1);
	}

	[Fact]
	public void AtFullEnergyEachClassUsesItsSkill()
	{
		EnterBattle(false);
		// One below the cap, so the next gain fills the bar.
		foreach (Hero h in gc.Heroes.Select(o => o.GetComponent<Hero>())) h.energy = h.energyMax - 1;
		PlayScoreAnimation psa = HeroOf("Wizard").PSA;

		int boss = gc.bossHp;
		Hero warrior = HeroOf("Warrior");
		warrior.AddHeroEnergy(2, "Fire", 2);
		// Skill damage is truncated once from the sum. With ATK 100 the warrior deals 5+120=125.
		Assert.Equal(boss - (int)(warrior.Hero_ATK * 0.05f + warrior.Hero_ATK * 1.2f), gc.bossHp);
		Assert.Equal(0, warrior.energy);
		Assert.Equal("cast", warrior.GetComponent<SkeletonAnimation>().AnimationName);

		boss = gc.bossHp;
		Hero archer = HeroOf("Archer");
		archer.AddHeroEnergy(1, "Dark", 4);
		// The archer deals 0.035 plus 1.5 times ATK. With ATK 100 that is 3.5+150, truncated to
		// 153.
		Assert.Equal(boss - (int)(archer.Hero_ATK * 0.035f + archer.Hero_ATK * 1.5f), gc.bossHp);

		boss = gc.bossHp;
		Hero wizard = HeroOf("Wizard");
		wizard.AddHeroEnergy(1, "Electric", 3);
		Assert.Equal(boss - (int)(wizard.Hero_ATK * 0.06f), gc.bossHp);
		// The wizard deals 0.06 times ATK and sets bonus gold to 0.1 times ATK.
		Assert.Equal((int)(wizard.Hero_ATK * 0.1f), psa.bonusGold);

		gc.UpdateTeamHP(-500);
		Hero priest = HeroOf("Priest");
		priest.AddHeroEnergy(1, "Wood", 0);
		// Team HP drops from 1750 to 1250 before the priest heals 0.8 times ATK, and five heal
		// hits appear.
		Assert.Equal(1250 + (int)(priest.Hero_ATK * 0.8f), gc.teamHp);
		Assert.Equal(5, Count("HitHeal(Clone)"));
		Assert.True(Count("HealPopup(Clone)") >= 1);

		HeroOf("Lancer").AddHeroEnergy(1, "Water", 1);
		Assert.Equal(1, gc.shield);
		Assert.Equal("appear", gc.shields[0].GetComponentInChildren<SkeletonAnimation>().AnimationName);
	}

	[Fact]
	public void TheBossAttacksEveryTenSecondsHalvedByAShieldAndDoubledAfterTheSword()
	{
		EnterBattle(false);
		SpriteRenderer red = Find<SpriteRenderer>("Red");
		int atk = PlayerAndLevelSaveData.gm.MonsterATK;
		Frame.Run(9.8f);
		// No attack lands in the first 9.8 s, and one follows by 10.1 s.
		Assert.Equal(1750, gc.teamHp);
		Frame.Run(0.3f);
		Assert.Equal("attack", Find<BossAnimation>("Boss").attackAnimation);
		float last = 0;
		int pulses = 0;
		for (int i = 0; i < 60; i++)
		{
			Frame.Step();
			// Counts rising crossings of alpha 0.5 on the red overlay over 60 frames: two flashes,
			// ending at 0.
			if (red.color.a >= 0.5f && last < 0.5f) pulses++;
			last = red.color.a;
		}
		Assert.Equal(2, pulses);
		Assert.Equal(0f, red.color.a);
		Assert.Equal(1750 - atk, gc.teamHp);

		gc.AddAndCheckShield(1);
		Frame.Run(10f);
		// A shield halves the next attack with integer division and is used up.
		Assert.Equal(1750 - atk - atk / 2, gc.teamHp);
		Assert.Equal(0, gc.shield);

		gc.BS.isSkullSkill = true;
		Frame.Run(10f);
		// The sword doubles the next attack, and the one after is normal. With atk 100:
		// 1750-100-50-200=1400, then 1300.
		Assert.Equal(1750 - 3 * atk - atk / 2, gc.teamHp);
		Frame.Run(10f);
		Assert.Equal(1750 - 4 * atk - atk / 2, gc.teamHp);

		SkeletonAnimation boss = Find<SkeletonAnimation>("Boss");
		gc.BossHurtAnimation();
		Assert.Equal("hurt", boss.AnimationName);
		boss.state.SetAnimation(0, "attack", false);
		// During the attack animation, BossHurtAnimation does not replace it.
		gc.BossHurtAnimation();
		Assert.Equal("attack", boss.AnimationName);
		BossAnimation ba = Find<BossAnimation>("Boss");
		ba.attackAnimation = string.Empty;
		// With attackAnimation emptied, DoAttack plays attack2.
		ba.DoAttack();
		Assert.Equal("attack2", boss.AnimationName);
	}

	[Fact]
	public void TeamHpWarningsShowAsCues()
	{
		EnterBattle();
		var cues = new List<string>();
		// HP goes 1300, 850, 400, 50 out of 1750, about 74%, 49%, 23% and 3%, crossing 75, 50, 25
		// and 5 percent.
		foreach (int hp in new[] { -450, -450, -450, -350 })
		{
			gc.UpdateTeamHP(hp);
			for (int i = 0; i < 80; i++)
			{
				Frame.Step();
				foreach (GameObject cue in Frame.Objects.Where(go => go.name == "CuePercent(Clone)"))
					if (cues.Count == 0 || cues.Last() != cue.GetComponentInChildren<Text>().text) cues.Add(cue.GetComponentInChildren<Text>().text);
			}
		}
		Assert.Equal(new[] { "Your HP < 75%", "Your HP < 50%", "Your HP < 25%", "Your HP < 5%" }, cues.Distinct());
	}

	[Fact]
	public void ComboBringsFeverAndFeverTapsHitTheBossUntilItEnds()
	{
		EnterBattle();
		for (int i = 0; i < 4; i++) gc.AddCombo(1);
		Assert.False(gc.comboTextGameobject.activeSelf);
		gc.AddCombo(1);
		// The fifth combo shows the combo text and image and sets fever to 1. Nineteen more enter
		// FeverTime.
		Assert.True(gc.comboTextGameobject.activeSelf && gc.comboImageGameobject.activeSelf);
		Assert.Equal("ComboText_Animation", gc.comboTextAnimation.state);
		Assert.Equal(1, gc.fever);
		for (int i = 0; i < 19; i++) gc.AddCombo(1);
		Assert.Equal(GameController.TurnState.FeverTime, gc._turnstate);
		Frame.Step();
		Frame.Step();
		Assert.True(gc.feverObj.activeSelf && gc.feverTap.activeSelf);
		Assert.Empty(Bubbles());
		int boss = gc.bossHp;
		Vector3 tap = Camera.main.WorldToScreenPoint(gc.feverTap.transform.position);
		// Tapping the fever target hits the boss for feverDMG, up to 10 more, and plays one hit
		// sound.
		Assert.Null(Program.Command("touch " + tap.x + " " + tap.y));
		Assert.InRange(boss - gc.bossHp, gc.feverDMG, gc.feverDMG + 10);
		Assert.Equal(1, Count("FeverHIT_Sound(Clone)"));
		Frame.Run(6.7f);
		Assert.Equal(GameController.TurnState.FeverTime, gc._turnstate);
		Frame.Run(0.2f);
		// Fever lasts between 6.7 and 6.9 s, then returns to Gameing with fever cleared and the
		// tap hidden.
		Assert.Equal(GameController.TurnState.Gameing, gc._turnstate);
		Assert.Equal(0, gc.fever);
		Assert.False(gc.feverTap.activeSelf);

		for (int i = 0; i < 20; i++) gc.AddCombo(1);
		Frame.Step();
		// Killing the boss during fever ends in Win and hides the tap.
		gc.UpdateBossHP(-gc.bossHp);
		Frame.Run(7f);
		Assert.Equal(GameController.TurnState.Win, gc._turnstate);
		Assert.False(gc.feverTap.activeSelf);
	}

	[Fact]
	public void ThreeEnemyEnergyFireTheSkullSkill()
	{
		EnterBattle(false);
		gc.AddEnemyEnergy(1);
		gc.AddEnemyEnergy(1);
		Assert.Equal("appear", gc.skulls[1].GetComponentInChildren<SkeletonAnimation>().AnimationName);
		gc.AddEnemyEnergy(1);
		// The third point fires the skull skill and resets enemy energy to 0.
		Assert.Equal(0, gc.enemyEnergy);
		Assert.True(Shown("SkullSkill"));
		Assert.Equal("閃耀劍", gc.skullSkillText.text);
		Frame.Step();
		Assert.True(gc.BS.isSkullSkillAttacked);
		var gone = new List<string>();
		// The handler records which animation ends on the track, expected to be disappear within
		// 0.6 s.
		gc.skulls[2].GetComponentInChildren<SkeletonAnimation>().state.End += (state, track) => gone.Add(state.GetCurrent(track).ToString());
		Frame.Run(0.6f);
		Assert.Equal(new[] { "disappear" }, gone);

		gc.UpdateBossHP(-gc.bossHpMax / 2);
		int boss = gc.bossHp;
		for (int i = 0; i < 3; i++) gc.AddEnemyEnergy(1);
		Assert.Equal("背水一戰", gc.skullSkillText.text);
		// At half HP the skill changes and heals the boss by 10% of its max, truncated.
		Assert.Equal(boss + (int)(gc.bossHpMax * 0.1f), gc.bossHp);
	}

	[Fact]
	public void AWinPaysTheRewardAndLeadsBackToTheInn()
	{
		EnterBattle(false);
		var ended = new List<string>();
		SkeletonAnimation boss = Find<SkeletonAnimation>("Boss");
		boss.state.End += (state, track) => ended.Add(state.GetCurrent(track).ToString());
		HeroOf("Wizard").PSA.bonusGold = 30;
		int reward = PlayerAndLevelSaveData.gm.MonsterReward;
		gc.UpdateBossHP(-gc.bossHp);
		Frame.Step();
		Frame.Step();
		Assert.Contains("dead", ended);
		Assert.Equal(0, PlayerPrefs.GetInt("isRandomBoss"));
		Frame.Run(2f);
		Assert.True(Shown("WinUI"));
		Assert.False(Shown("HUD"));
		// The reward and the wizard's 30 bonus gold are added to the 500 set on entry.
		Assert.Equal(500 + reward + 30, PlayerPrefs.GetInt("PlayerMoney"));
		Frame.Run(3.9f);
		Assert.False(Shown("BackToInn_Btn"));
		Frame.Run(1.5f);
		// "#,0" adds thousands separators, so 1530 shows as "1,530".
		Assert.Equal((500 + reward + 30).ToString("#,0"), Find<Text>("MyMoney_Text").text);
		Click("BackToInn_Btn");
		Frame.Step();
		// The list should end with Game, Loading, Stage, after only two earlier entries.
		Assert.Equal(new[] { "Game", "Loading", "Stage" }, Loaded.Skip(2));
	}

	[Fact]
	public void ALossShowsTryAgainWhichRestartsTheBattle()
	{
		EnterBattle(false);
		// Zero team HP switches to Lose at once, without a step.
		gc.UpdateTeamHP(-gc.teamHp);
		Assert.Equal(GameController.TurnState.Lose, gc._turnstate);
		Frame.Run(2.1f);
		Assert.True(Shown("LoseUI"));
		Assert.False(Shown("TryAgain_Btn"));
		Frame.Run(2.5f);
		Assert.True(Shown("TryAgain_Btn") && Shown("BackToInn_Btn"));
		Click("TryAgain_Btn");
		Assert.Equal("Game", Loaded.Last());
		// TryAgain loads Game immediately, so Game is now in the list twice.
		Assert.Equal(2, Loaded.Count(s => s == "Game"));
	}

	[Fact]
	public void EffectsCleanUpAfterThemselves()
	{
		EnterBattle(false);
		gc.CreateDamagePopup("Damage", "Fire", 10);
		gc.CreateHitParticle("NormalHIT");
		gc.PassParticlePos(2, "Yes");
		gc.PM.CreateTextParticle("Weak");
		Instantiate("Sound/Win_Sound");
		// The expected lifetimes are Weak 0.7–1.1 s, Hit 1.1–1.4 s, YesBubble 1.4–1.6 s,
		// DamagePopup 1.6–2.6 s and Win_Sound 2.6–3.1 s.
		Frame.Run(0.7f);
		// A product of counts equals 1 only when each count is exactly 1.
		Assert.Equal(1, Count("Weak(Clone)") * Count("YesBubble(Clone)"));
		Frame.Run(0.4f);
		Assert.Equal(0, Count("Weak(Clone)"));
		Assert.Equal(1, Count("Hit(Clone)") * Count("DamagePopup(Clone)") * Count("Win_Sound(Clone)"));
		Frame.Run(0.3f);
		Assert.Equal(0, Count("Hit(Clone)"));
		Frame.Run(0.2f);
		Assert.Equal(0, Count("YesBubble(Clone)"));
		Frame.Run(1f);
		Assert.Equal(0, Count("DamagePopup(Clone)"));
		Assert.Equal(1, Count("Win_Sound(Clone)"));
		Frame.Run(0.5f);
		Assert.Equal(0, Count("Win_Sound(Clone)"));
	}

	static void Instantiate(string path) { Object.Instantiate(Resources.Load(path)); }

	[Fact]
	public void UnusedRulesElementCycleElementAttackAndEnemyPopup()
	{
		EnterBattle(false);
		Assert.Equal(2f, gc.CheckElementCycle("Water"));
		Assert.Equal(0f, gc.CheckElementCycle("Wood"));
		Assert.Equal(1f, gc.CheckElementCycle("Dark"));
		// Warrior with 40 against Water gives 400 and a Critical popup. Archer against Wood gives
		// 0 and a Weak popup. Wizard with Fire and 10 gives 20 and adds no Critical.
		Assert.Equal(400, gc.CountElementDamage("Warrior", 40, "Water", 1));
		Assert.Equal(1, Count("Critical(Clone)"));
		Assert.Equal(0, gc.CountElementDamage("Archer", 40, "Wood", 1));
		Assert.Equal(1, Count("Weak(Clone)"));
		Assert.Equal(20, gc.CountElementDamage("Wizard", 40, "Fire", 10));
		Assert.Equal(1, Count("Critical(Clone)"));

		Hero warrior = HeroOf("Warrior");
		int boss = gc.bossHp;
		warrior.HA.attackAnimation = string.Empty;
		warrior.ElementAttack();
		Assert.Equal("attack2", warrior.GetComponent<SkeletonAnimation>().AnimationName);
		// ElementAttack deals 1.2 times ATK, truncated, and the newest popup shows it negated.
		int damage = (int)(warrior.Hero_ATK * 1.2f);
		Assert.Equal(boss - damage, gc.bossHp);
		Assert.Equal((-damage).ToString(), Frame.Objects.Last(go => go.name == "DamagePopup(Clone)").GetComponentInChildren<Text>().text);

		gc.CDT.PopupEnemyDamage(77);
		GameObject popup = Frame.Objects.Single(go => go.name == "EnemyDamagePopup(Clone)");
		Assert.Equal("77", popup.GetComponentInChildren<Text>().text);
		// The enemy's popup shows the plain number and sits at y 85.
		Assert.Equal(85f, popup.transform.position.y);
	}
}
