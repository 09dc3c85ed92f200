/*
 * Drives one drifting cloud. A spawner calls SetSpeed and SetSize right after creating it, and
 * these pick a random sprite, collider box and shadow scale, plus the rain particle setup for rain
 * clouds. Each frame Update moves the cloud left by speed times the world's windyness and fades it
 * by camera distance or at the screen edge; it destroys the cloud once its alpha drops below zero.
 * Rain runs on a countdown in rainTimer that Update ends, and touches and drags arrive through
 * OnReceiveMessage. Thunder clouds pass bolt drawing to a Thunder component, and every sound goes
 * through the object's single audio source, so each new clip stops the last.
 */
using UnityEngine;
using System.Collections;

public class Cloud : MonoBehaviour, IReceiver
{

	public float speed;

	private SpriteRenderer sprite;
	private BoxCollider col;
	private ParticleSystem RainPS;
	
	[SerializeField]
	private Thunder myThunder;
	
	[SerializeField]
	private AudioClip thunder;
	
	[SerializeField]
	private AudioClip lightning;

	[SerializeField]
	private AudioClip rain;

	/// <summary>
	/// Read by OnReceiveMessage to choose how touches and drags act, and by Thunder.Update, which
	/// does nothing unless this is thunder.
	/// </summary>
	public Type type;

	[SerializeField]
	private Sprite[] Large_Normal;

	[SerializeField]
	private Sprite[] Medium_Normal;

	[SerializeField]
	private Sprite[] Small_Normal;

	[SerializeField]
	private Sprite[] Large_Rain;

	[SerializeField]
	private Sprite[] Medium_Rain;

	[SerializeField]
	private Sprite[] Small_Rain;

	[SerializeField]
	private Sprite[] Large_Thunder;

	[SerializeField]
	private ShadowPositioner shadow;



	public enum Size
	{
		Large,
		Medium,
		Small
	}

	public enum Type
	{
		rain,
		thunder,
		normal
	}

	// Use this for initialization
	void Start()
	{
		// Zeroes the alpha so a new cloud starts invisible and fades in through Update.
		GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		RainPS = GetComponentInChildren<ParticleSystem>();
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
	}

	/// <summary>
	/// The short wait lets this alpha land after Start has zeroed it, so clouds placed on screen at
	/// once start fully visible.
	/// </summary>
	public IEnumerator SetAlpha(float alpha)
	{
		yield return new WaitForSeconds(0.05f);
		sprite.color = new Color(1f, 1f, 1f, alpha);
	}

