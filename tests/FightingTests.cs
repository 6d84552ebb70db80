// Tests of fighting: enemies, bullets, health, melee, knife, grenade, kill shot, kill trigger, police cars, ragdoll; then their rules.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the prison and city levels through text commands and checks the fighting results: health
/// values, animator parameters, time scale, which named objects exist, the kill counter and coins.
/// Each test starts from Play, which sets the level and mission and presses play. Later steps run
/// Do commands such as move and wait, then read state back through the helpers below. Every test
/// relies on GameTest's constructor to restore statics and reset the host first, since it sets
/// static selections and reads the shared time scale.
/// </summary>
public class FightingTests : GameTest
{
	static void Play(int level = 1, string scene = "prisonLevels")
	{
		// Integer division groups levels five to a mission: levels 1 to 5 give mission 1, level 6
		// gives (6 + 4) / 5 = 2, and level 11 gives 3.
		MissionSelection.MissionSelect = (level + 4) / 5;
		LevelSelection.LevelSelect = level;
		Load(scene);
		Do("GameManager btn_Play");
	}

	/// <summary>
	/// The absence checks below (Find(...) == null) go through this helper, unlike GameTest's Obj,
	/// whose First throws when no live object has the name.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static float Health(string name) { return Find(name).GetComponent<HealthManager>().currentHealth; }
	static Animator Anim(string name) { return Find(name).GetComponent<Animator>(); }
	static EnemyAI AI(string name) { return Find(name).GetComponent<EnemyAI>(); }
	/// <summary>
	/// Reads activeSelf, so it asks only about the child's own flag, and it needs the child to
	/// exist.
	/// </summary>
	static bool On(GameObject parent, string child) { return parent.transform.Find(child).gameObject.activeSelf; }

	[Fact]
	public void EnemiesPatrolChaseFightShootAndRetarget()
	{
		Play();
		float x = Find("Enemy1").transform.position.x;
		Do("wait 1");
		Assert.True(Find("Enemy1").GetComponent<NavMeshMovement>().enabled);
		Assert.NotEqual(x, Find("Enemy1").transform.position.x);
		Do("move Enemy1 0 0 20", "move Enemy2 4 0 30", "move Player 0 0 25", "wait 1");
		Assert.False(Find("Enemy1").GetComponent<NavMeshMovement>().enabled);
		Do("wait 5");
		// After five seconds of chasing, the fighter should have stopped between 1.3 and 1.5 units
		// from the player.
		Assert.InRange(AI("Enemy1").distanceFromPlayer, 1.3f, 1.5f);
		Assert.True(Anim("Enemy1").GetBool("fightMode"));
		Assert.Contains(new[] { "kickL", "kickR", "punchL", "punchR" }, t => Anim("Enemy1").GetBool(t));
		Assert.True(Anim("Enemy2").GetBool("shootMode") && Anim("Enemy2").GetBool("shoot"));
		string seen = "";
		// Samples 40 times at 0.2-second steps, covering 8 seconds: "-" while in FightIdle and "A"
		// otherwise. The pattern then needs an attack, a run of idle samples and another attack.
		for (int i = 0; i < 40; i++, Do("wait 0.2")) seen += Anim("Enemy1").GetCurrentAnimatorStateInfo(0).IsName("FightIdle") ? "-" : "A";
		Assert.Matches("A-+A", seen);
		Do("GameManager Transformation", "wait 4");
		Assert.Same(Find("basicRobot").transform, AI("Enemy1").target);
	}

	[Fact]
	public void BulletsHurtThePlayerAndEnemiesWithAHitReaction()
	{
		Play();
		Do("move Player 5 0 36", "wait 2", "Enemy2 Shoot", "wait 0.1");
		// A shot takes 10 from the player's 100.
		Assert.Equal(90f, Health("Player"));
		Assert.True(Anim("Player").GetBool("hitReactTrig"));
		Assert.Equal(2, Anim("Player").GetInteger("hitReaction"));
		// Puts Enemy1 halfway between the shooter and the player, so the next shot meets Enemy1
		// first: it loses 25 while the player stays at 90.
		Find("Enemy1").transform.position = (Find("Enemy2").transform.position + Find("Player").transform.position) / 2f;
		Do("Enemy2 Shoot", "wait 0.1");
		Assert.Equal(75f, Health("Enemy1"));
		Assert.Equal(90f, Health("Player"));
	}

