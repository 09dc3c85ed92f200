/*
 * Runs one sheep's behaviour as a chain of coroutines. Idle plays an idle clip and sound, then
 * after a pause the sheep walks to nearby grass and eats, plays a random animation, or walks to a
 * random point, and each of those ends by starting MoveRandomly or Idle again. Facing is kept as
 * the sign of localScale.x; TurnAround mirrors it, and Update restarts a walk whose facing
 * disagrees with the target's screen side. Touch, drag and thunder events stop the running chain
 * and start their own sequence; FixedUpdate lifts, drops and shadows the sheep, and Animate grows
 * it in on spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DummySheepVR : MonoBehaviour, IReceiver {
	
	/// <summary>
	/// True only while TurnAround runs, so Update does not restart the walk in the middle of a
	/// turn.
	/// </summary>
	private bool isTurning = false;

	/// <summary>
	/// Set once MoveToTarget starts walking and cleared on arrival or by any interruption; Update
	/// reacts to misalignment only while it is true.
	/// </summary>
	private bool MoveToTargetCoroutineRunning = false;
	/// <summary>
	/// Stored in the parent's local space and converted with transform.parent.TransformPoint before
	/// projecting; Update treats Vector3.zero as no target.
	/// </summary>
	private Vector3 myCurrentTarget;

	[SerializeField]
	private List<AnimationClip> RandomAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> OnClickAnimations = new List<AnimationClip>();
	
	[SerializeField]
	private List<AnimationClip> IdleAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> EatAnimations = new List<AnimationClip>();

	[SerializeField]
	private Transform myShadowObject;

	[SerializeField]
	private Transform BodyTransform;

	[SerializeField]
	private Transform HitByThunderTransform;

	/// <summary>
	/// Hidden while the struck model under HitByThunderTransform is shown, and enabled again
	/// afterwards.
	/// </summary>
	[SerializeField]
	private Transform[] NormalSheepTransforms;

	private ShadowPositioner myShadow;

	[SerializeField]
	private List<AudioClip> LightningHitSounds = new List<AudioClip>();
	

	[SerializeField]
	private List<AudioClip> MaehSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> JumpSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> OnClickSounds = new List<AudioClip>();
	
	[SerializeField]
	private List<AudioClip> LoveSounds = new List<AudioClip>();
	
	[SerializeField]
	private List<AudioClip> WistleSounds = new List<AudioClip>();
	
	[SerializeField]
	private List<AudioClip> YawnSounds = new List<AudioClip>();
	
	[SerializeField]
	private List<AudioClip> SneezeSounds = new List<AudioClip>();

	[SerializeField]
	private AudioClip EatSound;

	/// <summary>
	/// HatController reads this every LateUpdate to choose hat sprites.
	/// </summary>
	public Vector2 hatOrientation;
	/// <summary>
	/// Scale the spawn tween grows toward; the sign of x is applied separately because it records
	/// facing.
	/// </summary>
	private Vector3 myFinalSize = new Vector3(0.5f, 0.5f, 0.5f);

	private Animator mAnimator;

	/// <summary>
	/// FindTargetPosition overwrites these bounds from WorldCreator.core.size on every call.
	/// </summary>
	float mMinX = -5.0f;
	float mMaxX = 5.0f;
	float mMinZ = 5.0f;
	float mMaxZ = 5.0f;
	
	public void HitByThunder ()
	{
		// An active struck model means a strike sequence is already running, so a second strike is
		// ignored rather than restarting it.
		if(HitByThunderTransform.gameObject.activeSelf)
		{
			return;
		}

		Sheep_StopAllCoroutine ();
		StartCoroutine (OnHitByThunder ());
	}

	/// <summary>
	/// Timing: a delay of 0.15 to 0.2 s, sound and model swap, 0.7 s, landing clip, 0.2 s, normal
	/// model back, 0.6 s, then Idle, so about 1.65 to 1.7 s in all.
	/// </summary>
	public IEnumerator OnHitByThunder ()
	{
		yield return new WaitForSeconds (Random.Range (0.15f, 0.2f));

		this.audio.Stop ();
		this.audio.volume = 1f;
		this.audio.PlayOneShot (LightningHitSounds [Random.Range (0, LightningHitSounds.Count)]);

		HitByThunderTransform.gameObject.SetActive (true);
		foreach (Transform t in NormalSheepTransforms)
		{
			t.gameObject.SetActive (false);
		}

		// Half of the strikes also trigger ChangeAnimation on the struck model's own Animator for
		// a second pose.
		if(Random.value > 0.5f)
			HitByThunderTransform.GetComponent <Animator> ().SetTrigger ("ChangeAnimation");
		
		yield return new WaitForSeconds (0.7f);
		
		mAnimator.CrossFade ("animation_landing", 0);
		
		yield return new WaitForSeconds (0.2f);

		HitByThunderTransform.gameObject.SetActive (false);

		foreach (Transform t in NormalSheepTransforms)
		{
			t.gameObject.SetActive (true);
		}
		
		yield return new WaitForSeconds (0.6f);

		// Started rather than yielded, so this coroutine ends and Idle carries the loop on.
		StartCoroutine (Idle (0.2f));
	}

	private float SpawnTimer;

	void Start () 
	{
		// Starts negative so the spawn tween is delayed; Animate adds 2 per second, so from -5 the
		// timer reaches 2.5 after 3.75 s.
		SpawnTimer = Random.Range (-5.0f, -8.0f);
		// Mathf.Sign of 0 is 1, so the sheep starts facing left and invisible until Animate scales
		// it up.
		this.transform.localScale = Vector3.zero;

		myShadow = myShadowObject.GetComponent<ShadowPositioner> ();
		mAnimator = GetComponent <Animator> ();
		StartCoroutine (Idle (0.1f));
	}
	
	void Update () 
	{
		// A walk that faces away from its target is abandoned and replaced by a new MoveRandomly
		// with a fresh target; the isTurning check stops this from firing while a turn is fixing
		// the facing.
		if(myCurrentTarget != Vector3.zero && SheepNotAlignedWithDirection() && MoveToTargetCoroutineRunning && !isTurning)
		{
			StopAllCoroutines ();
			StartCoroutine ( MoveRandomly ());
		}
		Animate ();
	}
	
	void Animate ()
	{
		// Past 2.5 the tween stops writing localScale, so later mirror flips are not overwritten.
		if (SpawnTimer <= 2.5f)
		{
			SpawnTimer += Time.deltaTime * 2.0f;
			// The tween keeps the sign of scale.x, which records facing, so a TurnAround mirror flip
			// made during spawn-in stays.
			transform.localScale = Vector3.Scale (myFinalSize, new Vector3 (Mathf.Sign (transform.localScale.x), 1, 1)) * WorldCreator.Instance.SpawnTween.Evaluate (SpawnTimer);
		}
	}
	
	void FixedUpdate () 
	{
		myPhysics();
	}
	
	/// <summary>
	/// Each call shows the normal model, cross-fades to a random idle clip, picks a sound from the
	/// clip name, waits 3.5 to 8 s, and then chooses the next behaviour.
	/// </summary>
	IEnumerator Idle(float fadeDuration = 0.1f)
	{
		HitByThunderTransform.gameObject.SetActive (false);

		foreach (Transform t in NormalSheepTransforms)
		{
			t.gameObject.SetActive (true);
		}

		int animIndex = Random.Range (0, IdleAnimations.Count);

		string animName = IdleAnimations[animIndex].name;
		mAnimator.CrossFade(animName, fadeDuration);
		// firstTime is per instance, so each sheep waits 0 to 6 s once on its first Idle, which
		// puts the flock's loops out of step.
		if(firstTime)
		{
			firstTime = false;
			yield return new WaitForSeconds (Random.Range (0,6.0f));
		}

		// Keywords are tested in the order whistle, love, bah, yawn, sneeze and only the first
		// match plays; each delay lines the sound up with its clip, and a name with none of them
		// leaves the current sound alone.
		if(animName.Contains("whistle"))
		{
			this.audio.Stop ();
			this.audio.clip = WistleSounds[Random.Range (0, WistleSounds.Count)];
			this.audio.PlayDelayed (1.4f);
		}
		else if(animName.Contains("love"))
		{
			this.audio.Stop ();
			this.audio.clip = LoveSounds[Random.Range (0, LoveSounds.Count)];
			this.audio.PlayDelayed (2.5f);
			
		}
		else if(animName.Contains("bah"))
		{
			this.audio.Stop ();
			this.audio.clip = MaehSounds[Random.Range (0, MaehSounds.Count)];
			this.audio.PlayDelayed (0.5f);
			
		}
		else if(animName.Contains("yawn"))
		{
			this.audio.Stop ();
			this.audio.clip = YawnSounds[Random.Range (0, YawnSounds.Count)];
			this.audio.PlayDelayed (3.5f);
			
		}
		else if(animName.Contains("sneeze"))
		{
			this.audio.Stop ();
			this.audio.clip = SneezeSounds[Random.Range (0, SneezeSounds.Count)];
			this.audio.PlayDelayed (4.2f);
			
		}

		yield return new WaitForSeconds (Random.Range (3.5f, 8.0f));

		Transform targetTransform = null;

		// Half the time it searches a 2.5 unit sphere and takes the first collider whose name
		// contains Grass; without grass, Random.value above 0.3 gives a random animation and the
		// rest a walk.
		if(Random.value < 0.5f)
		{
			//Sphere cast grass to eat
			Collider[] hits = Physics.OverlapSphere (transform.position, 2.5f);


			for(int i = 0; i < hits.Length && targetTransform == null; i++)
			{
				if(hits[i].name.Contains ("Grass"))
				{
					targetTransform = hits[i].transform;
				}
			}
			
		}


		if (targetTransform != null) 
		{
			StartCoroutine (EatGrass (targetTransform));
		}	
		else if(Random.value > 0.3f)
		{
			StartCoroutine (PlayRandomAnimation ());
		}
		else
		{
			StartCoroutine (MoveRandomly ());
		}
	}
	
	
	/// <summary>
	/// Read only by PlayRandomAnimation; Idle and PlayOnClickAnimation declare locals of the same
	/// name.
	/// </summary>
	int animIndex;
	
	IEnumerator PlayRandomAnimation()
	{
		animIndex = Random.Range (0, RandomAnimations.Count);

		string animName = RandomAnimations[animIndex].name;
		float animLenght = RandomAnimations[animIndex].length;
		
		mAnimator.CrossFade(animName, 0.1f);


		if(animName.Contains("whistle"))
		{
			this.audio.Stop ();
			this.audio.clip = WistleSounds[Random.Range (0, WistleSounds.Count)];
			this.audio.PlayDelayed (1.4f);
		}
		else if(animName.Contains("love"))
		{
			this.audio.Stop ();
			this.audio.clip = LoveSounds[Random.Range (0, LoveSounds.Count)];
			this.audio.PlayDelayed (2.5f);
			
		}
		else if(animName.Contains("bah"))
		{
			this.audio.Stop ();
			this.audio.clip = MaehSounds[Random.Range (0, MaehSounds.Count)];
			this.audio.PlayDelayed (0.5f);
			
		}
		else if(animName.Contains("yawn"))
		{
			this.audio.Stop ();
			this.audio.clip = YawnSounds[Random.Range (0, YawnSounds.Count)];
			this.audio.PlayDelayed (3.5f);
			
		}
		else if(animName.Contains("sneeze"))
		{
			this.audio.Stop ();
			this.audio.clip = SneezeSounds[Random.Range (0, SneezeSounds.Count)];
			this.audio.PlayDelayed (4.2f);
			
		}

		// Ends 0.2 s early so the walk clip cross-fades in before the random clip finishes.
		yield return new WaitForSeconds(animLenght - 0.2f);
		StartCoroutine(MoveRandomly());
	}


	IEnumerator PlayOnClickAnimation()
	{
		// Volume is reset to 1 here because EatGrass leaves it at 0.7.
		this.audio.Stop ();
		this.audio.volume = 1f;
		this.audio.PlayOneShot (OnClickSounds [Random.Range (0, OnClickSounds.Count)]);

		int animIndex = Random.Range (0, OnClickAnimations.Count);

		string animName = OnClickAnimations[animIndex].name;
		float animLenght = OnClickAnimations[animIndex].length;
		
		mAnimator.CrossFade(animName, 0.1f);

		// The click clip is held for a fixed 2.1 s before the sheep walks off.
		yield return new WaitForSeconds(2.1f);

		StartCoroutine(MoveRandomly());
	}


	/// <summary>
	/// Compares the target's and the sheep's screen points, rotates that offset by the camera's z
	/// angle, and reports right when x is positive.
	/// </summary>
	public bool isTargetRightInScreenSpace()
	{
		Vector2 direction = (Vector2)(Camera.main.WorldToScreenPoint (transform.parent.TransformPoint(myCurrentTarget)) -
									  Camera.main.WorldToScreenPoint (transform.position));

		Vector2 rotatedVector = Rotate (direction, Camera.main.transform.eulerAngles.z);

		return (rotatedVector.x > 0);
	}

	/// <summary>
	/// Rotates counterclockwise by degrees; for example (1, 0) turned by 90 gives (0, 1).
	/// </summary>
	public Vector2 Rotate(Vector2 v, float degrees)
	{
		float sin = Mathf.Sin(degrees*Mathf.Deg2Rad);
		float cos = Mathf.Cos(degrees*Mathf.Deg2Rad);
		
		float tx = v.x;
		float ty = v.y;
		v.x = (cos * tx) - (sin * ty);
		v.y = (sin * tx) + (cos * ty);
		return v;
	}
	bool isSheepLookingRight()
	{
		// A negative x scale means facing right.
		return (Mathf.Sign (transform.localScale.x) < 0);
	}

	bool SheepNotAlignedWithDirection()
	{
		return !(isSheepLookingRight() == isTargetRightInScreenSpace());
	}

	/// <summary>
	/// Walks in local space at 0.4 units per second until within 0.2 units (0.04 is 0.2 squared); a
	/// 2 unit trip stops after about 1.8 / 0.4 = 4.5 s.
	/// </summary>
	IEnumerator MoveToTarget(Vector3 target)
	{
		myCurrentTarget = target;
		if(SheepNotAlignedWithDirection())
		{
			yield return StartCoroutine(TurnAround());
		}
		MoveToTargetCoroutineRunning = true;

		mAnimator.CrossFade("man_walking_happy", 0.1f);

		while((target - (transform.localPosition)).sqrMagnitude > 0.04f)
		{
			if(SheepNotAlignedWithDirection())
			{
				yield return StartCoroutine(TurnAround());
				// The walk clip is cross-faded again because TurnAround switched to the turn
				// clips.
				mAnimator.CrossFade("man_walking_happy", 0.1f);
			}
			Vector3 direction = (target - transform.localPosition).normalized;
			Vector3 point = transform.localPosition +  direction * 0.4f * Time.deltaTime;
			// Pins the sheep to the ground while walking.
			point.y = 0;
			transform.localPosition = point;
			yield return null;
		}
		MoveToTargetCoroutineRunning = false;
	}

	private bool firstTime = true;

	IEnumerator MoveRandomly()
	{
		// Yielded so Idle starts only after the sheep arrives.
		yield return StartCoroutine(MoveToTarget(FindTargetPosition()));
		StartCoroutine(Idle(0.1f));
	}
	
	IEnumerator EatGrass(Transform targetTransform)
	{
		// Stops 0.75 units to the side it comes from and 0.4 in z, beside the grass rather than on
		// it.
		Vector3 offset = new Vector3(transform.localPosition.x < targetTransform.localPosition.x ? -0.75f : 0.75f,0,0.4f);
		
		Vector3 target = targetTransform.localPosition + offset;
		target.y = 0;

		yield return StartCoroutine(MoveToTarget(target));

		// Aiming myCurrentTarget at the grass itself makes the alignment check turn the sheep to
		// face it before eating.
		myCurrentTarget = targetTransform.localPosition;
		if(SheepNotAlignedWithDirection())
		{
			yield return StartCoroutine(TurnAround());
		}
		
		int animIndex = Random.Range (0, EatAnimations.Count);
		
		string animName = EatAnimations[animIndex].name;
		
		mAnimator.CrossFade(animName, 0.1f);

		this.audio.Stop ();
		// The 0.7 volume stays for later Idle sounds until a thunder, click or drag resets it to
		// 1.
		this.audio.volume = 0.7f;
		this.audio.clip = EatSound;
		this.audio.PlayDelayed (0.5f);
		yield return new WaitForSeconds(4.5f);
		StartCoroutine(MoveRandomly());
		
	}
	
	/// <summary>
	/// Two 0.25 s halves with the mirror flip of scale.x between them, so the sheep turns around
	/// mid-animation.
	/// </summary>
	IEnumerator TurnAround(bool idleAfterwards = false)
	{
		isTurning = true;
		mAnimator.CrossFade("body_turn_01", 0.1f);
		
		float t = 0;
		float duration = 0.25f;

		while( t < duration )
		{
			// Mathf.Min clamps t so each loop ends exactly at its duration.
			t = Mathf.Min( t + Time.deltaTime, duration );
			yield return null;
		}
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		mAnimator.CrossFade("body_turn_02", 0.1f);

		t = 0;
		duration = 0.25f;
		
		while( t < duration )
		{
			t = Mathf.Min( t + Time.deltaTime, duration );
			if(idleAfterwards)
			{
				yield return (StartCoroutine(Idle(0.1f)));
			}
			else
			{
				yield return null;
			}
		}
		isTurning = false;
		
	}
	
	/// <summary>
	/// Picks a point on a rectangle centred on the origin, sized by WorldCreator.core.size; with
	/// size.x 10, x falls in -5 to 5.
	/// </summary>
	Vector3 FindTargetPosition()
	{
		mMinX = -WorldCreator.core.size.x / 2.0f;
		mMaxX =  WorldCreator.core.size.x / 2.0f;
		mMinZ = -WorldCreator.core.size.z / 2.0f;
		mMaxZ =  WorldCreator.core.size.z / 2.0f;


		Vector3 position = new Vector3(UnityEngine.Random.Range (mMinX, mMaxX), 0, UnityEngine.Random.Range (mMinZ, mMaxZ));
		
		return position;
		
	}

	
	/// <summary>
	/// Only the message string matters: TouchHit plays the click reaction, DragActive the click
	/// sound and pose, DragBegin marks the sheep carried, and DragEnd drops it; any other message
	/// is ignored.
	/// </summary>
	public void OnReceiveMessage (GameObject sender, string message, float[] param)
	{
		if(message == "TouchHit")
		{
			Sheep_StopAllCoroutine();
			MoveToTargetCoroutineRunning = false;
			StartCoroutine (PlayOnClickAnimation ());
			
				
		} 
		else if (message == "DragActive")
		{	
			Sheep_StopAllCoroutine();

			this.audio.Stop ();
			this.audio.volume = 1f;
			this.audio.PlayOneShot (OnClickSounds [Random.Range (0, OnClickSounds.Count)]);

			
			StartCoroutine (StartCarry());
		}
		
		else if(message == "DragBegin")
		{
			Sheep_StopAllCoroutine();
			carried = true;
			StartCoroutine (StartCarryMove());
			
		}
		else if (message == "DragEnd")
		{
			carried = false;
			Sheep_StopAllCoroutine();

			this.audio.Stop ();
			this.audio.volume = 1f;
			this.audio.PlayOneShot (JumpSounds[Random.Range (0, JumpSounds.Count)]);
			MoveToTargetCoroutineRunning = false;

			
			
			StartCoroutine (StopCarry());
			
		}
	}
	
	//Shadow throw physiscsc below
	
	[SerializeField]
	Transform shadowThrowTransform;
	/// <summary>
	/// Runs in FixedUpdate, where Time.deltaTime is the fixed step. The shadow scale falls as the
	/// shadow point rises: 2.2 at height 0, 1.2 at height 1.5.
	/// </summary>
	void myPhysics()
	{
		myShadow.SetScale (2.2f - shadowThrowTransform.position.y/1.5f);
		
		if (carried)
		{
			
			if(transform.localPosition.y < 1.0f)
			{
				// While carried, each step eases the height toward 1 by 7 times the step.
				float newHeight = Mathf.Lerp(transform.localPosition.y, 1.0f, Time.deltaTime * 7.0f);
				transform.localPosition = new Vector3(transform.localPosition.x, newHeight, transform.localPosition.z);
			}
		}
		else
		{
			if(transform.localPosition.y > 0.0f)
			{
				// Fall speed grows by the step time while airborne and the drop is 10 times speed
				// times step; with a 0.02 s step, the first drop is 10 × 0.02 × 0.02 = 0.004.
				fallSpeed += Time.deltaTime;
			}
			else if (transform.localPosition.y !=0 && fallSpeed !=0)
			{
				// A drop can overshoot below 0 by one step; it is snapped back to 0 here and the
				// speed is reset.
				fallSpeed = 0;
				transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);		
			}
				
			transform.localPosition -= new Vector3(0, 10.0f * fallSpeed * Time.deltaTime, 0);
		
		}
	}

	float fallSpeed = 0.0f;
	bool  carried = false;


	/// <summary>
	/// Clears both flags as well as the coroutines, so an interrupted walk or turn cannot leave
	/// Update seeing stale state.
	/// </summary>
	private void Sheep_StopAllCoroutine()
	{
		MoveToTargetCoroutineRunning = false;
		isTurning = false;
		StopAllCoroutines();
	}

	/// <summary>
	/// Falling clip for 0.3 s, landing clip for 2.75 s, then back to Idle.
	/// </summary>
	IEnumerator StopCarry()
	{
		mAnimator.CrossFade("animation_falling", 0.1f);
		yield return new WaitForSeconds(0.3f);


		mAnimator.CrossFade("animation_landing", 0.1f);
		yield return new WaitForSeconds(2.75f);

		StartCoroutine(Idle(0.1f));
	}
	/// <summary>
	/// StartCarry and StartCarryMove only set a pose and lead nowhere, so the sheep holds it until
	/// the next drag message.
	/// </summary>
	IEnumerator StartCarry()
	{
		int animIndex = Random.Range (0, OnClickAnimations.Count);
		
		string animName = OnClickAnimations[animIndex].name;
		
		mAnimator.CrossFade(animName, 0.1f);
		yield return new WaitForSeconds(0.1f);
	}

	IEnumerator StartCarryMove()
	{
		mAnimator.CrossFade("body_carry", 0.15f);
		yield return new WaitForSeconds(0.1f);
	}

}