	public void SetSize(Size size, Type type)
	{
		this.transform.localScale = Vector3.one;
		//define scale of shadow
		switch (size)
		{
			case Size.Large:
				switch (type)
				{
				case Type.normal:
					shadow.SetScale(1.2f);
					break;
				case Type.rain:	
					shadow.SetScale(2f);
					break;
				case Type.thunder:
					shadow.SetScale(2.2f);
					break;
				}
				
				break;
			case Size.Medium:
				switch (type)
				{
				case Type.normal:
					shadow.SetScale(0.5f);
					break;
				case Type.rain:	
					shadow.SetScale(1.1f);
					break;
				}
				
				break;
			case Size.Small:
				switch (type)
				{
				case Type.normal:
					shadow.SetScale(0.4f);
					break;
				case Type.rain:	
					shadow.SetScale(0.6f);
					break;
				}
				break;
		}
		this.type = type;

		// Components are fetched here as well as in Start because SetSize runs right after the
		// cloud is created, before Start.
		sprite = GetComponentInChildren<SpriteRenderer>();
		col = GetComponentInChildren<BoxCollider>();
		RainPS = GetComponentInChildren<ParticleSystem>();
		switch (size)
		{
			case Size.Small:
				switch (type)
				{
				case Type.normal:
					sprite.sprite = Small_Normal[UnityEngine.Random.Range(0, Small_Normal.Length)];
					break;
				case Type.rain:
					
					sprite.sprite = Small_Rain[UnityEngine.Random.Range(0, Small_Rain.Length)];
					
					//raining
					RainPS.transform.localScale = Vector3.one * 0.3f;
					RainPS.transform.localPosition = new Vector3(0f, -0.075f, 0f);
					// Emission is scaled from its current rate: small rain clouds get 15 percent
					// and medium 35 percent, while large keep the rate unchanged.
					RainPS.emissionRate *= 0.15f;
					// Half of the rain clouds start raining on their own after a random 7 to 20
					// seconds, and only if they are visible then.
					if (UnityEngine.Random.value > 0.5f)
					{
						StartCoroutine(StartRaining(UnityEngine.Random.Range(7f, 20f)));
					}
					break;
				case Type.thunder:
					break;
				}
				
				col.size = new Vector3(0.5f, 0.25f, 0.2f);
				col.center = Vector3.zero;
				break;
			case Size.Medium:
				switch (type)
				{
				case Type.normal:
					sprite.sprite = Medium_Normal[UnityEngine.Random.Range(0, Medium_Normal.Length)];
					break;
				case Type.rain:
					
					sprite.sprite = Medium_Rain[UnityEngine.Random.Range(0, Medium_Rain.Length)];
					
					//raining
					RainPS.transform.localScale = Vector3.one * 0.5f;
					RainPS.transform.localPosition = new Vector3(0f, -0.1f, 0f);
					RainPS.emissionRate *= 0.35f;
					if (UnityEngine.Random.value > 0.5f)
					{
						StartCoroutine(StartRaining(UnityEngine.Random.Range(7f, 20f)));
					}
					break;
				case Type.thunder:
					break;
				}
				col.size = new Vector3(0.6f, 0.4f, 0.2f);
				col.center = Vector3.zero;
				break;
			case Size.Large:
				switch (type)
				{
				case Type.normal:
					sprite.sprite = Large_Normal[UnityEngine.Random.Range(0, Large_Normal.Length)];					
					col.size = new Vector3(1f, 0.6f, 0.2f);
					break;
				case Type.rain:
					
					sprite.sprite = Large_Rain[UnityEngine.Random.Range(0, Large_Rain.Length)];
					
					//raining
					RainPS.transform.localPosition = new Vector3(0f, -0.38f, 0f);
					RainPS.transform.localScale = Vector3.one * 1.2f;
					if (UnityEngine.Random.value > 0.5f)
					{
						StartCoroutine(StartRaining(UnityEngine.Random.Range(7f, 20f)));
					}
					col.size = new Vector3(1.8f, 0.9f, 0.2f);
					break;
				case Type.thunder:
					col.size = new Vector3(1.7f, 1f, 0.2f);
					sprite.sprite = Large_Thunder[UnityEngine.Random.Range(0, Large_Thunder.Length)];
					break;
				}
				
				col.center = Vector3.zero;
				break;
		}
	}

	void Respawn()
	{
		StopSound();
		Destroy(gameObject);
	}

	/// <summary>
	/// Minus one means no timed rain. A positive value counts down the seconds of rain, and any
	/// other value makes Update stop the rain.
	/// </summary>
	private float rainTimer = -1;

	// Update is called once per frame
	void Update()
	{

		if (rainTimer > 0)
		{
			rainTimer -= Time.deltaTime;
		}
		else if (rainTimer != -1)
		{
			StopRain();

		}

		transform.localPosition += new Vector3(Time.deltaTime * -speed * WorldCreator.Instance.windyness, 0, 0);

		// Dividing by the world's x scale measures the camera distance in the world's unscaled
		// units.
		float dis = Vector3.Distance(Camera.main.transform.position, sprite.transform.position) / WorldCreator.Instance.transform.localScale.x;
		// Past half the core width plus 0.5 to the left, the cloud fades out at speed per second.
		// Near the camera, alpha is 1 minus ((6 minus dis) / 3.5) squared, so dis 4 gives about
		// 0.67 and dis 2.5 or less gives 0.
		if (transform.localPosition.x <= -WorldCreator.core.size.x / 2f - .5f)
		{
			//off-screen
			StopRain();
			sprite.color = new Color(1f, 1f, 1f, sprite.color.a - Time.deltaTime * speed);
		}
		else if (dis < 6f)
		{
			//fade out when close to camera
			sprite.color = new Color(1f, 1f, 1f, Mathf.Clamp(1f - Mathf.Pow((6f - dis) / 3.5f, 2f), 0f, 1f));
		}
		else if (sprite.color.a <= 1f)
		{
			//fade in
			sprite.color = new Color(1f, 1f, 1f, sprite.color.a + Time.deltaTime * speed);
		}

		//set collider enabled when cloud-alpha >= 0.25f
		col.enabled = (sprite.color.a >= 0.25f);

		if (sprite.color.a < 0f)
		{
			Respawn();
		}
	}