	[Fact]
	public void HealthDeathsLasersSlowMotionAndBulletKills()
	{
		LevelSelection.LevelSelect = MissionSelection.MissionSelect = 1;
		Host.LoadScene("prisonLevels");
		// Loads by hand instead of through Play, so that Enemy1's AudioSource can be destroyed,
		// with a frame run before play is pressed.
		Object.Destroy(Find("Enemy1").GetComponent<AudioSource>());
		Host.Frame();
		Do("GameManager btn_Play");
		Do("move Player 6 0 0");
		Assert.True(Find("LaserPanel") != null && Time.timeScale == 0f);
		Do("GameManager laser_panel_false", "move Player 0 0 0", "move Player 6 0 0");
		Assert.True(Find("LaserPanel") == null && Time.timeScale == 1f);
		// Crossing the laser again after closing the panel costs the player 20.
		Assert.Equal(80f, Health("Player"));
		Do("move Player 0 0 0", "move Player 6 0 6");
		Assert.Equal(0.2f, Time.timeScale);
		Do("move Player 0 0 0");
		Assert.Equal(1f, Time.timeScale);
		Find("Enemy1").transform.position = Find("bulletSpawn").transform.position + Vector3.down;
		Do("Enemy2 Shoot");
		GameObject dead = Find("Enemy1");
		Assert.Equal(0f, dead.GetComponent<HealthManager>().currentHealth);
		// The counter reads one of two targets killed, and the kill is worth 50 in the CashPref
		// coins.
		Assert.Equal("1/2", Text("targetText"));
		Assert.Equal(50, Coins);
		Assert.True(dead.CompareTag("Untagged") && dead.GetComponent<Rigidbody>().isKinematic && dead.GetComponent<CapsuleCollider>() == null);
		Assert.False(dead.GetComponent<EnemyAI>().enabled || dead.GetComponent<NavMeshMovement>().enabled || dead.GetComponent<bl_MiniMapItem>().onMap);
		// Damaging the already dead enemy again must not count the kill twice: the counter and
		// coins stay the same.
		Do("Enemy1 ApplyDamage 100");
		Assert.Equal("1/2", Text("targetText"));
		Assert.Equal(50, Coins);
	}

	[Fact]
	public void MeleeEventsArmHandsAndFeet()
	{
		Play();
		Do("move Enemy1 0 0 20", "move Player -0.9 0 20");
		Assert.Equal(100f, Health("Enemy1"));
		// The player first steps away, enables its damage and drops Enemy1 to 5 health, then moves
		// back into reach, so a single contact finishes it.
		Do("move Player -3 0 20", "Player EnableDamage true", "Enemy1 ApplyDamage 95", "move Player -0.9 0 20", "wait 0.1");
		Assert.True(Health("Enemy1") <= 0f);
		Assert.Equal(1, Anim("Enemy1").GetInteger("deathMode"));
		Assert.Same(Find("Enemy1"), Find("RightHand").GetComponent<Damage>().collidedObject);
		// The roles are reversed: Enemy2's hits take 20 from the player while Enemy2 stays
		// untouched.
		Do("Player EnableDamage false", "Enemy2 EnableDamage true", "move Enemy2 10 0 10", "move Player 10 0 10.2");
		Assert.Equal(80f, Health("Player"));
		Assert.Equal(100f, Health("Enemy2"));
	}

