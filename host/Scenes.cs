/*
 * Builds each of the game's scenes out of plain objects for the console host. Build first clears
 * the two static lists, then makes the objects every scene shares, then one scene chosen by index.
 * Last, it hands every collected prefab to Engine.Prefab. Small helpers do the work: Make places
 * an object, Add attaches a component and sets its fields at once, Prefab and Panel record objects
 * in the lists, and Anim parses clip text into animation events. Commands.Status reads panels to
 * report what is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as the engine would load them: every object and field
/// the scripts refer to, placeholder sprites and sounds, and the prefabs the scripts spawn.
/// A clip is written "State: time Method [argument], ..."; its events fire as the state plays.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The objects whose showing `status` reports.
	/// </summary>
	public static readonly List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// Objects marked for spawning. Build passes them to Engine.Prefab once the scene is complete,
	/// and they stay listed until the next Build clears them.
	/// </summary>
	static readonly List<GameObject> prefabs = new List<GameObject>();

	public static void Build(int index)
	{
		// Both lists are static, so without clearing, a reload would still report and register the
		// previous scene's objects.
		panels.Clear();
		prefabs.Clear();
		Make("DataScript").AddComponent<DataScript>();
		GameObject sound = Make("SoundManager");
		// The AudioSource goes on before SoundManager, so it already exists when that component's
		// Awake looks it up.
		sound.AddComponent<AudioSource>();
		SoundManager manager = sound.AddComponent<SoundManager>();
		// Every public AudioClip field gets a placeholder clip named after the field, so a new
		// sound field needs no change here.
		foreach (FieldInfo field in typeof(SoundManager).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(manager, new AudioClip(field.Name));
		Make("AdmobManager").AddComponent<AdmobManager>();
		// Index 0 builds the menu and 1 the fight; any other value builds the tutorial.
		if (index == 0)
			Menu();
		else if (index == 1)
			Fight();
		else
			Tutorial();
		// Prefabs are handed over only after the whole scene exists, so the references between
		// them, such as an enemy's own projectile prefabs, are already set.
		foreach (GameObject prefab in prefabs)
			Engine.Prefab(prefab);
	}

	static void Menu()
	{
		Make("GameService").AddComponent<GameService>();
		// The popup starts hidden, but it is a panel, so status lists it once it is shown.
		GameObject popup = Panel(Make("NetworkPopup", active: false));
		Add<MenuControler>(Make("MenuControler"), m => m.networkPopup = popup);
	}

	static void Tutorial()
	{
		GameObject background = Make("TutorialBackground");
		Sprite(background);
		GameObject panel = Make("TutorialPanel");
		// The two pages line up by index across bgs, titles and contents. Title and content start
		// as empty labels.
		Add<TutorialPanel>(panel, t =>
		{
			t.background = background;
			t.title = Label("Title", panel, "");
			t.content = Label("Content", panel, "");
			t.bgs = Sprites("TutorialAttack", "TutorialDefend");
			t.titles = new[] { "Attack", "Defend" };
			t.contents = new[]
			{
				"Tap while the moving marker crosses the target: your fighter attacks.",
				"Tap the side of the screen that each arrow shows, in order, before the counter runs out."
			};
		});
	}

	static void Fight()
	{
		// The same score label goes to GameController here and to BackgroundScript below.
		GameObject info = Panel(Make("InfoGroup"));
		Text score = Label("ScoreText", info, "");
		Text coins = Label("CoinText", info, "");
		// Pause and game-over panels start inactive. The game-over score labels are made inside
		// the latter, so they are inactive too until it shows.
		GameObject pause = Panel(Make("PausePanel", active: false));
		GameObject gameover = Panel(Make("GameoverPanel", active: false));
		GameObject kibar = Panel(KiBar());
		GameObject movelist = Panel(MoveList());
		Add<GameController>(Make("GameController"), c =>
		{
			c.delayGameOver = 2;
			c.delayBeforeNextRound = 1;
			c.infoGroup = info;
			c.scoreText = score;
			c.coinTxt = coins;
			c.pausePanel = pause;
			c.gameoverPanel = gameover;
			c.gameover_score_txt = Label("GameoverScore", gameover, "");
			c.gameover_hiscore_txt = Label("GameoverHiScore", gameover, "");
			c.kibar = kibar;
			c.movelist = movelist;
		});

		GameObject background = Panel(Make("Background"));
		Sprite(background);
		Add<BackgroundScript>(background, b =>
		{
			b.backgrounds = Sprites("Plains", "Desert", "Arena");
			b.colors = new[] { new Color(1, 1, 1), new Color(1, 0.8f, 0), new Color(0, 0, 0) };
			b.scoreTxt = score;
		});

		// ResultText starts hidden at (0, 1). Its Show state plays by default and fires Hide one
		// second in.
		GameObject result = Panel(Make("ResultText", null, 0, 1, active: false));
		SpriteRenderer resultSprite = Sprite(result);
		Add<ResultText>(result, r =>
		{
			r.textSprite = Sprites("MissText", "AttackText", "DefendText", "SuccessText", "FailText");
			r.sprite = resultSprite;
		});
		Anim(result, "Show", "Show: 1 Hide");
		Add<ResultTextControler>(Make("ResultTextControler"), r => r.resultText = result);

		// Each health bar is a Slider with its script added to the same object.
		Make("PlayerHealthBar").AddComponent<Slider>().gameObject.AddComponent<PlayerHealthBar>();
		Make("EnemyHealthBar").AddComponent<Slider>().gameObject.AddComponent<EnemyHealthBar>();

		GameObject effects = Make("EffectHelper");
		// The coin is a prefab, not a panel, so status never lists it.
		GameObject coin = Prefab(Make("Coin"));
		Sprite(coin);
		Add<ItemDrop>(coin, d => d.moveSpeed = 4);
		Add<EffectHelper>(effects, e =>
		{
			// Six effect prefabs named Explosion0 to Explosion5, kept in index order.
			e.objects = Enumerable.Range(0, 6).Select(i => Effect("Explosion" + i)).ToArray();
			// Both hit points sit at world (0, -1.5), because Make places children in world
			// coordinates.
			e.transforms = new[] { Make("EnemyHitPoint", effects, 0, -1.5f).transform, Make("PlayerHitPoint", effects, 0, -1.5f).transform };
			e.coinItem = coin;
		});

		Add<PlayerSpawner>(Make("PlayerSpawner"), p =>
		{
			// Each hero is a prefab built by Hero, in the order Fighter, Bomber, Brawler.
			p.players = new[] { Fighter(), Bomber(), Brawler() };
			p.spawnPoint = Make("PlayerSpawnPoint", null, -4, -2).transform;
		});
		GameObject enemySpawn = Make("EnemySpawnPoint", null, 4, -2);
		// Turned 180 degrees about y, the spawn point faces left, toward the player's side.
		enemySpawn.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<Spawner>(Make("Spawner"), s =>
		{
			s.enemies = Enemies();
			s.spawnPoint = enemySpawn.transform;
		});
	}

	static GameObject KiBar()
	{
		GameObject kibar = Make("KiBar", null, 0, 3.5f);
		GameObject marker = Make("Marker", kibar, -4, 3.5f);
		Sprite(marker);
		Collider(marker, 0.2f, 1, true);
		// The marker starts disabled at x -4, the left end of its -4 to 4 limits. Its collider is
		// a trigger 0.2 wide.
		Add<MovingPart>(marker, m =>
		{
			m.leftX = -4;
			m.rightX = 4;
			m.enabled = false;
		});
		// The target carries the TargetPart tag and is centred at x 0 with a solid 1 by 1
		// collider; status reports that collider's width.
		GameObject target = Make("Target", kibar, 0, 3.5f, "TargetPart");
		Sprite(target);
		Collider(target, 1, 1, false);
		GameObject ready = Make("ReadyText", kibar, 0, 4.5f, active: false);
		Sprite(ready);
		Add<KiBar>(kibar, k =>
		{
			k.movingPart = marker;
			k.targetPart = target;
			// Corners and start point are world positions at the bar's height of 3.5.
			k.topLeft = Make("TopLeft", kibar, -3.5f, 3.5f).transform;
			k.topRight = Make("TopRight", kibar, 3.5f, 3.5f).transform;
			k.startPosition = Make("StartPosition", kibar, -4, 3.5f).transform;
			k.speedOfType123 = new[] { 2.5f, 3f, 3.5f, 4f };
			k.widthOfType4 = new[] { 0.3f };
			k.startDelay = 1.5f;
			k.delayBeforeNextRound = 1;
			k.readyText = ready;
		});
		return kibar;
	}

	static GameObject MoveList()
	{
		// The whole move list starts hidden, so its counter and arrows are inactive in the
		// hierarchy until it is shown.
		GameObject movelist = Make("MoveList", active: false);
		GameObject counter = Make("DefendCounter", movelist, 0, -4, active: false);
		Image fill = counter.AddComponent<Image>();
		Add<DefendCounter>(counter, d => d.foreGround = fill);
		var arrows = new ArrowScript[4];
		for (int i = 0; i < arrows.Length; i++)
		{
			// Arrows land at x = -3 + 2i, so -3, -1, 1 and 3. Each gets sprites in the order left,
			// right, correct, wrong.
			GameObject arrow = Make("Arrow" + i, movelist, -3 + 2 * i, 0, active: false);
			Sprite(arrow);
			arrows[i] = Add<ArrowScript>(arrow, a => a.sprites = Sprites("ArrowLeft", "ArrowRight", "ArrowCorrect", "ArrowWrong"));
		}
		Add<MoveListController>(movelist, m =>
		{
			// numArrow equals the array length, so status lists all four arrows.
			m.numArrow = arrows.Length;
			m.arrows = arrows;
			m.bossCounter = counter;
		});
		return movelist;
	}

	/// <summary>
	/// A hero at the player's spawn point, facing right, with a skill point in front of it.
	/// </summary>
	static GameObject Hero(string name, string[] skills, GameObject[] summons, params string[] clips)
	{
		GameObject hero = Body(name, -4, "Player", clips);
		// At world x -3, the skill point is one unit in front of the hero, which stands at -4.
		Transform point = Make("SkillPoint", hero, -3, -2).transform;
		Add<SkillHelper>(hero, h =>
		{
			h.objects = summons;
			// One transform per summon, all the same skill point, keeps objects and transforms the
			// same length.
			h.transforms = summons.Select(s => point).ToArray();
		});
		Add<PlayerControler>(hero, p =>
		{
			p.health = 100;
			p.skills = skills;
			p.delayTimeAfterSkill = 0.3f;
			p.xForce = -300;
			p.yForce = 100;
			p.delayBeforeNextRound = 1;
			p.delayBeforeAtk = 0.5f;
		});
		return hero;
	}

	/// <summary>
	/// The burst shows the hero's own glow (a scene object, not a copy) and fires in slow motion.
	/// </summary>
	static GameObject Fighter()
	{
		// Blast and Beam summon entries 0 and 1. Burst's SumonDestroyableObject 2 is the
		// ExplosionBall, and its SumonObject 3 carries the index the glow takes below.
		GameObject hero = Hero("Fighter", new[] { "Blast", "Beam", "Burst" }, new[] { EnergyBall(), Beam(), ExplosionBall() },
			"Blast: 0 ChargeSound, 0.3 SumonDestroyableObject 0, 0.3 ThrowSound, 0.6 ReturnIdleAfterUseSkill",
			"Beam: 0 MakeBasicBeamCharge, 0.4 SumonDestroyableObject 1, 0.4 BeamSound, 1.6 ReturnIdleAfterUseSkill",
			"Burst: 0 MakeAuraSound, 0 SumonObject 3, 0.2 SlowTimeScale, 0.3 SumonDestroyableObject 2, 0.3 MakeSkillFire, 0.4 NormalTimeScale, 0.8 ReturnIdleAfterUseSkill");
		SkillHelper helper = hero.GetComponent<SkillHelper>();
		// Appended after the three summons Hero set, the glow becomes entry 3.
		helper.objects = helper.objects.Append(Shown<MyGameObject>("Glow", hero, -3, "Show: 0.5 Hide")).ToArray();
		// A matching transform, the same skill point, keeps both arrays four long.
		helper.transforms = helper.transforms.Append(helper.transforms[0]).ToArray();
		return hero;
	}

	static GameObject Bomber()
	{
		// Only two summons: Barrier fires entry 0, the ExplosionBall, and Jump fires entry 1, the
		// MiniBlast. The mini bombs come from PicolloMultiBomb's own prefab instead.
		GameObject hero = Hero("Bomber", new[] { "MultiBomb", "Barrier", "Jump" }, new[] { ExplosionBall(), MiniBlast() },
			"MultiBomb: 0 ChargeSound2, 0.2 SumonMiniBomb, 0.3 SumonMiniBomb, 0.4 SumonMiniBomb, 0.5 FinishSkillMultiBomb",
			"Final: 0 KrilinMultiBlastSound, 0.2 ReturnIdleAfterUseSkill",
			"Barrier: 0 MakeMassCharge, 0.2 SumonDestroyableObject 0, 0.3 Teleport",
			"Jump: 0.1 JumpToPosition, 0.3 SumonDestroyableObject 1, 0.3 MakeDiscSkill, 0.8 JumpToStartPosition, 1 ReturnIdleAfterUseSkill",
			"Vanish: 0 ChangeTag, 0 TeleportSound, 0 ReturnIdleAfterTeleport");
		// The skill point Hero made is shared by the mini bombs and by the defend detector's ray.
		Transform point = hero.GetComponent<SkillHelper>().transforms[0];
		Add<PicolloMultiBomb>(hero, p =>
		{
			p.miniBomb = MiniBomb();
			p.miniBombTransform = point;
			p.skillCenterTime = 1;
			p.timescale = 0.5f;
		});
		Add<CellBarierSkill>(hero, c =>
		{
			// The original coordinates repeat the hero's start, (-4, -2); the new ones lie two
			// units to its left.
			c.newXPos = -6;
			c.newYPos = -2;
			c.origionalX = -4;
			c.origionalY = -2;
			c.deltaTime = 1;
		});
		Add<GotenksSkillHelper>(hero, g =>
		{
			g.deltaX = 1;
			g.deltaY = 0.5f;
		});
		Add<PlayerDefendDetector>(hero, d =>
		{
			// defendSkillName is the state name of the Vanish clip above.
			d.defendSkillName = "Vanish";
			d.teleportDefendDelayTime = 1;
			d.rayLength = 3;
			d.rayOrigion = point;
			d.percentUseSpecial = 0.5f;
		});
		return hero;
	}

	static GameObject Brawler()
	{
		GameObject hero = Hero("Brawler", new[] { "Dash", "Stretch", "Split" }, new[] { Leg(), BodyPart() },
			"Dash: 0 MakePowerUp, 0.2 AttackSound, 0.2 EnableFastMove",
			"Stretch: 0.1 SumonDestroyableObject 0, 1 ReturnIdleAfterUseSkill",
			"Split: 0.1 SumonDestroyableObject 1, 0.1 AutoReturnAfterMultiSkill",
			"SplitEnd: 0.2 ReturnIdleAfterUseSkill");
		// finishMultiName matches the SplitEnd clip's state name.
		PlayerControler player = hero.GetComponent<PlayerControler>();
		player.multiSkillTime = 1.5f;
		player.finishMultiName = "SplitEnd";
		Add<BuuFastMoveAtk>(hero, b =>
		{
			b.fastMoveSpeed = 3;
			b.rayLength = 0.6f;
			b.atkDamage = 20;
			// The ray starts at the skill point, and origionalX repeats the hero's start x of -4.
			b.rayOrigion = hero.GetComponent<SkillHelper>().transforms[0];
			b.origionalX = -4;
			b.timeBefore = 0.3f;
		});
		return hero;
	}

	/// <summary>
	/// An enemy at the enemy spawn point, facing left, with a skill point in front of it.
	/// </summary>
	static GameObject Enemy<T>(string name, string[] skills, Action<T> setup, params string[] clips) where T : EnemyControler
	{
		// The shared Shoot and Special clips come first. Anim assigns clips in order, so a
		// caller's clip with the same state name replaces the shared one.
		GameObject enemy = Body(name, 4, "Enemy", new[]
		{
			"Shoot: 0 ChargeSound3, 0.3 SumonDestroyableObject 0, 0.3 ThrowSound, 0.6 ReturnIdleAfterUseSkill",
			"Special: 0.3 SumonDestroyableObject 0, 0.3 MakeScatterBeam, 0.6 ReturnIdleAfterUseSkill"
		}.Concat(clips).ToArray());
		// The rotation is set before the skill point is made. With identity local rotation, the
		// point then takes on the enemy's facing.
		enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
		// At x 3, the point is one unit in front of the enemy, which stands at 4.
		Transform point = Make("SkillPoint", enemy, 3, -2).transform;
		Add<SkillHelper>(enemy, h =>
		{
			// Every enemy gets its own fresh EnemyBall and Acid prefabs as entries 0 and 1; the
			// Acid clip summons entry 1.
			h.objects = new[] { EnemyBall(), Acid() };
			h.transforms = new[] { point, point };
		});
		Add<T>(enemy, e =>
		{
			e.health = 60;
			e.skills = skills;
			e.delayTimeAfterSkill = 0.3f;
			e.xForce = 300;
			e.yForce = 100;
			e.numCoinDrop = 5;
			e.perCentDropCoin = 0.5f;
			e.delayBeforeNextRound = 1;
			e.specialSkillName = "Special";
			// setup runs last, so per-type values override the defaults above. SkillHelper is
			// already attached when setup runs, which AndroidEnemy's setup relies on.
			setup(e);
		});
		return enemy;
	}

	static GameObject[] Enemies()
	{
		// The returned array keeps the order grabber, blocker, android, teleporter.
		GameObject grabber = Enemy<EnemyControler>("Saibaimen", new[] { "Shoot", "Jump", "Acid" }, e => { },
			"Jump: 0 StartJump",
			"Acid: 0.2 SumonDestroyableObject 1, 0.2 MakeAxit, 0.6 ReturnIdleAfterUseSkill");
		Add<Saibaimen>(grabber, s =>
		{
			s.damage = 15;
			s.timeBeforeExplosion = 1;
			s.typeExplosion = 2;
			s.deltaYPosition = 0.5f;
			s.speed = 6;
		});

		// Its Special clip replaces the shared one with a direct attack.
		GameObject blocker = Enemy<DefendEnemy>("DefendEnemy", new[] { "Shoot" }, e =>
		{
			e.percentUseSpecial = 0.3f;
			e.specialSkillDamage = 20;
			e.percentCounter = 0.5f;
		}, "Special: 0.3 DirectlyAttackPlayer, 0.6 ReturnIdleAfterUseSkill");

		GameObject android = Enemy<AndroidEnemy>("AndroidEnemy", new[] { "Shoot" }, e =>
		{
			e.percentUseSpecial = 0.5f;
			e.rayOrigion = e.GetComponent<SkillHelper>().transforms[0];
			e.rayLength = 3;
			e.canDefend = true;
			e.percentCounter = 0.5f;
		}, "Defend: 0 ShowExtraEffect",
			"Special: 0 ShowExtraEffect2, 0 LightingSound, 0.3 SumonDestroyableObject 0, 0.3 MakeScatterBeam, 0.6 ReturnIdleAfterUseSkill");
		// Both extra effects are hidden children whose own clips hide them again, after 1.5 and
		// 0.6 seconds.
		android.GetComponent<SkillHelper>().extraEffect = Shown<AndroidBarier>("AndroidBarier", android, 3.5f, "Show: 1.5 Hide");
		android.GetComponent<SkillHelper>().extraEffect2 = Shown<MyGameObject>("Lightning", android, 3, "Show: 0.6 Hide");

		GameObject teleporter = Enemy<TeleportEnemy>("TeleportEnemy", new[] { "Shoot" }, e =>
		{
			e.percentTeleport = 0.5f;
			e.percentCounter = 0.5f;
		}, "Teleport: 0.8 SetNormalTag");
		// The detector trigger sits at world x 2, two units in front of the teleporter, and is
		// given the TeleportEnemy component.
		GameObject detector = Make("Detector", teleporter, 2, -2);
		Collider(detector, 1, 2, true);
		Add<DetectorScript>(detector, d => d.enemy = teleporter.GetComponent<TeleportEnemy>());

		return new[] { grabber, blocker, android, teleporter };
	}

	/// <summary>
	/// The body both heroes and enemies share: sprite, animator, body, collider and sound events.
	/// </summary>
	static GameObject Body(string name, float x, string tag, string[] clips)
	{
		// Heroes and enemies are prefabs at y -2, tagged Player or Enemy. Idle is the default
		// state, and the 1 by 2 collider is solid rather than a trigger.
		GameObject fighter = Prefab(Make(name, null, x, -2, tag));
		Sprite(fighter);
		Anim(fighter, "Idle", clips);
		fighter.AddComponent<Rigidbody2D>();
		Collider(fighter, 1, 2, false);
		fighter.AddComponent<SoundEffectHelper>();
		return fighter;
	}

	static GameObject Projectile<T>(string name, string tag, float size, Action<T> setup, params string[] clips) where T : SkillObject
	{
		// Projectiles get a square trigger collider of the given size. An Animator with Fly as its
		// default state is added only when clips are passed.
		GameObject skill = Prefab(Make(name, null, 0, 0, tag));
		Sprite(skill);
		Collider(skill, size, size, true);
		Add<T>(skill, setup);
		if (clips.Length > 0)
			Anim(skill, "Fly", clips);
		return skill;
	}

	static GameObject EnergyBall()
	{
		return Projectile<SkillObject>("EnergyBall", "Skill", 0.5f, s =>
		{
			s.moveSpeedX = 8;
			s.damage = 20;
		});
	}

	static GameObject EnemyBall()
	{
		return Projectile<SkillObject>("EnemyBall", "SkillEnemy", 0.5f, s =>
		{
			s.moveSpeedX = 6;
			s.damage = 15;
			s.isSkillOfEnemy = true;
			s.typeExplosion = 3;
		});
	}

	static GameObject ExplosionBall()
	{
		return Projectile<ExplosionSkill>("ExplosionBall", "Skill", 0.6f, s =>
		{
			s.moveSpeedX = 6;
			s.damage = 25;
			s.typeExplosion = 1;
		}, "Explosion: 0.5 Remove");
	}

	static GameObject MiniBlast()
	{
		return Projectile<MiniSkillObject>("MiniBlast", "Skill", 0.4f, s =>
		{
			s.moveSpeedX = 10;
			s.damage = 10;
			s.typeExplosion = 5;
		});
	}

	static GameObject MiniBomb()
	{
		return Projectile<MiniBomb>("MiniBomb", "Skill", 0.4f, s =>
		{
			s.moveSpeed = 6;
			s.timeExplosion = 0.3f;
			s.timescale = 0.5f;
			s.damage = 8;
		}, "Explosion: 0.3 Remove");
	}

	static GameObject Leg()
	{
		// Nine Move events fire every 0.05 seconds up to 0.45, then Remove fires at 0.7.
		return Projectile<BuuLeg>("Leg", "Skill", 0.5f, s =>
		{
			s.deltaXMove = 0.8f;
			s.damage = 15;
			s.typeExplosion = 5;
		}, "Fly: 0.05 Move, 0.1 Move, 0.15 Move, 0.2 Move, 0.25 Move, 0.3 Move, 0.35 Move, 0.4 Move, 0.45 Move, 0.7 Remove");
	}

	static GameObject Acid()
	{
		GameObject acid = Prefab(Make("Acid", null, 0, 0, "SkillEnemy"));
		// Unlike the other projectiles, Acid gets a Rigidbody2D, and its xForce is negative.
		acid.AddComponent<Rigidbody2D>();
		Sprite(acid);
		Collider(acid, 0.4f, 0.4f, true);
		Add<SaibamenAxit>(acid, a =>
		{
			a.xForce = -350;
			a.damage = 10;
			a.isSkillOfEnemy = true;
			a.typeExplosion = 4;
		});
		return acid;
	}

	/// <summary>
	/// The beam grows from its parent, which it destroys; its end is a sibling.
	/// </summary>
	static GameObject Beam()
	{
		// Only the root is registered as a prefab. The end and the beam are its children at the
		// origin, and the root's transform becomes origionPosition.
		GameObject root = Prefab(Make("BeamSkill"));
		GameObject end = Make("BeamEnd", root);
		Sprite(end);
		GameObject beam = Make("Beam", root, 0, 0, "Skill");
		Sprite(beam);
		Collider(beam, 1, 0.5f, true);
		Add<KameSkillObject>(beam, k =>
		{
			k.speed = 0.2f;
			k.maxSize = 10;
			k.damage = 30;
			k.typeExplosion = 1;
			k.origionPosition = root.transform;
			k.kameEnd = end;
		});
		return root;
	}

	static GameObject BodyPart()
	{
		GameObject part = Prefab(Make("BodyPart"));
		Sprite(part);
		Anim(part, "Fly", "Target: 0 MakelightingChargeSound");
		Add<BuuBodyPart>(part, b =>
		{
			b.damage = 20;
			b.timeBeforeExplosion = 1;
			b.typeExplosion = 2;
			b.speed = 6;
			b.deltaYPosition = 1;
		});
		return part;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Prefab(Make(name));
		Sprite(effect);
		effect.AddComponent<MyGameObject>();
		// Each effect plays once and fires Remove after half a second.
		Anim(effect, "Play", "Play: 0.5 Remove");
		return effect;
	}

	/// <summary>
	/// A hidden child effect that its own clip hides again once shown.
	/// </summary>
	static GameObject Shown<T>(string name, GameObject owner, float x, string clip) where T : MyGameObject
	{
		// The effect is made inactive under its owner, at world x and y -2.
		GameObject effect = Make(name, owner, x, -2, active: false);
		Sprite(effect);
		effect.AddComponent<T>();
		Anim(effect, "Show", clip);
		return effect;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		var g = new GameObject(name);
		// A null tag leaves the object's default tag in place.
		if (tag != null)
			g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		// Rotation and position are set after parenting. The position given is a world position,
		// so children's x and y are world coordinates, and identity local rotation makes a child
		// face the same way as its parent.
		g.transform.localRotation = Quaternion.identity;
		g.transform.position = new Vector3(x, y, 0);
		// Activation comes last, so an inactive object is still fully placed and parented.
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> setup) where T : Component
	{
		// setup runs right after AddComponent, before anything else is built, and the component is
		// returned for callers that keep it.
		T component = g.AddComponent<T>();
		setup(component);
		return component;
	}

	static GameObject Prefab(GameObject g)
	{
		prefabs.Add(g);
		return g;
	}

	static GameObject Panel(GameObject g)
	{
		panels.Add(g);
		return g;
	}

	static SpriteRenderer Sprite(GameObject g)
	{
		SpriteRenderer renderer = g.AddComponent<SpriteRenderer>();
		// The placeholder sprite takes the object's name, which is what status prints for panels.
		renderer.sprite = new Sprite(g.name);
		return renderer;
	}

	static Sprite[] Sprites(params string[] names)
	{
		return names.Select(n => new Sprite(n)).ToArray();
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Collider(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static void Anim(GameObject g, string defaultState, params string[] clips)
	{
		Animator animator = g.AddComponent<Animator>();
		animator.defaultState = defaultState;
		foreach (string clip in clips)
		{
			string[] parts = clip.Split(':');
			// "Show: 1 Hide" splits at ':' into the state Show and " 1 Hide". The comma list is
			// trimmed, and each event's words give time 1, method Hide and no argument, while "0.3
			// SumonDestroyableObject 0" gives the int argument 0. A third word that is not an
			// integer throws FormatException. A later clip with the same state name overwrites the
			// earlier one.
			animator.clips[parts[0]] = parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(e => e.Split(' '))
				.Select(w => new AnimationEvent
				{
					time = float.Parse(w[0], CultureInfo.InvariantCulture),
					functionName = w[1],
					parameter = w.Length > 2 ? (object)int.Parse(w[2]) : null
				}).ToArray();
		}
	}
}
