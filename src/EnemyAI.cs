/*
 * Runs a per-enemy state machine that only acts while the enemy's mesh is visible to some camera.
 * Each frame Update measures the distance to the "Player"-tagged object. Beyond lookAtRange, the
 * enemy drops its fight or shoot animator flags and hands movement back to the NavMeshMovement
 * component. Inside chaseRange but outside attackRange, it chases with its NavMeshAgent. Inside
 * attackRange, it stops and calls Attack, which paces melee triggers or the "shoot" trigger. Shoot
 * spawns bullets once the per-level shootDelay countdown expires. The public string methods flip
 * damage and hit flags.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	public enum EnemyBehaviour
	{
		Shooting,
		Fighting
	};
	public Transform target;
	public float lookAtRange = 20f;
	public float chaseRange = 10f;
	public float attackRange = 7f;
	/// <summary>
	/// Start overwrites this with 3, so Attack can fire at most once every 3 seconds of Time.time.
	/// </summary>
	double attackRate = 5;
	double nextAttack;
	public float moveSpeed = 2f;
	public float damping = 6f;

	public bool isAlive;
	
	private Animator animator;

	private bool gotHit;
	[HideInInspector]
	public bool isHitting;
	[HideInInspector]
	public bool isFightIdle;
	GameObject player;
	[HideInInspector]
	public float distanceFromPlayer;
	[HideInInspector]
	public bool  canSendDamage;


	private UnityEngine.AI.NavMeshAgent agent;

	private ThirdPersonCharacter character;
	public Renderer enemyMesh;

	public EnemyBehaviour enemyBehaviour;

	public enum EnemyPosition{
	    OnFoot,
		InCar
	};


	public EnemyPosition enemyPosition;

	//shooter variables
	[HideInInspector]
	public bool isVisible;
	public GameObject bulletPrefab;
	public GameObject ShootParticle;
	private Transform bulletSpawn;
	public float FireSpeed;
	public GameObject shootGun;
	AudioSource audioSource;
	public AudioClip shootSound;
	public float shootDelay;
	[HideInInspector]
	public bool gotKillShot;
	[HideInInspector]
	public bool isShooting;

	void Awake(){
		// Detaching from the parent lets the enemy move in world space without inheriting its
		// spawner's transform.
		transform.parent = null;
	}

	void Start()
	{

		attackRate = 3;
		isAlive = true;
		animator = GetComponent<Animator>();
		// Start requires an object tagged "Player" and a `shootGun` with a child named
		// "bulletSpawn". Fighting enemies need this too, because the Find runs before the gun is
		// deactivated.
		player = GameObject.FindGameObjectWithTag("Player");
		target = player.transform;
		character = GetComponent<ThirdPersonCharacter>();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

		audioSource = GetComponent<AudioSource> ();
		bulletSpawn = shootGun.transform.Find ("bulletSpawn");

		distanceFromPlayer = Vector3.Distance(transform.position, target.transform.position);

		// On-foot enemies get fixed ranges that override the inspector. For Fighting they are look
		// 10, chase 8, attack 1.5. In-car enemies keep the inspector values.
		if(enemyPosition == EnemyPosition.OnFoot){

			if(enemyBehaviour == EnemyBehaviour.Fighting){
				Debug.Log("Gun Inactive");
				shootGun.SetActive(false);
				lookAtRange = 10f;
				chaseRange = 8f;
				attackRange = 1.5f;
			}else {
				lookAtRange = 10f;
				chaseRange = 9f;
				attackRange = 8f;
			}
		}

		// Higher levels get shorter reload delays, from 20 s on level 2 down to 5 s on level 5.
		// Other levels keep the inspector value.
		if(LevelSelection.LevelSelect == 2){
			shootDelay = 20f;
		}else if(LevelSelection.LevelSelect == 3){
			shootDelay = 15f;
		}else if(LevelSelection.LevelSelect == 4){
			shootDelay = 10f;
		}else if(LevelSelection.LevelSelect == 5){
			shootDelay = 5f;
		}


	}

	void Update()
	{
		// The countdown runs every frame, even when the mesh is not visible, so a hidden enemy can
		// return ready to fire.
		shootDelay -= Time.deltaTime;

		if(enemyMesh.isVisible){
			isVisible = true;
			distanceFromPlayer = Vector3.Distance(transform.position, target.transform.position);


			if(isAlive){

				double distance = Vector3.Distance(target.position, transform.position);
				
				if (distance <= lookAtRange) {
					if(!gotHit){
						// With the Fighting ranges, a distance of 9 is inside lookAtRange but
						// outside chaseRange. Neither branch runs, so the enemy keeps whatever
						// agent and animator state it already had. A hit (gotHit true) likewise
						// suspends chasing and attacking.
						if(distance <= chaseRange && distance > attackRange){
							
							LookAt();
							GetComponent<NavMeshMovement>().enabled = false;
							agent.Resume();
							agent.speed = 0.7f;
							if(target.transform!=null) {
								agent.SetDestination(target.position);
							}
							
							if (agent.remainingDistance > agent.stoppingDistance) {
								character.Move(agent.desiredVelocity, false, false,new Vector3(transform.rotation.x,transform.rotation.y,transform.rotation.z));
							}else{
								character.Move(Vector3.zero, false, false,new Vector3(transform.rotation.x,transform.rotation.y,transform.rotation.z));
							}

							if(enemyBehaviour == EnemyBehaviour.Shooting){
								isShooting = false;
							}


						}else if(distance <= attackRange && !GetComponent<HealthManager>().playerDead && !player.GetComponent<HealthManager>().playerDead ){
							
							LookAt();
							agent.Stop();
							
							if(enemyBehaviour == EnemyBehaviour.Fighting){
								animator.SetBool("fightMode", true);
							}else if(enemyBehaviour == EnemyBehaviour.Shooting){

								animator.SetBool("shootMode", true);
								isShooting = true;
							}

							Attack();
							
						}
					}
				}else if(distance > lookAtRange){

					if(enemyBehaviour == EnemyBehaviour.Fighting){
						animator.SetBool("fightMode", false);
					}else if(enemyBehaviour == EnemyBehaviour.Shooting){
						animator.SetBool("shootMode", false);
						animator.SetBool("isShooting", false);
					
					}


					GetComponent<NavMeshMovement>().enabled = true;
				}
				
			}

			if(enemyBehaviour == EnemyBehaviour.Fighting){
				if(isHitting){
					// A melee hit counts as finished once the current kick or punch state reaches
					// normalizedTime ≥ 1, which is one full play. It also ends when fightMode
					// turns off or the animator is back in FightIdle. Only then can Attack pick
					// the next strike.
					if(animator.GetCurrentAnimatorStateInfo(0).IsName("KickLeft") ||
					   animator.GetCurrentAnimatorStateInfo(0).IsName("KickRight") ||
					   animator.GetCurrentAnimatorStateInfo(0).IsName("PunchLeft") ||
					   animator.GetCurrentAnimatorStateInfo(0).IsName("PunchRight")){
						
						if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1){
							isHitting = false;
						}
					}
					
					if(!animator.GetBool("fightMode")){
						isHitting = false;
					}
				}




				if(animator.GetCurrentAnimatorStateInfo(0).IsName("FightIdle")){
					isHitting = false;
					isFightIdle = true;
				}else{
					isFightIdle = false;
				}
			}



		}else{
			isVisible = false;
		}



	}


	void LookAt()
	{
		if(player.GetComponent<ThirdPersonCharacter>().m_IsGrounded){
			// Turning only while the player is grounded keeps the enemy from pitching toward a
			// jumping player. Slerp with t = 6 × deltaTime eases the turn over several frames.
			Quaternion rotation=Quaternion.LookRotation(target.position - transform.position);
			transform.rotation=Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 6f );
		}
	}

	void Chase()
	{
		animator.SetFloat("speed", 1f);
		transform.position = Vector3.MoveTowards(transform.position, target.position,  moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Attack.
	/// </summary>

	void Attack()
	{
		// While the kill-shot flag is set, no attack starts. NormalizeTime clears the flag.
		if(!killShot.KillShotGoing){
			if (Time.time > nextAttack && !killShot.KillShotGoing) {
				nextAttack = Time.time + attackRate;
				
				
				
				if(enemyBehaviour == EnemyBehaviour.Fighting){
					if (!isHitting) {
						// Two coin flips choose among four triggers (kickL, kickR, punchL,
						// punchR), each with a 25% chance.
						string attackType = Random.Range (0, 2) == 0 ? "kick" : "punch";
						if (attackType == "kick") {
							attackType = Random.Range (0, 2) == 0 ? "kickL" : "kickR";
						} else if(attackType == "punch") {
							attackType = Random.Range (0, 2) == 0 ? "punchL" : "punchR";
						}
						animator.SetTrigger(attackType);
						isHitting = true;

					}
				}else if(enemyBehaviour == EnemyBehaviour.Shooting){

					animator.SetTrigger("shoot");
					Debug.Log("Shooting mode is enabled");
				}
				
				
			}
		}
		
	}
	/// <summary>
	/// Shoot bullet.
	/// </summary>
	public void Shoot(){
		// For levels 2 to 5 a shot resets the delay. On other levels shootDelay stays at or below
		// zero after the first countdown, so every call fires.
		if(shootDelay <= 0){
			audioSource.PlayOneShot(shootSound);
			GameObject go = Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
			go.GetComponent<BulletScript>().fireSource = this.gameObject;

			Instantiate(ShootParticle, bulletSpawn.position, bulletSpawn.rotation);
			if(LevelSelection.LevelSelect == 2){
				shootDelay = 20f;
			}else if(LevelSelection.LevelSelect == 3){
				shootDelay = 15f;
			}else if(LevelSelection.LevelSelect == 4){
				shootDelay = 10f;
			}else if(LevelSelection.LevelSelect == 5){
				shootDelay = 5f;
			}
		}
	}
	/// <summary>
	/// Manages damage sending.
	/// </summary>

	public void EnableDamage(string value){
		// System.Convert.ToBoolean accepts "true" or "false" in any letter case and throws
		// FormatException for any other text.
		canSendDamage = System.Convert.ToBoolean (value);
	}

	public void EnableHit(string value){
		gotHit = System.Convert.ToBoolean (value);
	}
	
	public void UpdateTarget(){
		target = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public void NormalizeTime(){
		
		// Restores normal time, turns off this enemy's "ActionCamera" child, shows the game UI and
		// re-enables the player camera's first child. It then clears the kill-shot flag so Attack
		// can run again.
		Time.timeScale = 1f;
		
		
		transform.Find ("ActionCamera").gameObject.SetActive (false);
		
		
		GameObject.Find ("GameManager").GetComponent<GameSetup> ().ShowUI ();
		GameObject.Find ("PlayerCamera").transform.GetChild (0).gameObject.SetActive (true);
		killShot.KillShotGoing = false;
		
	}
}
