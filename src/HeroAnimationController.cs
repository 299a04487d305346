/*
 * Drives the player's ride each physics step. It reads accelerometer tilt, feeds the Animator,
 * caps speed per stage, applies steering torque and jumps, and raises gravity while airborne.
 * Collision callbacks set touchingGround or touchingRamp, and most of the step reads these flags.
 * A start-up coroutine runs a 3-2-1-GO countdown that blocks input. From stage 3 on, each frame's
 * Update adds score from forward speed. Static instance and health let other scripts reach this
 * object, and Physics.gravity is changed globally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroAnimationController : MonoBehaviour {
	public InGameGUI ingamegui;
	public GameObject stageGlobalGO;
	public CameraScript camScript;
	
	public static HeroAnimationController instance;
	public static Health health;
	public Animator anim;
	private AnimatorStateInfo currentBaseState;

	private static int idleState = Animator.StringToHash("Base Layer.Idle");	

	public int turnLeft = Animator.StringToHash("Base Layer.Left");	
	public int turnRight = Animator.StringToHash("Base Layer.Right");	
	public int forward = Animator.StringToHash("Base Layer.Forward");	
	public int hit = Animator.StringToHash("Base Layer.Hit");	
	public int jump = Animator.StringToHash("Base Layer.Jump");	
	
	float h, v;
	public Transform hero, thisTransform;
	public bool touchingGround, touchingRamp, jumped;
	public AnimatorStateInfo currentAnimState;
	
	public ParticleEmitter snowParticles;
	public AudioSource snowParticlesAudio;
	public List<int> maxVelocities;
	private AudioSource audioSource;
	
	public int skipFrameCount;
	public int countdown;
	public bool speedyAnim;
	public ScoreManager sm;

	public bool androidJump;
	public float deltaGravity;
	public bool startGravity;
	public float downVal = -0.1f, upVal = 3;
	
	/// <summary>
	/// Starts the countdown first, so countdown is 3 before the first FixedUpdate and input stays
	/// blocked.
	/// </summary>
	void Start () {
		StartCoroutine(StartCountdown());
		skipFrameCount = 3;
		instance = this;
		thisTransform = transform;
		anim = hero.GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		sm = stageGlobalGO.GetComponent<ScoreManager>();
		health = thisTransform.gameObject.GetComponent<Health>();
    }

	public IEnumerator StartCountdown() {
		countdown = 3;
		ingamegui.countdownText.gameObject.SetActive(false);
		yield return new WaitForSeconds(1);
		ingamegui.countdownText.gameObject.SetActive(true);
		
		countdown = 3; 
		// Writes the same string to countdownText and to the TextMesh on its first child.
		ingamegui.countdownText.text = ingamegui.countdownText.transform.GetChild(0).GetComponent<TextMesh>().text = countdown+"";
		ingamegui.countdownText.color = Color.red;
		yield return new WaitForSeconds(1);
		
		countdown = 2;
		ingamegui.countdownText.text = ingamegui.countdownText.transform.GetChild(0).GetComponent<TextMesh>().text = countdown+"";
		yield return new WaitForSeconds(1);
		
		countdown = 1;
		ingamegui.countdownText.text = ingamegui.countdownText.transform.GetChild(0).GetComponent<TextMesh>().text = countdown+"";
		ingamegui.countdownText.color = Color.yellow;
		yield return new WaitForSeconds(1);
		
		countdown = 0;
		ingamegui.countdownText.text = ingamegui.countdownText.transform.GetChild(0).GetComponent<TextMesh>().text = "GO";
		ingamegui.countdownText.color = Color.green;
		yield return new WaitForSeconds(1);
		
		ingamegui.countdownText.gameObject.SetActive(false);
	}
	
	void Update () {
 		HandleSpeedy();
	}
	
	void HandleSpeedy() {
		// Speed scoring runs only on stages above 2; maxVelocities is indexed by stage, so it
		// needs an entry for each stage used.
		if(SettingsModel.instance.stage<=2) return;
		
		// Scores only on every skipFrameCount-th frame, which is 3 after Start, and only while the
		// page is Normal.
		if(ingamegui.curInGamePage == InGameGUIPage.Normal && Time.frameCount%skipFrameCount == 0) {
			float velocity = Mathf.Abs(rigidbody.velocity.x) / maxVelocities[SettingsModel.instance.stage];
			// The int cast comes before the multiplication by 3. On stage 3 a speed ratio of 0.9
			// gives 1.125, so 1 × 3 = 3 points, while a ratio of 0.7 gives 0.875 and 0 points.
			sm.curScore += (int)((SettingsModel.instance.stage == 3 ? 1.25f : 1.5f) * velocity) * 3;
			sm.scoreDynamic.text = sm.scoreDynamic.transform.GetChild(0).GetComponent<TextMesh>().text = sm.curScore+"";
			// Flipping each scoring tick makes the speedy label alternate between scale 1 and
			// 1.02, a pulse.
			speedyAnim = !speedyAnim;
			sm.scoreSpeedy.SetActive(velocity > (SettingsModel.instance.stage == 3 ? 0.8f : 0.66f));
			if(sm.scoreSpeedy.activeSelf) {
				if(speedyAnim) sm.scoreSpeedy.transform.localScale = new Vector3(1, 1, 1);
				else sm.scoreSpeedy.transform.localScale = new Vector3(1.02f, 1.02f, 1.02f);
            }
        } 
	}
	
	/// <summary>
	/// Order matters: input is read before the Animator and velocity cap use it, and the animator
	/// state is read before torque and gravity are applied.
	/// </summary>
	void FixedUpdate () {
        getInput();
        setInput();
        currentAnimState = anim.GetCurrentAnimatorStateInfo(0);	// set our currentState variable to the current state of the Base Layer (0) of animation
        handleInput();
		
		startGravity = !touchingGround && !touchingRamp;
		if(startGravity) StartGravity();
		
		// Cancels any local movement or rotation of the hero model, keeping it at the origin and
		// turned 180 degrees.
		hero.localPosition = new Vector3(0, 0, 0); 
		hero.localEulerAngles = new Vector3(0, 180, 0);
	}

	private void getInput() {
		// Tilt is ignored after death and until the countdown reaches 0.
		if(health.isDead || countdown>0) {
			h = v = 0;
		} else {
			h = Input.acceleration.x * 2;
		}
	}
	
	private void setInput() {
		// h*|h| keeps the sign but softens small tilts: 0.5 becomes 0.25 and -0.5 becomes -0.25.
		// Steering is 0 in the air.
		anim.SetFloat("Horizontal", (touchingGround || touchingRamp) ? h*Mathf.Abs(h) : 0);
		anim.SetFloat("Speed", rigidbody.velocity.magnitude);
		anim.SetBool("OnGround", touchingGround);
		
		// Keeps the direction but caps the speed at the stage's maximum.
		if(rigidbody.velocity.magnitude > maxVelocities[SettingsModel.instance.stage]) {
			rigidbody.velocity = rigidbody.velocity.normalized*maxVelocities[SettingsModel.instance.stage];
		}
		
		// androidJump is cleared only when a jump happens, so a request made while airborne stays
		// pending until the next contact.
		if(Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.JoystickButton0) || androidJump) {	
			if(touchingGround || touchingRamp) {
				// Restores normal gravity, which StartGravity may have pushed as low as -60.
				Physics.gravity = new Vector3(0, -10, 0);
				
				androidJump = false;
				anim.SetTrigger("Jump");
				jumped = true;
				StartCoroutine(resetJump());
				// The cast applies to Speed alone, so 25.7 becomes 25 × 400 = 10000. The clamp
				// then keeps the force between 8000 and 13000, so a speed of 15 gets 8000.
				int force = (int)anim.GetFloat("Speed")*400;
				force = Mathf.Max(8000, Mathf.Min(13000, force));
				rigidbody.AddRelativeForce(Vector3.up * force);
				
				audioSource.clip = Resources.Load("SOUNDS/jump") as AudioClip;
				audioSource.volume = 0.3f;
				if(!SettingsModel.instance.soundMuted) audioSource.Play();
			}
		}
	}

	/// <summary>
	/// Keeps jumped true for 2 seconds; OnTriggerEnter reads it to give the larger ramp bonus.
	/// </summary>
	private IEnumerator resetJump () {
		yield return new WaitForSeconds(2);
		jumped = false;
	}

    private void handleInput () {
		// Steering torque is halved in the air, 25 × h instead of 50 × h.
		thisTransform.rigidbody.AddRelativeTorque(0, (touchingGround || touchingRamp) ? 50 * h : 25 * h, 0);
		
		snowParticles.emit = touchingGround;
		SetSnowAudio(touchingGround && rigidbody.velocity.magnitude > 10);
		
		float y = thisTransform.localEulerAngles.y;
		// Clamps local yaw to between 210 and 330 degrees; localEulerAngles returns 0–360, so 200
		// becomes 210.
		thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x, Mathf.Min(330, Mathf.Max(210, y)), thisTransform.localEulerAngles.z);

		SetCameraHeight();
    }
	
	/// <summary>
	/// On contact the camera rises 0.1 per step up to 5.5; in the air it drops 0.3 per step down to
	/// 0.
	/// </summary>
	void SetCameraHeight() {
		if(touchingGround || touchingRamp) {
			camScript.height += 0.1f;
			camScript.height = Mathf.Min(5.5f, camScript.height);
		} else {
			camScript.height -= 0.3f;
			camScript.height = Mathf.Max(0, camScript.height);
		}
	}
	
	void SetSnowAudio (bool play) {
		if(!play) {
			snowParticlesAudio.Stop();
		} else {
			if(!snowParticlesAudio.isPlaying && !SettingsModel.instance.soundMuted) snowParticlesAudio.Play();
		}
	}
	
	/// <summary>
	/// Every physics step of contact resets global gravity and deltaGravity. Ground and ramp or
	/// table contact are kept mutually exclusive.
	/// </summary>
	void OnCollisionStay(Collision info) {
		if(info.collider.tag == "ground") {
			touchingGround = true;
			touchingRamp = false;
			Physics.gravity = new Vector3(0, -10, 0);
			startGravity = false;
			deltaGravity = 0;
		} else if(info.collider.tag == "ramp" || info.collider.tag == "table") {
			touchingGround = false;
			touchingRamp = true;
			Physics.gravity = new Vector3(0, -10, 0);
			startGravity = false;
			deltaGravity = 0;
		} 
	}
	
	/// <summary>
	/// Leaving any of these surfaces clears both flags, so the next FixedUpdate starts the gravity
	/// ramp.
	/// </summary>
	void OnCollisionExit (Collision info) {
		if(info.collider.tag == "ground" || info.collider.tag == "ramp" || info.collider.tag == "table") {
			touchingGround = false;
			touchingRamp = false;
		}
	}

	/// <summary>
	/// Each ramp type adds a forward and upward push. The score is larger when a jump was made in
	/// the last 2 seconds: 300 versus 100, 150 versus 50, or 600 versus 200.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		ScoreManager sm = stageGlobalGO.GetComponent<ScoreManager>();
		switch(other.collider.tag) {
			case "jumpYellowRamp":
				thisTransform.rigidbody.AddRelativeForce(new Vector3(800, 200, 0));
				if(jumped) {
					sm.UpdateScore(300);
				} else {
					sm.UpdateScore(100);
				}
			break;
			case "jumpRedRamp":
				thisTransform.rigidbody.AddRelativeForce(new Vector3(650, 200, 0));
				if(jumped) {
					sm.UpdateScore(150);
				} else {
					sm.UpdateScore(50);
				}
			break;
			case "jumpTable":
				thisTransform.rigidbody.AddRelativeForce(new Vector3(1500, 200, 0));
				if(jumped) {
					sm.UpdateScore(600);
				} else {
					sm.UpdateScore(200);
				}
			break;
		}
	}
	
	/// <summary>
	/// A tree hit counts only above speed 5 and calls SetHealth with -50. Hitting a ramp adds a
	/// forward push of 300.
	/// </summary>
	void OnCollisionEnter (Collision info) {
		if(info.collider.tag == "tree") {
			if(rigidbody.velocity.magnitude > 5) {
				anim.SetTrigger("Hit");
				gameObject.GetComponent<Health>().SetHealth(-50);
				audioSource.clip = Resources.Load("SOUNDS/crash") as AudioClip;
				audioSource.volume = 1;
				if(!SettingsModel.instance.soundMuted) audioSource.Play();
			}
		} else if(info.collider.tag == "ramp") {
			thisTransform.rigidbody.AddRelativeForce(new Vector3(300, 0, 0));
		} 
	}
	
	/// <summary>
	/// Rising subtracts upVal each step and falling subtracts downVal, both clamped to -60..-10.
	/// From -10, rising gives -13, -16 and so on, while falling gives -9.9, which clamps back to
	/// -10.
	/// </summary>
	void StartGravity () {
		deltaGravity = rigidbody.velocity.y > 0 ? upVal : downVal;
		float newY = Mathf.Max(-60, Physics.gravity.y - deltaGravity);
		newY = Mathf.Min(-10, newY);
		Physics.gravity = new Vector3(0, newY, 0);
	}
}
