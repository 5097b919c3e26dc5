/*
 * Pins down edge cases of the game through Play's commands. It covers the ki bar's tap band, the
 * marker's overlap and speed rules, wrong and timed-out defends, single hits, blocked and lethal
 * damage, the saved best, the network probe and the time effects of skill clips.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the game rests on.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void KiBarTakesTapsOnlyInsideItsBandWhilePlaying()
	{
		Fight(0);
		// Taps at y 102 and 576 fall outside the band and a tap while paused is ignored, so
		// canClick stays true until the tap at y 103.
		Run("tap 640 102", "tap 640 576");
		Assert.True(KiBar.instance.canClick);
		Run("key escape", "tap 640 300", "key escape");
		Assert.True(KiBar.instance.canClick);
		Run("tap 640 103");
		Assert.False(KiBar.instance.canClick);
	}

	[Fact]
	public void MarkerThatOnlyTouchesEitherEdgeOfTheTargetMisses()
	{
		Fight(0);
		KiBar bar = KiBar.instance;
		// With a 1×1 marker and the target at x 0 with scale 1, a centre distance of exactly 1
		// only touches and misses, while 0.95 overlaps and attacks.
		bar.movingPart.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);
		float[] markers = { -1f, -0.95f, 1f };
		string[] results = { "MissText", "AttackText", "MissText" };
		for (int i = 0; i < markers.Length; i++)
		{
			bar.targetPart.transform.position = new Vector3(0, 3.5f, -1);
			bar.targetPart.transform.localScale = new Vector3(1, 1, 1);
			bar.movingPart.transform.position = new Vector3(markers[i], 3.5f, 0);
			Run("tap 640 300");
			Assert.Equal(results[i], Result());
			Game.NextRound();
		}
	}

	[Fact]
	public void TypeOneMarkerGainsSpeedFromScoresElevenAndTwenty()
	{
		Fight(0);
		KiBar bar = KiBar.instance;
		// Scores 10, 19 and 20 add 0, 0.4 and 0.7 to the first speed, so the first bonus starts
		// above 10 and the second at 20.
		int[] scores = { 10, 19, 20 };
		float[] bonus = { 0, 0.4f, 0.7f };
		for (int i = 0; i < scores.Length; i++)
		{
			bar.currentType = 1;
			bar.currentRound = 0;
			bar.currentIndexInType = 0;
			Game.score = scores[i];
			bar.ResetKiBar();
			Assert.Equal(bar.speedOfType123[0] + bonus[i], bar.currentSpeed, 3);
		}
	}

	[Fact]
	public void WrongArrowOnEitherHalfEndsTheDefendRoundAtOnceAndACentreTapIsIgnored()
	{
		Fight(1);
		foreach (string arrow in new[] { "right", "left" })
		{
			DefendRound();
			MoveListController list = MoveListController.instance;
			// A centre tap at x 640 changes nothing, but a tap on the half opposite the arrow
			// fails at once. It marks the arrow ArrowWrong, stops input, hides the counter and
			// lets the enemy hit.
			list.arrows[0].SetSPrite(arrow);
			Run("tap 640 360");
			Assert.Equal(0, list.currentStep);
			Assert.True(list.canPress);
			float health = Hero.health;
			Run(arrow == "right" ? "tap 320 360" : "tap 960 360");
			Assert.Equal("FailText", Result());
			Assert.Equal("ArrowWrong", list.arrows[0].currentSprite.sprite.name);
			Assert.False(list.canPress);
			Assert.False(list.bossCounter.activeSelf);
			Until(() => Hero.health < health);
			Until(() => Game.kibar.activeSelf);
		}
	}

	[Fact]
	public void CountdownRunsOutAsAFailureAndSpeedsUpNextRound()
	{
		Fight(1);
		DefendRound();
		DefendCounter counter = MoveListController.instance.bossCounter.GetComponent<DefendCounter>();
		// At speed 0.2 the counter is up at 4.9 s and gone by 5.1 s, counting as a fail; the next
		// defend round runs at 0.3.
		Assert.Equal(0.2f, counter.speed);
		Run("wait 4.9");
		Assert.True(counter.gameObject.activeSelf);
		Run("wait 0.2");
		Assert.False(counter.gameObject.activeSelf);
		Assert.Equal("FailText", Result());

		Until(() => Game.kibar.activeSelf);
		DefendRound();
		Assert.Equal(0.3f, counter.speed);
	}

	[Fact]
	public void FastDashHitsOnceThoughItsRayStillTouchesTheEnemyAsItBacksOff()
	{
		Run("set currentPlayer 2");
		Fight(0);
		// At dash speed 20, health is 40 one second after the round changes and the round has
		// moved by exactly one, so the dash hit only once.
		Hero.GetComponent<BuuFastMoveAtk>().fastMoveSpeed = 20;
		int round = KiBar.instance.currentRound;
		Run("key space");
		Until(() => KiBar.instance.currentRound != round);
		Run("wait 1");
		Assert.Equal(40, Enemy.health);
		Assert.Equal(round + 1, KiBar.instance.currentRound);
	}

	[Fact]
	public void DefendingHeroTakesNoDamageAndASecondLethalHitDoesNotDieTwice()
	{
		Fight(0);
		// Defend blocks the 30 damage; later, two lethal hits push the hero back at -6 but log the
		// change to GameOver only once.
		Hero.StartCoroutine("Defend");
		Hero.gameObject.SendMessage("GetDamage", 30f);
		Assert.Equal(100, Hero.health);
		Run("wait 3.1");
		Hero.gameObject.SendMessage("GetDamage", 100f);
		Hero.gameObject.SendMessage("GetDamage", 100f);
		Assert.Equal(-6f, Hero.rig2d.velocity.x, 3);
		Run("wait 2.1");
		Assert.Single(Regex.Matches(Printed, "from Playing to GameOver"));
	}

	[Fact]
	public void HeroWithADetectorVanishesFromAnEnemySkill()
	{
		Run("set currentPlayer 1");
		Fight(0);
		// A chance of 1 makes the hero vanish with tag Teleporting, then return as Player with no
		// damage taken.
		Hero.GetComponent<PlayerDefendDetector>().percentUseSpecial = 1;
		Run("key D");
		Until(() => Hero.tag == "Teleporting");
		Assert.Equal("Vanish", Hero.animator.currentState);
		Until(() => Hero.tag == "Player");
		Run("wait 1");
		Assert.Equal(100, Hero.health);
	}

	[Fact]
	public void BlockedLethalHitKillsWithoutACounter()
	{
		Fight(1);
		var blocker = (DefendEnemy)Enemy;
		blocker.percentUseSpecial = blocker.percentCounter = 1;
		// Even with block and counter certain, a 200 hit kills outright and the mode stays
		// MODE_ATK.
		blocker.gameObject.SendMessage("GetDamage", 200f);
		Assert.Equal("Die", blocker.animator.currentState);
		Assert.Equal(GameController.MODE_ATK, Game.mode);
	}

	[Fact]
	public void GameOverKeepsAHigherBest()
	{
		Run("set HiScore 5", "scene 1", "wait 0.1");
		Game.IncreaseScore();
		Game.GSM.SetGameState(GameState.GameOver);
		Assert.Equal("5", Game.gameover_hiscore_txt.text);
		PlayerPrefs.path = prefs;
		Assert.Equal(5, PlayerPrefs.GetInt("HiScore"));
	}

	[Fact]
	public void ProbeFailsOnAPageWithoutTheMarkerOrWithNoNetwork()
	{
		GameService service = GameService.Instance;
		bool connected = true;
		// A page without the WebPage markup makes CheckConnection false, and a fetch with nothing
		// served returns an empty result.
		Serve("200 OK", "<html><body>Sign in to use this network</body></html>", () => connected = service.CheckConnection());
		Assert.False(connected);
		Assert.Equal("", service.GetHtmlFromUri("http://probe.test/"));
	}

	[Fact]
	public void SkillClipsShowSceneEffectsAndSlowTimeOnlyWhileTheyPlay()
	{
		Fight(0);
		// Skill 2 shows a Glow parented to the hero and sets time scale 0.2, both undone 1.5 s
		// later; enemy 2's SpecialAttack shows Lightning with its sound.
		Hero.indexOfSkill = 2;
		Run("key space", "wait 0.3");
		GameObject glow = Find("Glow");
		Assert.True(glow.activeSelf);
		Assert.Same(Hero.transform, glow.transform.parent);
		Assert.Equal(0.2f, Time.timeScale);
		Run("wait 1.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(glow.activeSelf);

		Fight(2);
		Enemy.StartCoroutine("SpecialAttack");
		Run("wait 1.1");
		Assert.True(Find("Lightning").activeSelf);
		Assert.Contains("[sound] ligntingSound", Printed);
	}
}
