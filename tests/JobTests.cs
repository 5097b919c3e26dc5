/*
 * Plays each feature of the game end to end through Play. Run feeds console commands such as
 * scene, wait, tap, key, set and click, and Until keeps stepping until a condition holds. The
 * assertions then read the live GameController, hero, enemy and KiBar, and the Printed log of
 * sounds, ads and state changes. Fight(n) opens a fight against enemy kind n. Tests that read
 * saved values point PlayerPrefs.path at prefs before reading.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, played through the host's scenes.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// Body served to the connectivity probe in the leaderboard test; the sign-in page in RuleTests
	/// lacks this WebPage markup and leaves CheckConnection false.
	/// </summary>
	public const string Page = "<html itemscope itemtype=\"http://schema.org/WebPage\"><head><title>Search</title></head></html>";

	[Fact]
	public void FightStartsWithSavedHeroRandomEnemyAndMovingMarker()
	{
		// The currentPlayer value is saved before the scene loads, so 2 gives Brawler here, and 1
		// gives Bomber in BestCoinsAndHeroSurviveARestart.
		Run("set currentPlayer 2", "scene 1");
		Assert.Equal(GameState.Playing, Game.GSM.gameState);
		Run("wait 1");
		Assert.Equal("0", Game.scoreText.text);
		Assert.Equal("0", Game.coinTxt.text);
		Assert.Equal("Brawler(Clone)", Hero.gameObject.name);
		Assert.EndsWith("(Clone)", Enemy.gameObject.name);
		Assert.Contains(Find("Background").GetComponent<SpriteRenderer>().sprite.name, new[] { "Plains", "Desert", "Arena" });
		Assert.Equal(-4f, KiBar.instance.movingPart.transform.position.x);
		Run("wait 1");
		Assert.True(KiBar.instance.movingPart.transform.position.x > -4f);
	}

	[Fact]
	public void TapOnTargetAttacksAndMissLetsTheEnemyAttack()
	{
		Fight(0);
		// The tap waits on MarkerOnTarget, and the checks show a hit: the marker stops at speed 0,
		// the result is AttackText and the score goes from 0 to 1.
		Until(MarkerOnTarget);
		Run("tap 640 300");
		Assert.Equal(0f, KiBar.instance.movingPart.GetComponent<MovingPart>().moveSpeed);
		Assert.Equal("AttackText", Result());
		Assert.Equal("1", Game.scoreText.text);
		Run("wait 0.6");
		Assert.Equal("Blast", Hero.animator.currentState);

		// The second tap waits until clicks are accepted again and the marker is over one unit
		// from the target, giving a miss; 1.1 s later the enemy shoots and the score stays 1.
		Until(() => KiBar.instance.canClick);
		Until(() => Math.Abs(KiBar.instance.movingPart.transform.position.x - KiBar.instance.targetPart.transform.position.x) > 1);
		Run("tap 640 300");
		Assert.Equal("MissText", Result());
		Run("wait 1.1");
		Assert.Equal("Shoot", Enemy.animator.currentState);
		Assert.Equal("1", Game.scoreText.text);
	}

	[Fact]
	public void EachRoundResetsTheBarAndTheTypeChangesAfterMaxRound()
	{
		Fight(0);
		KiBar bar = KiBar.instance;
		// Walks the type's remaining rounds: each NextRound advances currentRound by one and
		// re-rolls the bar, with the marker back at -4, the target within ±3.5, speed 2.5 to 4 and
		// target scale 1 or 0.7.
		for (int round = bar.currentRound; round < bar.maxRound; round++)
		{
			Game.NextRound();
			Assert.Equal(round + 1, bar.currentRound);
			Assert.Equal(-4f, bar.movingPart.transform.position.x);
			Assert.InRange(bar.targetPart.transform.position.x, -3.5f, 3.5f);
			Assert.InRange(bar.currentSpeed, 2.5f, 4f);
			Assert.Contains(bar.targetPart.transform.localScale.x, new[] { 1f, 0.7f });
		}
		// One NextRound past maxRound wraps currentRound to 1; the marker turns back to a negative
		// speed only after passing x = 4 and still moves left 0.1 s later.
		Game.NextRound();
		Assert.Equal(1, bar.currentRound);

		MovingPart marker = bar.movingPart.GetComponent<MovingPart>();
		Until(() => marker.moveSpeed < 0);
		Assert.True(marker.transform.position.x > 4f);
		Run("wait 0.1");
		Assert.True(marker.moveSpeed < 0);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(0, 1)]
	[InlineData(0, 2)]
	[InlineData(1, 0)]
	[InlineData(1, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 0)]
	[InlineData(2, 1)]
	[InlineData(2, 2)]
	public void EachHeroSkillHurtsTheEnemyThenTheNextRoundStarts(int hero, int skill)
	{
		// Covers all nine hero and skill pairs. Space fires Hero.skills[indexOfSkill], and the hit
		// must drop enemy health below 60, lower the bar, set Damaged, leave an explosion and play
		// a matching sound before the round changes.
		Run("set currentPlayer " + hero);
		Fight(0);
		Hero.indexOfSkill = skill;
		int round = KiBar.instance.currentRound;
		Run("key space");
		Assert.Equal(Hero.skills[skill], Hero.animator.currentState);
		Until(() => Enemy.health < 60);
		Assert.True(EnemyHealthBar.instance.slider.value < 1);
		Assert.Equal("Damaged", Enemy.animator.currentState);
		Assert.Contains(Engine.Objects, g => g.name.StartsWith("Explosion") || g.GetComponent<Animator>()?.currentState == "Explosion");
		Assert.Matches("(xplosion|hit)Sound", Printed);
		Until(() => KiBar.instance.currentRound != round);
	}

	[Fact]
	public void EnemyDeathDropsCoinsKnocksBackAndBringsTheNextEnemy()
	{
		Fight(0);
		EnemyControler first = Enemy;
		// Health 1 makes the hit lethal and perCentDropCoin 1 makes the drop certain, giving a
		// coin count of 5.
		first.health = 1;
		first.perCentDropCoin = 1;
		Run("key space");
		Until(() => first.animator.currentState == "Die");
		Assert.Equal("5", Game.coinTxt.text);
		Assert.Contains("[sound] coinSound", Printed);
		GameObject coin = Find("Coin(Clone)");
		// The coin rises over 0.2 s while the dead enemy is pushed right. It is still the current
		// enemy at 0.8 s and is replaced by 1.1 s, after which it compares equal to null.
		float coinY = coin.transform.position.y;
		Run("wait 0.2");
		Assert.True(coin.transform.position.y > coinY);
		Assert.True(first.rig2d.velocity.x > 0);
		Run("wait 0.6");
		Assert.Same(first, Enemy);
		Run("wait 0.3");
		Assert.NotSame(first, Enemy);
		Assert.True(first == null);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void EnemyDefendsThenADefendRoundStarts(int enemy)
	{
		Fight(enemy);
		// Chances of 1 force the defence and the counter, so the attack always ends in DefendText;
		// each kind shows its own sign: the Defend state, AndroidBarier or the Teleporting tag.
		if (Enemy is DefendEnemy blocker)
			blocker.percentUseSpecial = blocker.percentCounter = 1;
		if (Enemy is AndroidEnemy android)
			android.percentUseSpecial = android.percentCounter = 1;
		if (Enemy is TeleportEnemy teleporter)
			teleporter.percentTeleport = teleporter.percentCounter = 1;
		Run("key space");
		Until(() => Result() == "DefendText");
		if (enemy == 1)
			Assert.Equal("Defend", Enemy.animator.currentState);
		if (enemy == 2)
			Assert.True(Find("AndroidBarier").activeSelf);
		if (enemy == 3)
			Assert.Equal("Teleporting", Enemy.tag);
		// After the counter the move list replaces the bar; only kind 1 loses health to the
		// blocked hit (60 to 50), and the others keep 60.
		Until(() => Game.movelist.activeSelf);
		Assert.False(Game.kibar.activeSelf);
		Assert.Contains("(Clone): Counter", Printed);
		Assert.Equal(enemy == 1 ? 50 : 60, Enemy.health);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void EnemySkillGrabOrAcidHurtsTheHero(int skill)
	{
		Fight(0);
		Enemy.indexOfSkill = skill;
		Run("key D");
		Assert.Equal(Enemy.skills[skill], Enemy.animator.currentState);
		Until(() => Hero.health < 100);
		Assert.True(PlayerHealthBar.instance.slider.value < 1);
		Assert.Equal("Damaged", Hero.animator.currentState);
	}

	[Fact]
	public void RightTapsInOrderDefendTheHeroFromTheSpecial()
	{
		Fight(1);
		// Tapping every arrow of the defend round in order gives SuccessText, and the hero keeps
		// all 100 health while the enemy's Special still plays; then the ki bar returns.
		DefendRound();
		Assert.Equal("Counter", Enemy.animator.currentState);
		Assert.True(MoveListController.instance.bossCounter.activeSelf);
		TapArrows();
		Assert.Equal("SuccessText", Result());
		Until(() => Enemy.animator.currentState == "Special");
		Until(() => Game.kibar.activeSelf);
		Assert.Contains("[sound] explosionSound", Printed);
		Assert.Equal(100, Hero.health);
		Assert.False(Game.movelist.activeSelf);
	}

	[Fact]
	public void HeroDeathEndsTheGameAndSavesBestAndCoins()
	{
		// The saved 40 coins plus 15 earned make 55, and three IncreaseScore calls make score and
		// saved best 3; game over also sets time scale 0.
		Run("set Coin 40");
		Fight(1);
		Game.IncreaseScore();
		Game.IncreaseScore();
		Game.IncreaseScore();
		Game.IncreaseCoin(15);
		Hero.health = 10;
		Run("key D");
		Until(() => Game.GSM.gameState == GameState.GameOver);
		Assert.True(Game.gameoverPanel.activeSelf);
		Assert.False(Game.infoGroup.activeSelf);
		Assert.Equal("3", Game.gameover_score_txt.text);
		Assert.Equal("3", Game.gameover_hiscore_txt.text);
		Assert.Equal(0f, Time.timeScale);
		PlayerPrefs.path = prefs;
		Assert.Equal(3, PlayerPrefs.GetInt("HiScore"));
		Assert.Equal(55, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void PauseResumeReplayAndQuit()
	{
		Fight(0);
		Run("key escape");
		Assert.Equal(GameState.Paused, Game.GSM.gameState);
		Assert.True(Game.pausePanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("click GameController Resume");
		Assert.Equal(GameState.Playing, Game.GSM.gameState);
		Assert.False(Game.pausePanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// Key R reloads scene 1 with a new GameController; on the game-over screen, escape loads
		// scene 0 and restores time scale 1.
		GameController first = Game;
		Run("key R");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(first, Game);

		Run("wait 0.1");
		Hero.health = 1;
		Run("key D");
		Until(() => Game.GSM.gameState == GameState.GameOver);
		Run("key escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShareAndRateOpenTheStorePage()
	{
		Run("scene 1", "click GameController Share", "click GameController Rate");
		Assert.Contains("[share] https://play.google.com/store/apps/details?id=com.example.tapfighter", Printed);
		Assert.Contains("[browser] https://play.google.com/store/apps/details?id=com.example.tapfighter", Printed);
		// Printed holds the whole run's output, so exactly two clickSound lines mean one sound per
		// button.
		Assert.Equal(2, Printed.Split('\n').Count(line => line.Trim() == "[sound] clickSound"));
	}

	[Fact]
	public void TutorialPagesWrapAndBackOrEscapeReturnToTheMenuWithTheBanner()
	{
		// With two pages, Next from Defend wraps to Attack; Back and escape both load scene 0 and
		// show the banner that opening the tutorial hid.
		Run("scene 2", "wait 0.1");
		Text title = Find("Title").GetComponent<Text>();
		Assert.Equal("Attack", title.text);
		Run("click TutorialPanel Next");
		Assert.Equal("Defend", title.text);
		Assert.Equal("TutorialDefend", Find("TutorialBackground").GetComponent<SpriteRenderer>().sprite.name);
		Run("click TutorialPanel Next");
		Assert.Equal("Attack", title.text);
		Run("click TutorialPanel Back");
		Assert.Equal(0, Application.loadedLevel);
		Assert.EndsWith("[ad] banner shown", Printed.Trim());

		Run("scene 2", "wait 0.1", "key escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.EndsWith("[ad] banner hidden\n> key escape\n[ad] banner shown", Printed.Trim().Replace("\r", ""));
	}

	[Fact]
	public void LeaderboardOpensWithANetworkElseThePopupShows()
	{
		Run("set HiScore 9");
		// The first connect runs while Serve answers with Page, so the saved best 9 is posted; the
		// second runs with nothing served and must open NetworkPopup.
		Serve("200 OK", Page, () => Run("click GameService ManualConnect"));
		Run("wait 0.1");
		Assert.Contains("[leaderboard] leaderboard_mini_saiyan_warrior: 9", Printed);
		Assert.True(GameService.Instance.HasConnected());
		Assert.False(Find("NetworkPopup").activeSelf);

		Run("click GameService ManualConnect");
		Assert.True(Find("NetworkPopup").activeSelf);
	}

	[Fact]
	public void BestCoinsAndHeroSurviveARestart()
	{
		Run("set currentPlayer 1", "scene 1", "wait 0.1");
		Game.IncreaseScore();
		Game.IncreaseScore();
		Game.IncreaseCoin(5);
		// Program.Start(2) restarts the host on the saved prefs, and the hero, best 2 and 5 coins
		// must all come back.
		Game.StartCoroutine(Game.GameOver());
		Run("wait 3");

		PlayerPrefs.path = prefs;
		Program.Start(2);
		Run("scene 1", "wait 0.1");
		Assert.Equal("Bomber(Clone)", Hero.gameObject.name);
		Assert.Equal(2, DataScript.Instance.GetHiScore());
		Assert.Equal(5, DataScript.Instance.GetCoin());
	}

	[Fact]
	public void SoundEffectHelperPlaysEachOfSoundManagersSounds()
	{
		string[] events =
		{
			"ExplosionSound explosionSound",
			"SmallBlastSound smallBlastSound",
			"MissSound missSound",
			"AttackSound attackSound1",
			"DiaBaySound diaBaySound",
			"ThrowSound throwSound",
			"ChargeSound chargeSound",
			"ChargeSound2 chargeSound2",
			"ChargeSound3 chargeSound3",
			"BeamSound beamSound",
			"KrilinMultiBlastSound krilinMultiBlastSound",
			"TeleportSound teleportSound",
			"LightingSound ligntingSound",
			"MakeAuraSound auraSound",
			"MakeBasicBeamCharge basicBeamChargeSound",
			"MakeBigbangFire bigbangFireSound",
			"MakeSkillFire skillFireSound",
			"MakeDeathFall deathFallSound",
			"MakeDiscSkill discSkillSound",
			"MakeKiExplosion kiExplosionSound",
			"MakeLigntingCharge ligntingChargeSound",
			"MakeMassCharge massChargeSound",
			"MakePowerUp powerUpSound",
			"MakeAxit axitSound",
			"MakeSbcFire sbcFireSound",
			"MakeScatterBeam scatterBeamSound",
			"MakeSenzu senzuSound",
			"MakeTelekinesisFire telekinesisFireSound"
		};
		Run("scene 1", "wait 0.1");
		// The count ties the list to SoundEffectHelper: a new public method without an entry
		// fails, and each message must print exactly its one sound line.
		Assert.Equal(events.Length, typeof(SoundEffectHelper).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Length);
		foreach (string e in events)
		{
			string[] pair = e.Split(' ');
			int before = Printed.Length;
			Hero.gameObject.SendMessage(pair[0]);
			Assert.Equal("[sound] " + pair[1], Printed.Substring(before).Trim());
		}
	}
}
