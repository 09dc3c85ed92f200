/*
 * Drives a baby sheep's behaviour as a chain of coroutines. Idle plays an idle clip, then starts
 * eating nearby grass, a random animation or a walk, and each of those ends by starting
 * MoveRandomly or Idle again. Touch and drag messages and HitByThunder cut the chain through
 * Sheep_StopAllCoroutine and start their own sequence. The sheep's facing is stored as the sign of
 * localScale.x, and Update compares it each frame against the side of the screen the target is on.
 * FixedUpdate lifts the sheep while it is carried and lets it fall afterwards, while Animate grows
 * it in after spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BabySheepAR : MonoBehaviour, IReceiver
{
	/// <summary>
	/// Walk bounds in the parent's local space, recomputed from the world size by
	/// FindTargetPosition each time a target is chosen.
	/// </summary>
	private float mMinX = -5f;

	private float mMaxX = 5f;

	private float mMinZ = 5f;

	private float mMaxZ = 5f;

	/// <summary>
	/// True from the start to the end of TurnAround, so Update does not interrupt a turn already
	/// under way.
	/// </summary>
	private bool isTurning;

	/// <summary>
	/// Set while MoveToTarget is walking, after any first turn; Update only redirects the sheep
	/// while this is set.
	/// </summary>
	private bool MoveToTargetCoroutineRunning;

	[SerializeField]
	private List<AnimationClip> RandomAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> OnClickAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> IdleAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> EatAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AnimationClip> LightingAnimations = new List<AnimationClip>();

	[SerializeField]
	private List<AudioClip> MaehSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> JumpSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> OnClickSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> YawnSounds = new List<AudioClip>();

	[SerializeField]
	private List<AudioClip> LightningHitSounds = new List<AudioClip>();

	/// <summary>
	/// Current destination in the parent's local space; Update treats Vector3.zero as having no
	/// target.
	/// </summary>
	private Vector3 myCurrentTarget;

	public Vector2 hatOrientation;

	[SerializeField]
	private Transform myShadowObject;

	[SerializeField]
	private Transform BodyTransform;

	private Vector3 myFinalSize = new Vector3(1f, 1f, 1f);

	private ShadowPositioner myShadow;

	[SerializeField]
	private AudioClip EatSound;

	private Animator mAnimator;

	/// <summary>
	/// Time fed to the spawn curve; it starts negative so growth is delayed.
	/// </summary>
	private float SpawnTimer;

	private int animIndex;

	/// <summary>
	/// Downward speed that grows by the frame time on each physics step while the sheep is above
	/// the ground.
	/// </summary>
	private float fallSpeed;

	/// <summary>
	/// Set by DragBegin and cleared by DragEnd; myPhysics lifts the sheep while this is set and
	/// lets it fall otherwise.
	/// </summary>
	private bool carried;

	[SerializeField]
	private Transform shadowThrowTransform;

	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		obj.layer = newLayer;
		foreach (Transform item in obj.transform)
		{
			SetLayerRecursively(item.gameObject, newLayer);
		}
	}

	private void Start()
	{
		// Animate adds twice the frame time until the value passes 2.5, so a start of -6 takes
		// 4.25 seconds to finish the spawn tween.
		SpawnTimer = Random.Range(-5f, -8f);
		// Mathf.Sign of 0 is 1, so the sheep first faces the positive x scale side.
		transform.localScale = Vector3.zero;
		myShadow = myShadowObject.GetComponent<ShadowPositioner>();
		mAnimator = GetComponent<Animator>();
		StartCoroutine(Idle(0.1f));
	}

	private void Animate()
	{
		if (SpawnTimer <= 2.5f)
		{
			SpawnTimer += Time.deltaTime * 2f;
			// Multiplies by the current x sign, so a turn made during the spawn is kept while the
			// size grows.
			transform.localScale = Vector3.Scale(myFinalSize, new Vector3(Mathf.Sign(transform.localScale.x), 1f, 1f)) * WorldCreator.Instance.SpawnTween.Evaluate(SpawnTimer);
		}
	}

	private void Update()
	{
		// During a walk, if the target is now on the other side on screen and no turn is running,
		// the walk is dropped and a fresh random target is chosen.
		if (myCurrentTarget != Vector3.zero && SheepNotAlignedWithDirection() && MoveToTargetCoroutineRunning && !isTurning)
		{
			StopAllCoroutines();
			StartCoroutine(MoveRandomly());
		}
		Animate();
	}

	private void FixedUpdate()
	{
		myPhysics();
	}

	private IEnumerator Idle(float fadeDuration = 0.1f)
	{
		int animIndex = Random.Range(0, IdleAnimations.Count);
		string animName = IdleAnimations[animIndex].name;
		mAnimator.CrossFade(animName, fadeDuration);
		// The sheep idles for 5 to 10 seconds before the next action is chosen.
		yield return new WaitForSeconds(Random.Range(5f, 10f));
		Transform targetTransform = null;
		// Half the time it looks for grass, taking the first collider within 2.5 units whose name
		// contains "Grass".
		if (Random.value < 0.5f)
		{
			Collider[] hits = Physics.OverlapSphere(transform.position, 2.5f);
			int i = 0;
			while (i < hits.Length && targetTransform == null)
			{
				if (hits[i].name.Contains("Grass"))
				{
					targetTransform = hits[i].transform;
				}
				i++;
			}
		}
		// If grass is found the sheep eats it; otherwise about 60% of the time a random animation
		// plays and the rest of the time it walks somewhere.
		if (targetTransform != null)
		{
			StartCoroutine(EatGrass(targetTransform));
		}
		else if (Random.value > 0.4f)
		{
			StartCoroutine(PlayRandomAnimation());
		}
		else
		{
			StartCoroutine(MoveRandomly());
		}
	}

	private IEnumerator PlayRandomAnimation()
	{
		animIndex = Random.Range(0, RandomAnimations.Count);
		string animName = RandomAnimations[animIndex].name;
		float animLenght = RandomAnimations[animIndex].length;
		mAnimator.CrossFade(animName, 0.1f);
		// The clip name picks a matching sound, delayed so it lines up with the animation.
		if (animName.Contains("bah"))
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = MaehSounds[Random.Range(0, MaehSounds.Count)];
			GetComponent<AudioSource>().PlayDelayed(0.5f);
		}
		else if (animName.Contains("yawn"))
		{
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = YawnSounds[Random.Range(0, YawnSounds.Count)];
			GetComponent<AudioSource>().PlayDelayed(3.5f);
		}
		// Ending 0.2 seconds early lets the next crossfade overlap the end of the clip.
		yield return new WaitForSeconds(animLenght - 0.2f);
		StartCoroutine(MoveRandomly());
	}

	private IEnumerator PlayOnClickAnimation()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().PlayOneShot(OnClickSounds[Random.Range(0, OnClickSounds.Count)]);
		int animIndex = Random.Range(0, OnClickAnimations.Count);
		string animName = OnClickAnimations[animIndex].name;
		float animLenght = OnClickAnimations[animIndex].length;
		mAnimator.CrossFade(animName, 0.1f);
		yield return new WaitForSeconds(animLenght);
		StartCoroutine(MoveRandomly());
	}

	public bool isTargetRightInScreenSpace()
	{
		// myCurrentTarget is in the parent's local space, so it is converted to world and then
		// screen space. The camera's roll is applied to the offset so that "right" follows the
		// tilted view.
		Vector3 v = Camera.main.WorldToScreenPoint(transform.parent.TransformPoint(myCurrentTarget)) - Camera.main.WorldToScreenPoint(transform.position);
		return Rotate(v, Camera.main.transform.eulerAngles.z).x > 0f;
	}

	public void HitByThunder()
	{
		Sheep_StopAllCoroutine();
		StartCoroutine(OnHitByThunder());
	}

	public IEnumerator OnHitByThunder()
	{
		// Short random delay before the sheep reacts to the strike.
		yield return new WaitForSeconds(Random.Range(0.15f, 0.2f));
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 1f;
		GetComponent<AudioSource>().PlayOneShot(LightningHitSounds[Random.Range(0, LightningHitSounds.Count)]);
		int animIndex = Random.Range(0, LightingAnimations.Count);
		string animName = LightingAnimations[animIndex].name;
		float animLenght = LightingAnimations[animIndex].length;
		mAnimator.CrossFade(animName, 0.1f);
		yield return new WaitForSeconds(animLenght - 0.2f);
		StartCoroutine(Idle(0.1f));
	}

	/// <summary>
	/// Rotates a 2D vector counterclockwise by the given degrees; (1, 0) rotated by 90 gives (0,
	/// 1).
	/// </summary>
	public Vector2 Rotate(Vector2 v, float degrees)
	{
		float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
		float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
		float x = v.x;
		float y = v.y;
		v.x = cos * x - sin * y;
		v.y = sin * x + cos * y;
		return v;
	}

	private bool isSheepLookingRight()
	{
		// A negative x scale counts as facing right.
		return Mathf.Sign(transform.localScale.x) < 0f;
	}

	private bool SheepNotAlignedWithDirection()
	{
		// True when the facing and the target's side disagree, which means a turn is needed.
		return isSheepLookingRight() != isTargetRightInScreenSpace();
	}

	private IEnumerator MoveToTarget(Vector3 target)
	{
		myCurrentTarget = target;
		if (SheepNotAlignedWithDirection())
		{
			yield return StartCoroutine(TurnAround());
		}
		// Set only after the first turn, so Update cannot restart the walk while that turn runs.
		MoveToTargetCoroutineRunning = true;
		mAnimator.CrossFade("babybody_walk", 0.1f);
		// The walk ends once within 0.2 units of the target (0.04 squared).
		while ((target - transform.localPosition).sqrMagnitude > 0.04f)
		{
			if (SheepNotAlignedWithDirection())
			{
				yield return StartCoroutine(TurnAround());
				mAnimator.CrossFade("babybody_walk", 0.1f);
			}
			Vector3 direction = (target - transform.localPosition).normalized;
			// Moves 0.4 local units per second, with y held at 0 so the walk stays on the ground.
			Vector3 point = transform.localPosition + direction * 0.4f * Time.deltaTime;
			point.y = 0f;
			transform.localPosition = point;
			yield return null;
		}
		MoveToTargetCoroutineRunning = false;
	}

	private IEnumerator MoveRandomly()
	{
		// Waits for the walk to finish, then returns to Idle.
		yield return StartCoroutine(MoveToTarget(FindTargetPosition()));
		StartCoroutine(Idle(0.1f));
	}

	private IEnumerator EatGrass(Transform targetTransform)
	{
		// The sheep stands 0.75 units beside the grass on its own side and 0.4 further along z; a
		// sheep at x -2 heading for grass at x 1 aims for x 0.25.
		Vector3 offset = new Vector3(transform.localPosition.x < targetTransform.localPosition.x ? -0.75f : 0.75f, 0f, 0.4f);
		Vector3 target = targetTransform.localPosition + offset;
		target.y = 0f;
		yield return StartCoroutine(MoveToTarget(target));
		// Aiming at the grass itself makes the facing check turn the sheep toward the grass and
		// not toward the spot where it stands.
		myCurrentTarget = targetTransform.localPosition;
		if (SheepNotAlignedWithDirection())
		{
			yield return StartCoroutine(TurnAround());
		}
		int animIndex = Random.Range(0, EatAnimations.Count);
		string animName = EatAnimations[animIndex].name;
		mAnimator.CrossFade(animName, 0.1f);
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().volume = 0.7f;
		GetComponent<AudioSource>().clip = EatSound;
		GetComponent<AudioSource>().PlayDelayed(0.5f);
		// The meal lasts 4.5 seconds whatever the length of the clip.
		yield return new WaitForSeconds(4.5f);
		StartCoroutine(MoveRandomly());
	}

	private IEnumerator TurnAround(bool idleAfterwards = false)
	{
		// Each half of the turn takes 0.25 seconds, and the sprite is mirrored between them by
		// negating the x scale.
		isTurning = true;
		mAnimator.CrossFade("babyanimation_turn_01", 0.1f);
		float t = 0f;
		float duration = 0.25f;
		while (t < duration)
		{
			t = Mathf.Min(t + Time.deltaTime, duration);
			yield return null;
		}
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		mAnimator.CrossFade("babyanimation_turn_02", 0.1f);
		t = 0f;
		duration = 0.25f;
		while (t < duration)
		{
			t = Mathf.Min(t + Time.deltaTime, duration);
			if (idleAfterwards)
			{
				yield return StartCoroutine(Idle());
				continue;
			}
			yield return null;
		}
		isTurning = false;
	}

	private Vector3 FindTargetPosition()
	{
		// Bounds are centred on the parent's origin, so a world size of 10 in x gives targets from
		// -5 to 5.
		mMinX = -WorldCreator.core.size.x / 2f;
		mMaxX = WorldCreator.core.size.x / 2f;
		mMinZ = -WorldCreator.core.size.z / 2f;
		mMaxZ = WorldCreator.core.size.z / 2f;
		Vector3 position = new Vector3(Random.Range(mMinX, mMaxX), 0f, Random.Range(mMinZ, mMaxZ));
		return position;
	}

	/// <summary>
	/// TouchHit and DragEnd lead back into the behaviour loop, while DragActive and DragBegin only
	/// set a pose and leave the sheep waiting for the next message.
	/// </summary>
	public void OnReceiveMessage(GameObject sender, string message, float[] param)
	{
		if (message == "TouchHit")
		{
			Sheep_StopAllCoroutine();
			StartCoroutine(PlayOnClickAnimation());
		}
		else if (message == "DragActive")
		{
			Sheep_StopAllCoroutine();
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(OnClickSounds[Random.Range(0, OnClickSounds.Count)]);
			StartCoroutine(StartCarry());
		}
		else if (message == "DragBegin")
		{
			Sheep_StopAllCoroutine();
			carried = true;
			StartCoroutine(StartCarryMove());
		}
		else if (message == "DragEnd")
		{
			carried = false;
			Sheep_StopAllCoroutine();
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().PlayOneShot(JumpSounds[Random.Range(0, JumpSounds.Count)]);
			MoveToTargetCoroutineRunning = false;
			StartCoroutine(StopCarry());
		}
	}

	private void myPhysics()
	{
		// The shadow shrinks as the sheep rises: at world height 0 its scale is 0.55, and at 1.5
		// it is 0.3.
		myShadow.SetScale((2.2f - shadowThrowTransform.position.y / 1.5f) * 0.25f);
		if (carried)
		{
			if (transform.localPosition.y < 1f)
			{
				// Eases toward a carry height of 1, closing about seven times the frame time's
				// share of the remaining gap on each step.
				float y = Mathf.Lerp(transform.localPosition.y, 1f, Time.deltaTime * 7f);
				transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
			}
		}
		else
		{
			if (transform.localPosition.y > 0f)
			{
				// The speed grows the longer the sheep is in the air, and each step drops it by
				// ten times that speed.
				fallSpeed += Time.deltaTime;
			}
			else if (transform.localPosition.y != 0f && fallSpeed != 0f)
			{
				// Once the sheep is below the ground with speed left over, it is snapped back to 0
				// and the speed is cleared.
				fallSpeed = 0f;
				transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
			}
			// With fallSpeed at 0 this moves nothing, so a resting sheep stays where it is.
			transform.localPosition -= new Vector3(0f, 10f * fallSpeed * Time.deltaTime, 0f);
		}
	}

	private void Sheep_StopAllCoroutine()
	{
		// Cleared together with stopping coroutines, since a stopped MoveToTarget or TurnAround
		// never reaches its own reset.
		MoveToTargetCoroutineRunning = false;
		isTurning = false;
		StopAllCoroutines();
	}

	private IEnumerator StopCarry()
	{
		// Plays the falling clip for 0.3 seconds and the landing clip for 1 second before Idle
		// resumes.
		mAnimator.CrossFade("babyanimation_falling", 0.1f);
		yield return new WaitForSeconds(0.3f);
		mAnimator.CrossFade("babyanimation_landing", 0.1f);
		yield return new WaitForSeconds(1f);
		StartCoroutine(Idle(0.1f));
	}

	private IEnumerator StartCarry()
	{
		// Nothing follows this pose until another message arrives.
		int animIndex = Random.Range(0, OnClickAnimations.Count);
		string animName = OnClickAnimations[animIndex].name;
		mAnimator.CrossFade(animName, 0.1f);
		yield return new WaitForSeconds(0.1f);
	}

	private IEnumerator StartCarryMove()
	{
		mAnimator.CrossFade("babybody_carry", 0.15f);
		yield return new WaitForSeconds(0.1f);
	}
}