	void StartRain(float delay)
	{
		RainPS.loop = false;
		RainPS.startDelay = delay;
		// The run time counts from this call, so the start delay is added to the 7 to 16 seconds,
		// and the sound is scheduled 0.2 seconds before the particles.
		rainTimer = RainPS.startDelay + UnityEngine.Random.Range(7f, 16f);//time how long it will be running
		RainPS.Play();
		StartSound(rain, delay - 0.2f);
	}

	IEnumerator StartRaining(float delay)
	{
		//only do this if renderer is visible - otherwise dont check...
		yield return new WaitForSeconds(delay);
		// The visibility check uses this cloud's own sprite.
		if (sprite.isVisible)
		{
			// Non-looping play with a 7 to 16 second timer; Update stops it when the timer runs
			// out. An invisible cloud skips the rain rather than postponing it.
			RainPS.loop = false;
			RainPS.startDelay = 0.2f;
			rainTimer = UnityEngine.Random.Range(7f, 16f);//time how long it will be running
			RainPS.Play();
			StartSound(rain, 0f);
		}
	}

	void StopRain()
	{
		// Update calls this every frame once the timer has run out, so the isPlaying check keeps
		// those calls from cutting off other clips on the shared audio source.
		if (RainPS.isPlaying)
		{
			RainPS.Stop();
			StopSound();
		}
	}

	public void StartThunderLightning()
	{
		StopSound();
		audio.loop = false;
		StartSound(lightning, 0f);
		CallThunderFX();
	}

	public void CallThunderFX()
	{
		// The hit point lies straight below the cloud at world y of minus 2, so a cloud at (3, 5,
		// 1) strikes (3, -2, 1).
		myThunder.StartThunder(transform, transform.position - new Vector3(0f, transform.position.y + 2f, 0f), 0.3f);
	}

	void StartSound(AudioClip clip, float delay)
	{
		audio.Stop();
		audio.clip = clip;
		audio.PlayDelayed(delay);
	}

	void StopSound()
	{
		audio.Stop();
	}

	public void OnReceiveMessage(GameObject sender, string message, float[] param)
	{
		// Touching a thunder cloud fires a bolt. Touching a rain cloud starts rain after 0.25
		// seconds, but only when no particles are alive.
		if (message == "TouchHit")
		{
			if (type == Type.thunder)
			{
				if (myThunder != null)
				{
					StartThunderLightning();
				}
			}
			else if (type == Type.rain)
			{
				//set start Rain if not yet started
				if (RainPS.particleCount == 0)
				{
					StartCoroutine(StartRaining(0.25f));
				}
			}
		}
		else if (message == "DragBegin")
		{
			// Dragging a rain cloud makes it rain in a loop with the timer off. Letting go gives
			// it 5 to 13 more seconds before Update stops it.
			if (type == Type.rain)
			{
				rainTimer = -1;//stop raining child timer
				RainPS.startDelay = 0f;
				RainPS.loop = true;
				RainPS.Play();
				StartSound(rain, 0f);
			}
		}
		else if (message == "DragEnd")
		{
			if (type == Type.rain)
			{
				rainTimer = UnityEngine.Random.Range(5f, 13f);
			}
		}
	}
}