	[Fact]
	public void KnifePickUpPanelsAttackAndKill()
	{
		Play();
		Do("Player playLevel2tounlockKnife");
		Assert.True(Find("knifePanelforLevel1") != null && Time.timeScale == 0f);
		Do("Player playLevel2tounlockKnife_backBtn", "Player knife_panel_btn");
		Assert.True(Find("knife_collect_btnClick_panel") != null && Find("knifePanelforLevel1") == null);
		Do("Player knife_panel_btn_back", "move Player -6 0 0");
		Assert.True(Find("knife") != null && Find("knife_attack_btn") != null && Find("KnifePickup") == null);
		Do("Player knifeAttackAnim");
		Assert.True(Anim("Player").GetBool("knife_Attack"));
		Do("move Enemy1 0 0 20", "move Player 0 0 19", "wait 1");
		Assert.False(Anim("Player").GetBool("knife_Attack"));
		Assert.Equal(0f, Health("Enemy1"));
		Assert.Equal(Find("Enemy1").transform.position, Find("bloodparticle(Clone)").transform.position);
		Assert.True(Find("bloodparticle(Clone)").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void GrenadeLockedThenThrownAndBlasting()
	{
		// Level 2 still falls in mission 1 ((2 + 4) / 5 = 1), and the grenade is locked there.
		Play(2);
		Do("Player GernadeAttacklevel3");
		Assert.True(Find("gernadePanel") != null && Time.timeScale == 0f);
		Assert.Equal("Play level 3 to unlock Grenade", Text("GrenadePanelText"));
		Do("Player GernadeAttacklevel3backBtn");
		Play(3);
		Assert.True(Find("gernade_video_button") != null && Find("gernadeButtonlvl1") == null);
		Do("move Enemy2 80 0 7.5", "Player gernadeAnim_true", "Player throwgrenade");
		Assert.True(Anim("Player").GetBool("gernade_throw"));
		// At 2 seconds the grenade has not yet hurt anyone; by 3 seconds it is gone, an explosion
		// exists and Enemy2 is dead.
		Do("wait 2");
		Assert.False(Anim("Player").GetBool("gernade_throw"));
		Assert.Equal(100f, Health("Enemy2"));
		Do("wait 1");
		Assert.Null(Find("Grenade(Clone)"));
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.True(Health("Enemy2") <= 0f && Health("Player") == 100f);
	}

	[Fact]
	public void KillShotSlowsTimeAndSwitchesToTheActionCameras()
	{
		Play();
		Do("move Enemy1 0 0 20", "move Player 0 0 17");
		// Reaching the kill-shot spot scales time to 0.3 and hides the main camera and gameplay
		// bar.
		Assert.True(killShot.KillShotGoing && Time.timeScale == 0.3f);
		Assert.True(Find("MainCamera") == null && Find("gamePlayBar") == null && On(Find("webShot"), "ActionCamera"));
		Do("Player EnableDamage true", "move Player 0 0 19.2", "wait 0.1", "webShot SwitchCamera");
		Assert.True(On(Find("Enemy1"), "ActionCamera") && !On(Find("webShot"), "ActionCamera"));
		Do("Enemy1 NormalizeTime");
		Assert.True(!killShot.KillShotGoing && Time.timeScale == 1f && !On(Find("Enemy1"), "ActionCamera"));
		Assert.True(Find("MainCamera") != null && Find("gamePlayBar") != null);
	}

	[Fact]
	public void TriggerKillsEveryEnemyWhenThePlayerEnters()
	{
		Play();
		Do("move Player -6 0 6", "wait 0.1");
		Assert.True(Health("Enemy1") == 0f && Health("Enemy2") == 0f);
		Assert.Equal("2/2", Text("targetText"));
	}

	[Fact]
	public void PoliceCarsChaseStopReleaseOfficersAndBurn()
	{
		// Level 6 is the first level of mission 2.
		Play(6, "cityLevels");
		GameObject car = Find("PoliceCar");
		Do("move Player 0 0 21", "wait 0.5");
		Assert.True(car.transform.position.z < 29.5f && Find("Officer1") == null && Find("Wheel1").GetComponent<ObjectRotation>().canMove);
		Do("wait 1.5");
		Assert.True(car.GetComponent<EnemyCarAI>().isStopped && Find("Officer1") != null && Find("Officer2") != null);
		Assert.False(Find("Wheel1").GetComponent<ObjectRotation>().canMove);
		// Places the player 2 units short of the car's current z.
		Do("move Player 0 0 " + (car.transform.position.z - 2f), "wait 0.1");
		Assert.True(HitCheck.hittingEnemy);
		Do("move Player 0 0 10", "wait 0.1");
		Assert.False(HitCheck.hittingEnemy);
		float z = car.transform.position.z;
		// Timeline from the Destroy call: fire by 1 s, explosion by 3.1 s, the car still present
		// at 7.9 s and gone by 8.2 s.
		Do("PoliceCar Destroy Player", "wait 1");
		Assert.True(car.GetComponent<CarDestruction>().isDestroyed && car.transform.position.z > z + 0.2f);
		Assert.Same(car.transform, Find("Fire(Clone)").transform.parent);
		Do("wait 2.1");
		Assert.Same(car.transform, Find("Explosion(Clone)").transform.parent);
		Do("wait 4.8");
		Assert.NotNull(Find("PoliceCar"));
		Do("wait 0.3");
		Assert.Null(Find("PoliceCar"));
	}

	[Fact]
	public void RagdollOnAndOff()
	{
		Play();
		GameObject body = Find("Ragdoll");
		Do("Ragdoll RagdollStatus true", "wait 1");
		Assert.False(body.GetComponent<Animator>().enabled || body.GetComponent<CapsuleCollider>().enabled || Get<Rigidbody>("Bone").isKinematic);
		Assert.True(body.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0f, body.transform.position.y);
		// The bone settles at 0.15 (to three decimals) while the body itself stays at height 0.
		Assert.Equal(0.15f, Find("Bone").transform.position.y, 3);
		Do("Ragdoll RagdollStatus false", "wait 1");
		Assert.True(body.GetComponent<Animator>().enabled && body.GetComponent<CapsuleCollider>().enabled && Get<Rigidbody>("Bone").isKinematic);
		Assert.False(body.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0f, body.transform.position.y);
	}

	[Fact]
	public void EnemyRangesDependOnBehaviour()
	{
		Play();
		// Each step puts the two enemies at the same offset on different axes. At 8.5 only Enemy1
		// navigates and Enemy2 does not shoot. At 5 Enemy1 stops without fighting while Enemy2
		// shoots. At 1 Enemy1 fights and its agent stops. At 11 both navigate again.
		Do("move Enemy1 0 0 -8.5", "move Enemy2 -8.5 0 0");
		Assert.True(Get<NavMeshMovement>("Enemy1").enabled && !Get<NavMeshMovement>("Enemy2").enabled && !AI("Enemy2").isShooting);
		Do("move Enemy1 0 0 -5", "move Enemy2 -5 0 0");
		Assert.True(!Get<NavMeshMovement>("Enemy1").enabled && !Anim("Enemy1").GetBool("fightMode"));
		Assert.True(Anim("Enemy2").GetBool("shootMode") && AI("Enemy2").isShooting);
		Do("move Enemy1 0 0 -1");
		Assert.True(Anim("Enemy1").GetBool("fightMode") && Get<UnityEngine.AI.NavMeshAgent>("Enemy1").isStopped);
		Do("move Enemy1 0 0 -11", "move Enemy2 -11 0 0");
		Assert.True(Get<NavMeshMovement>("Enemy1").enabled && Get<NavMeshMovement>("Enemy2").enabled);
		Assert.False(Anim("Enemy1").GetBool("fightMode") || Anim("Enemy2").GetBool("shootMode"));
	}

	[Fact]
	public void ShootDelayDependsOnLevel()
	{
		// Each level sets a shoot delay just under its listed value: 20 at level 2 down to 5 at
		// level 5.
		foreach ((int level, float delay) in new[] { (2, 20f), (3, 15f), (4, 10f), (5, 5f) })
		{
			Play(level);
			Assert.InRange(AI("Enemy2").shootDelay, delay - 0.5f, delay);
		}
		// After the last Play (level 5, delay about 5 s), a shot at 3.5 s does no harm but one at
		// 7.5 s takes 10. The delay then counts again from between 4.5 and 5.
		Do("move Player 165 0 36", "wait 3.5", "Enemy2 Shoot", "wait 0.1");
		Assert.Equal(100f, Health("Player"));
		Do("wait 4", "Enemy2 Shoot", "wait 0.1");
		Assert.Equal(90f, Health("Player"));
		Assert.InRange(AI("Enemy2").shootDelay, 4.5f, 5f);
	}

	[Fact]
	public void BulletDamageDependsOnLevelBandAndForm()
	{
		Play();
		Do("move Player 5 0 36", "wait 2");
		// Health is cumulative across rows, so the losses are 5, 8, 8 and then 10 once the player
		// is no longer a robot.
		foreach ((int level, bool robot, float health) in new[] { (10, true, 95f), (11, true, 87f), (20, true, 79f), (20, false, 69f) })
		{
			LevelSelection.LevelSelect = level;
			RobotTransformation.isTransformed = robot;
			Do("Enemy2 Shoot", "wait 0.1");
			Assert.Equal(health, Health("Player"));
		}
	}

	[Fact]
	public void BlastKillsOnlyWithinItsRadius()
	{
		Play(3);
		Do("Player throwgrenade", "wait 2.5");
		Vector3 at = Find("Grenade(Clone)").transform.position;
		// Enemy1 stands 5.3 units and Enemy2 5.7 units from the grenade, so the blast radius the
		// test expects lies between the two.
		Find("Enemy1").transform.position = at + new Vector3(0f, 0f, 5.3f);
		Find("Enemy2").transform.position = at + new Vector3(5.7f, 0f, 0f);
		Do("Grenade(Clone) Explode");
		Assert.True(Health("Enemy1") <= 0f && Health("Enemy2") == 100f && Health("Player") == 100f);
	}

	[Fact]
	public void KillShotOnlyOncePerEnemy()
	{
		Play();
		// A kill shot is triggered, ended, then approached again from 10 units back; the second
		// approach must not repeat it. A different enemy still triggers its own.
		Do("move Enemy1 0 0 20", "move Player 0 0 17", "Enemy1 NormalizeTime", "move Player 0 0 10", "move Player 0 0 17");
		Assert.True(!killShot.KillShotGoing && Time.timeScale == 1f);
		Do("move Enemy2 3 0 20", "move Player 3 0 17");
		Assert.True(killShot.KillShotGoing && Time.timeScale == 0.3f);
	}
}
