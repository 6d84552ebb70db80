// Scenes 5 and 6 of the start, the prison and city levels: game manager, player and robot, cameras, HUD and dialogs, five level groups.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

public static class LevelScenes
{
	/// <summary>
	/// Both levels share Level. The city flag swaps the prison's patrolling enemies for police cars
	/// with officers, adds the player's HitCollider, and picks the city environment and level
	/// description.
	/// </summary>
	public static void Prison() { Level(false); }
	public static void City() { Level(true); }

	/// <summary>
	/// Each effect is a Host prefab given a ParticleSystem, so scripts can spawn it.
	/// </summary>
	static GameObject Fx(string name) { GameObject p = Host.Prefab(name); p.With<ParticleSystem>(); return p; }

	// A child with its own kinematic body and a small trigger, so what it touches is its own (hands, feet, knife, shot);
	// hands and feet stay inside their body's box, so rays and bullets hit the body.
	static GameObject Part(string name, GameObject parent, float x, float y, float z, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.localPosition = new Vector3(x, y, z);
		go.With<Rigidbody>(r => r.isKinematic = true);
		go.Box<SphereCollider>(true).radius = 0.2f;
		return go;
	}

	/// <summary>
	/// Shared by the player, robot, enemies and ragdoll; the tag may be null, as for the ragdoll.
	/// The capsule centre is lifted one unit so the capsule rises from the feet rather than being
	/// centred on them.
	/// </summary>
	static GameObject Body(string name, GameObject parent, string tag, bool active = true)
	{
		GameObject go = Obj(name, parent, active, tag);
		go.With<Animator>();
		go.With<AudioSource>();
		go.With<Rigidbody>();
		go.Box<CapsuleCollider>().center = Vector3.up;
		go.With<ThirdPersonCharacter>();
		return go;
	}

	/// <summary>
	/// The behaviour value tells HealthManager whether this body is an enemy or the player; each
	/// body gets its own death clip.
	/// </summary>
	static HealthManager Health(GameObject go, bool enemy)
	{
		return go.With<HealthManager>(h =>
		{
			h.behaviour = enemy ? HealthManager.BehaviourAction.enemy : HealthManager.BehaviourAction.player;
			h.deathSound = Clip("death");
		});
	}

	static GameObject Enemy(string name, GameObject parent, float x, float z, bool shooter, GameObject bullet, GameObject flash, bool active = true, float patrol = 0f)
	{
		GameObject e = Body(name, parent, "Enemy", active).At(x, 0f, z);
		// Only fighters get kick and punch states; shooters keep the animator's defaults.
		if (!shooter)
		{
			Animator anim = e.GetComponent<Animator>();
			anim.defaultState = "FightIdle";
			anim.AddState("kickL", "KickLeft", 1f);
			anim.AddState("kickR", "KickRight", 1f);
			anim.AddState("punchL", "PunchLeft", 0.6f);
			anim.AddState("punchR", "PunchRight", 0.6f);
		}
		e.With<NavMeshAgent>();
		e.With<bl_MiniMapItem>();
		// A zero patrol gives no points. Otherwise there are two points at x - patrol and x +
		// patrol on the enemy's z: Enemy1 of group 2, at x 35 and z 25 with patrol 3, walks
		// between (32, 0, 25) and (38, 0, 25). The points are siblings under the level root, not
		// children of the moving enemy.
		e.With<NavMeshMovement>(m => m.points = patrol == 0f ? new Transform[0]
			: new[] { Obj(name + "Patrol1", parent).At(x - patrol, 0f, z).transform, Obj(name + "Patrol2", parent).At(x + patrol, 0f, z).transform });
		Obj("ActionCamera", e, false).With<Camera>();
		GameObject gun = Obj("shootGun", e);
		// The gun has no offset, so bulletSpawn sits 1.4 up and 1 forward of the enemy's origin.
		Obj("bulletSpawn", gun).transform.localPosition = new Vector3(0f, 1.4f, 1f);
		// The foot's Damage is marked with source "foot"; the hand keeps the default source.
		Part("Hand", e, 0.25f, 1.2f, 0.1f).With<Damage>();
		Part("Foot", e, -0.2f, 0.4f, 0.1f).With<Damage>(d => d.source = "foot");
		Health(e, true);
		e.With<EnemyAI>(a =>
		{
			a.enemyMesh = Obj("EnemyMesh", e).With<MeshRenderer>();
			a.shootGun = gun;
			a.bulletPrefab = bullet;
			a.ShootParticle = flash;
			a.shootSound = Clip("shoot");
			// shooter picks Shooting or Fighting; bullet and flash are prefabs shared by every
			// enemy of the level.
			a.enemyBehaviour = shooter ? EnemyAI.EnemyBehaviour.Shooting : EnemyAI.EnemyBehaviour.Fighting;
		});
		return e;
	}

	// A trigger with a mesh and a mini-map icon: the keys and doors the player collects.
	static GameObject Item(string name, GameObject parent, float x, float z, string tag)
	{
		// Items start inactive, one unit above the ground.
		GameObject go = Obj(name, parent, false, tag).At(x, 1f, z);
		go.Box<BoxCollider>(true);
		go.With<MeshRenderer>();
		go.With<bl_MiniMapItem>();
		return go;
	}

	static GameObject Zone(string name, GameObject parent, float x, float z, string tag = null)
	{
		// Zones are active triggers, tagged for what the player meets there; an untagged zone acts
		// only through its script.
		GameObject go = Obj(name, parent, true, tag).At(x, 1f, z);
		go.Box<BoxCollider>(true);
		return go;
	}

	static void Level(bool city)
	{
		// A 400 by 400 box, one unit thick and centred at y -0.5, so its top is at y 0, where
		// spawns and bodies stand.
		Obj("Ground").At(0f, -0.5f, 0f).Box<BoxCollider>().size = new Vector3(400f, 1f, 400f);
		Light sun = Obj("directionallight").With<Light>();
		GameObject particles = Fx("Particles"), flash = Fx("ShootParticle"), explosion = Fx("Explosion"), fire = Fx("Fire");
		GameObject bullet = Host.Prefab("Bullet");
		bullet.tag = "Bullet";
		// Bullets are small triggers, so they pass through and report hits rather than bouncing.
		bullet.Box<SphereCollider>(true).radius = 0.1f;
		bullet.With<BulletScript>(b => { b.hitParticles = particles; b.rayLength = 60f; b.palyerDamage = 10f; b.enemyDamage = 25f; });
		GameObject grenade = Host.Prefab("Grenade");
		// The grenade's sphere is solid and its body is not kinematic, so it falls and rolls.
		grenade.With<Rigidbody>();
		grenade.Box<SphereCollider>().radius = 0.1f;
		grenade.With<GrenadeFunctionality>(g => g.ExplosionEffect = explosion);

		// Level groups: level n uses entry (n - 1) % 5, each with its own spawn point, 40 m apart.
		GameObject[] spawns = new GameObject[5], roots = new GameObject[5], keys = new GameObject[5], doors = new GameObject[5];
		// Stays all null in the prison, where no car is built; the loop that gives cars their
		// target skips the nulls.
		EnemyCarAI[] cars = new EnemyCarAI[5];
		for (int i = 0; i < 5; i++)
		{
			// Groups sit 40 apart on x. The third group (i = 2) has its spawn at (80, 0, 0), key
			// at (80, 1, 6), door at (80, 1, -6) and knife pickup at (74, 1, 0).
			float x = 40f * i;
			spawns[i] = Obj("SpawnPoint" + (i + 1)).At(x, 0f, 0f);
			// Roots start inactive, so nothing in a group is active in hierarchy until its root is
			// activated.
			GameObject root = roots[i] = Obj("Level" + (i + 1), null, false);
			keys[i] = Item("Key", root, x, 6f, "key");
			Obj("KeyGlow", keys[i]);
			doors[i] = Item("Door", root, x, -6f, "destination");
			Zone("KnifePickup", root, x - 6f, 0f, "knife");
			Zone("LaserLight", root, x + 6f, 0f, "healthlight");
			Zone("SlowMotionZone", root, x + 6f, 6f, "slowMotion");
			Zone("DestroyEnemyTrigger", root, x - 6f, 6f).With<DestroyEnemyOnColl>();
			if (!city)
			{
				Enemy("Enemy1", root, x - 5f, 25f, false, bullet, flash, true, 3f);
				Enemy("Enemy2", root, x + 5f, 30f, true, bullet, flash, true, 3f);
				// continue skips the car block, so each prison group holds one fighter and one
				// shooter, each patrolling three units either way.
				continue;
			}
			GameObject car = Obj("PoliceCar", root, true, "EnemyCar").At(x, 0f, 30f);
			// A 2 by 1.5 by 4 box lifted 0.75, so its bottom rests on the ground.
			BoxCollider shell = car.Box<BoxCollider>();
			shell.size = new Vector3(2f, 1.5f, 4f);
			shell.center = new Vector3(0f, 0.75f, 0f);
			car.With<Rigidbody>(r => r.mass = 100f);
			car.With<NavMeshAgent>(a => a.speed = 1f);
			car.With<NavMeshMovement>();
			car.With<CarDestruction>(c => { c.Explosion = explosion; c.Fire = fire; });
			// Four wheels, each spinning about x at speed 360.
			for (int w = 1; w <= 4; w++) Obj("Wheel" + w, car).With<ObjectRotation>(r => { r.speed = 360f; r.x = true; });
			cars[i] = car.With<EnemyCarAI>(a =>
			{
				a.attackRange = 8f;
				// The officers are inactive children of the car: a fighter 2 to the left and a
				// shooter 2 to the right, at the car's z.
				a.policeOfficers = new[] { Enemy("Officer1", car, x - 2f, 30f, false, bullet, flash, false), Enemy("Officer2", car, x + 2f, 30f, true, bullet, flash, false) };
			});
		}
		// An untagged body off to the side at (-20, 0, -20), with a free Bone rigidbody for
		// RagdollEffect.
		GameObject ragdoll = Body("Ragdoll", null, null).At(-20f, 0f, -20f);
		GameObject bone = Obj("Bone", ragdoll);
		bone.transform.localPosition = new Vector3(0f, 1.5f, 0f);
		bone.With<Rigidbody>();
		bone.Box<BoxCollider>().size = Vector3.one * 0.3f;
		ragdoll.With<RagdollEffect>();

		// HUD, gameplay buttons (shown and hidden as one bar) and the panels.
		GameObject hud = Obj("gamePlayBar", null, false), bar = Obj("gameButtons", null, false);
		Text timeText = Label("timeText", hud), targetText = Label("targetText", hud), coinsText = Label("coinsText", hud);
		Image health = Obj("healthProgress", hud).With<Image>();
		// Buttons become children of the bar and stay off unless on is passed; only the
		// transformation, laser and health buttons start on.
		GameObject B(string n, bool on = false) { return Btn(n, bar, on).gameObject; }
		GameObject P(string n) { return Obj(n, null, false); }
		GameObject transformBtn = B("transformationBtn", true), gunBtn = B("lvl1_2_gun_btn"), firingBtn = B("firing_btn"), knifeBtn = B("knife_btn"),
			knifeLvl1Btn = B("knife_button_level1"), knifeAttackBtn = B("knife_attack_btn"), grenadeLvl1Btn = B("gernadeButtonlvl1"),
			grenadeVideoBtn = B("gernade_video_button"), jumpBtn = B("jumpbtn"), rewardedJumpBtn = B("rewarded_jump_button"),
			prisonerBtn = B("prisonertransformationBtn"), powersBtn = B("AdditionalMonsterPanelButton"), laserBtn = B("LaserLight_btn", true), healthBtn = B("health_btn", true);
		Image stamina = Obj("StaminaBar", bar).With<Image>();
		// The mission statement starts active, unlike the other panels and dialogs.
		GameObject laserPanel = P("LaserPanel"), grenadePanel = P("gernadePanel"), statement = Obj("missionStatementDialogue"), success = P("successDialogue"), gameOver = P("gameOverDialogue");
		Btn("btn_Play", statement);

		// The player: body, mesh, cameras, hands and feet, knife, gun, shot and grenade hand.
		GameObject player = Body("Player", null, "Player");
		// The same Material instance goes to BodyMesh and to GameSetup.playerMaterial, so both
		// refer to one object.
		Material skin = new Material();
		Obj("BodyMesh", player).With<MeshRenderer>().material = skin;
		Obj("ActionCam", player, false).With<Camera>();
		player.With<AnimationEvents>();
		player.With<CharacterPlay>(c => c.collectionSound = Clip("collect"));
		Part("LeftHand", player, -0.25f, 1.2f, 0.1f).With<Damage>();
		Part("RightHand", player, 0.25f, 1.2f, 0.1f).With<Damage>();
		Part("LeftFoot", player, -0.2f, 0.4f, 0.1f).With<Damage>(d => d.source = "foot");
		Part("RightFoot", player, 0.2f, 0.4f, 0.1f).With<Damage>(d => d.source = "foot");
		GameObject knife = Part("knife", player, 0.3f, 1.2f, 0.6f, false);
		knife.With<Decrease_Enemy_Health_on_knife>(k => k.bloodparticle = Host.Prefab("bloodparticle").With<ParticleSystem>());
		// The shot is a Damage part with source "webShot"; it carries its own inactive
		// ActionCamera and a killShot check of at most 5 units.
		GameObject shot = Part("webShot", player, 0f, 1.2f, 0.2f);
		shot.With<Damage>(d => d.source = "webShot");
		Obj("ActionCamera", shot, false).With<Camera>();
		shot.With<killShot>(k => k.maxCheckDistance = 5f);
		GameObject gun = Obj("gun", player);
		gun.transform.localPosition = new Vector3(0.3f, 1.2f, 0.3f);
		var gunhandler = gun.With<HWRWeaponSystem.GunHanddle>(g => { g.bulletPrefab = bullet; g.muzzle = Obj("muzzle", gun).transform; });
		// The muzzle is created at the gun's local origin, so it is pushed half a unit forward
		// after wiring.
		gunhandler.muzzle.localPosition = new Vector3(0f, 0f, 0.5f);
		GameObject hand = Obj("grenadeSpawn", player);
		hand.transform.localPosition = new Vector3(0.3f, 1.6f, 0.8f);
		// jagha gets the player's transform, and the throw force is 10.
		ThrowGrenade thrower = hand.With<ThrowGrenade>(t => { t.GrenadePrefab = grenade; t.jagha = player.transform; t.ThrowForce = 10f; });
		// The cars were built before the player existed, so they only get their target here.
		foreach (EnemyCarAI c in cars) if (c != null) c.target = player.transform;
		// City only: a HitCheck part, itself tagged Player.
		if (city) Part("HitCollider", player, 0f, 0.5f, 0.3f).With<HitCheck>().tag = "Player";
		HealthManager playerHealth = Health(player, false);
		// The player and the robot share one health image, laser panel and laser button.
		playerHealth.healthProgress = health;
		playerHealth.LaserLightPanel = laserPanel;
		playerHealth.LaserLight_btn = laserBtn;
		// Fill runs after the explicit wiring, so it only adds placeholders for public fields that
		// are still unset.
		KnifeAttack knifeAttack = player.With<KnifeAttack>(k =>
		{
			k.knifeAttackBtn = knifeAttackBtn;
			k.knife = knife;
			k.gun = gun;
			k.knifeVideoButtonlvl1 = knifeLvl1Btn;
			k.knifeVideoButton = knifeBtn;
			k.firing_btn = firingBtn;
			k.gun_btn = gunBtn;
		}).Fill();
		player.With<GernadeAttack>(g =>
		{
			g.gernadePanel = grenadePanel;
			g.gernade_btn_lvl1 = grenadeLvl1Btn;
			g.gernade_video_button = grenadeVideoBtn;
			g.TG = thrower;
			g.grenadeThrowDuration = 1.5f;
			g.GrenadePanelText = Label("GrenadePanelText", grenadePanel);
		});

		// The robot (inactive until the transformation) and the body shown while changing.
		GameObject robot = Body("basicRobot", null, "Player", false);
		Obj("ActionCam", robot, false).With<Camera>();
		robot.With<AnimationEvents>();
		Part("RobotHand", robot, 0.25f, 1.4f, 0.1f).With<Damage>();
		Part("RobotFoot", robot, 0.2f, 0.4f, 0.1f).With<Damage>(d => d.source = "foot");
		GameObject stomp = Obj("collider_to_destroy_Enemy", robot);
		stomp.With<Rigidbody>(r => r.isKinematic = true);
		stomp.Box<CapsuleCollider>(true);
		HealthManager robotHealth = Health(robot, false);
		robotHealth.healthProgress = health;
		robotHealth.LaserLightPanel = laserPanel;
		robotHealth.LaserLight_btn = laserBtn;
		GameObject transition = Obj("transCharacter", null, false);
		transition.With<Animator>();

		// MainCamera is a tagged child of PlayerCamera. The shake on Pivot starts disabled and
		// moves the main camera's transform.
		GameObject cam = Obj("PlayerCamera");
		GameObject mainCamera = Obj("MainCamera", cam, true, "MainCamera");
		mainCamera.With<Camera>();
		Obj("Pivot", cam).With<CameraShake>(s => { s.camTransform = mainCamera.transform; s.enabled = false; });
		// Several objects are named ActionCamera (one per enemy, the shot's and this one), so name
		// lookups such as Commands' Find can land on any of them.
		Obj("ActionCamera", null, false).With<Camera>();

		GameObject gm = Obj("GameManager");
		gm.With<AudioSource>();
		// Both stores live on GameManager. The PELDERIX one goes to GameSetup and
		// RobotTransformation, and the GSS one goes to the rewarded-video scripts.
		PELDERIXInAppPurchases pelderix = MainMenuScene.Store<PELDERIXInAppPurchases>(gm);
		GSSInAppPurchases gss = MainMenuScene.Store<GSSInAppPurchases>(gm);
		gm.With<GamePlay>(p =>
		{
			p.levelDiscription = city ? GamePlay.LevelDiscription.City : GamePlay.LevelDiscription.Prison;
			// InstText is an inactive label at the scene root, handed over as its GameObject.
			p.InstText = Label("InstText", null, "", false).gameObject;
			p.keys = keys;
			p.destinations = doors;
		});
		GameSetup setup = gm.With<GameSetup>(s =>
		{
			s.gamePlayBar = hud;
			s.Playerhulk = robot;
			s.directionallight = sun.gameObject;
			s.missionStatementDialogue = statement;
			s.levelNoText = Label("levelNoText", statement);
			s.missionStatement = Label("missionStatement", statement);
			s.successDialogue = success;
			s.successCoinText = Label("successCoinText", success);
			s.levelCompletetext = Label("levelCompletetext", success);
			s.gameOverDialogue = gameOver;
			s.levelfailtext = Label("levelfailtext", gameOver);
			s.pauseButton = Btn("pauseButton", null, false).gameObject;
			s.controls = P("controls");
			// controls and pauseButton are assigned just above, so this list holds them rather
			// than nulls; moving this line up would leave null entries.
			s.GamePlayObjects = new[] { hud, bar, s.controls, s.pauseButton };
			s.otherUIObjects = new[] { Obj("hints") };
			s.swipeSprite = P("swipeSprite");
			s.NewFeaturesSprites = new[] { P("NewFeature1"), P("NewFeature2"), P("NewFeature3") };
			s.lvl1_2_gun_btn = gunBtn;
			s.firing_btn = firingBtn;
			s.knife_btn = knifeBtn;
			s.knife_attack_btn = knifeAttackBtn;
			s.timeText = timeText;
			s.targetText = targetText;
			s.cashTexts = new[] { coinsText };
			s.healthProgress = health;
			s.maxTime = 60f;
			s.playerTextures = new Texture[8];
			// Eight textures, Player1 to Player8, the same count as the selection scene's eight
			// players.
			for (int i = 0; i < 8; i++) s.playerTextures[i] = new Texture { name = "Player" + (i + 1) };
			s.playerMaterial = skin;
			s.env = Host.Prefab(city ? "CityEnviornment" : "PrisonEnviornment");
			s.PlayerCam = cam;
			s.PlayerSpawnPoints = spawns;
			s.Levels = roots;
			s.player = player;
			s.pelderixInApp = pelderix;
			s.gunhandler = gunhandler;
			// The cutscene is built here with this level's main camera.
			s.cutscene = TutorialScenes.Cutscene(mainCamera);
		}).Fill();
		gm.With<FightingSystem>();
		gm.With<JoystickEvent>();
		RobotTransformation rt = gm.With<RobotTransformation>(r =>
		{
			r.basicCharacter = player;
			r.basicRobot = robot;
			r.transCharacter = transition;
			r.jumpbtn = jumpBtn;
			r.rewarded_jump_button = rewardedJumpBtn;
			// The knife, grenade, firing and gun buttons are the same objects given to KnifeAttack
			// and GameSetup, so all these scripts act on one object per button.
			r.prisoner_knifeAttack_btn = knifeAttackBtn;
			r.prisoner_knife = knife;
			r.video_knife_button = knifeBtn;
			r.knife_button_level1 = knifeLvl1Btn;
			r.gernadeButtonlvl1 = grenadeLvl1Btn;
			r.gernade_video_button = grenadeVideoBtn;
			r.firing_btn = firingBtn;
			r.AdditionalMonsterPanelButton = powersBtn;
			r.gun_enable_btn = gunBtn;
			r.transformationBtn = transformBtn;
			r.prisonertransformationBtn = prisonerBtn;
			r.StaminaBar = stamina;
			r.hulk_panel = P("hulk_panel");
			r.pelderixInApp = pelderix;
		});
		// Each rewarded script gets the RobotTransformation as Rb; the hulk video sits on the
		// robot, and the others sit on GameManager.
		Hulk_rewarded_video hulk = robot.With<Hulk_rewarded_video>(h => { h.JumPanel = P("JumPanel"); h.rewarded_jump_button = rewardedJumpBtn; h.gssInApp = gss; h.Rb = rt; });
		LaserRewardedVideo laser = gm.With<LaserRewardedVideo>(l => { l.Laser_light_btn = laserBtn; l.LaserPanel = laserPanel; l.gssInApp = gss; l.Rb = rt; });
		HealthRewardedVideo healthVideo = gm.With<HealthRewardedVideo>(h => { h.healthpanel = P("healthpanel"); h.health_btn = healthBtn; h.gssInApp = gss; h.Rb = rt; });
		TimerRewardedVideo timer = gm.With<TimerRewardedVideo>(t => { t.gameSetup = setup; t.increase_timer_panel = P("increase_timer_panel"); t.Rb = rt; });
		gm.With<Additional_monster_powers>(a => a.AdditionalMonsterPowerPanel = P("AdditionalMonsterPowerPanel"));
		// HandlingRewarded stores the instances returned above, so it must be added after all of
		// them.
		gm.With<HandlingRewarded>(h => { h.LRV = laser; h.Rb = rt; h.Hrv = hulk; h.HealthRV = healthVideo; h.trv = timer; h.KA = knifeAttack; h.GS = setup; });
		// Controls, follow cameras, effects and the hand IK target come last, once the player
		// exists.
		TutorialScenes.Extras(player);
	}
}
