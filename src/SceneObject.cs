/*
 * Gives a scene object a pop-in scale animation on spawn and a short bounce when touched or
 * dropped after a drag. Both animations scale each child transform carrying LookAtCamera from the
 * scales recorded in localScaleOnStart, driven by curves taken from WorldCreator. Each uses a
 * timer that counts up in Update and is parked at 3 when done; 3 or more means idle. Sheep skip
 * both.
 */
using UnityEngine;
using System.Collections;
using System;

public class SceneObject : MonoBehaviour, IReceiver {
    [SerializeField]
    bool isCloud = false;

    AnimationCurve SpawnCurve = null;
    AnimationCurve OnClickCurve = null;

    public float SpawnTimer = 0;   
    [HideInInspector]
    public float longTouchTreshold = 0.075f;
    
	Vector3[] localScaleOnStart;
	Transform[] scaleObjects;
    Transform[] SpawnScaleObjects;
	float scaleVal = 0;
	float timer = 4;

    bool isSheep = false;


    public bool isDraggable = true;
    [HideInInspector]
    public bool isBeingDragged = false;

    void Awake()
    {
        DetermineSize();
    }

    void Start()
    {
        SpawnCurve = WorldCreator.Instance.SpawnTween;
        OnClickCurve = WorldCreator.Instance.OnClickCurve;
        if (this.GetComponent<WorldCreator>())
        {
            longTouchTreshold = 0.0f;
        }
        isSheep = GetComponent<DummySheepVR>() || GetComponent<BabySheepAR>();

        StartCoroutine(PlaySpawnAnimation());

    }

    void Update()
    {
        Animate();
        AnimateSpawn();
    }

	
	
	/// <summary>
	/// scaleVal is the object's height in world-creator units: fixed for sheep dummies and clouds,
	/// otherwise the y size of all child renderer bounds, divided by the WorldCreator's x scale.
	/// Larger values make the bounce smaller.
	/// </summary>
	void DetermineSize()
	{
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			b.Encapsulate(r.bounds);			
		}
        if (GetComponent<DummySheepVR>())
            scaleVal = 4;
        else if (GetComponent<Cloud>())
            scaleVal = 0.85f;
        else
		    scaleVal = b.size.y;
        scaleVal /= WorldCreator.Instance.transform.localScale.x;
	}

    void Animate()
    {
        //OnClickAnimation
        if (timer < 3)
        {
            // Advancing 3 per second and parking at 3 once past 1 makes a bounce last about a
            // third of a second. Example: scaleVal 2 gives a y stretch of the curve value times
            // 0.0825.
            timer += Time.deltaTime * 3;
            for (int i = 0; i < this.scaleObjects.Length; i++)
            {
                Transform t = scaleObjects[i];
                if (!this.isCloud)
                    t.localScale = new Vector3(t.localScale.x, this.localScaleOnStart[i].y + OnClickCurve.Evaluate(timer) * (1.1f / scaleVal) * 0.15f, t.localScale.z);
                else
                    t.localScale = new Vector3(
                            localScaleOnStart[i].x + OnClickCurve.Evaluate(timer) * (1.0f / scaleVal) * 0.1f,
                            localScaleOnStart[i].y + OnClickCurve.Evaluate(timer) * (1.0f / scaleVal) * 0.1f,
                            t.localScale.z
                        );

            }
            if (timer >= 1)
                timer = 3;
        }
    }

    void AnimateSpawn()
    {
        if (this.isSheep)
            return;
        //SpawnAnimation
        if (SpawnTimer < 3)
        {
            // At 2 per second the pop-in lasts half a second from 0; a negative start delays it.
            SpawnTimer += Time.deltaTime * 2;
            for (int i = 0; i < this.SpawnScaleObjects.Length; i++)
            {
                Transform t = SpawnScaleObjects[i];
                if (!this.isCloud)
                    t.localScale = new Vector3(
                        localScaleOnStart[i].x * SpawnCurve.Evaluate(SpawnTimer), 
                        localScaleOnStart[i].y * SpawnCurve.Evaluate(SpawnTimer), 
                        t.localScale.z);
                else
                    t.localScale = new Vector3(
                        localScaleOnStart[i].x * SpawnCurve.Evaluate(SpawnTimer),
                        localScaleOnStart[i].y * SpawnCurve.Evaluate(SpawnTimer),
                        t.localScale.z
                );
            }
            if (SpawnTimer >= 1)
                SpawnTimer = 3;
        }
    }
	
  public void OnReceiveMessage(GameObject sender, string message, float[] param)
    {
        if (message == "TouchHit" || message == "DragEnd")
        {
            PlayAnimation();
        }
    }

    public IEnumerator PlaySpawnAnimation()
    {
        // The coroutine body runs synchronously up to its yield, so these arrays are filled inside
        // Start before the first Update reads them.
        if (!this.isSheep)
        {
            int i = 0;
            int count = GetComponentsInChildren<LookAtCamera>().Length;
            localScaleOnStart = new Vector3[count];
            SpawnScaleObjects = new Transform[count];
            foreach (LookAtCamera t in GetComponentsInChildren<LookAtCamera>())
            {
                this.localScaleOnStart[i] = t.transform.localScale;
                SpawnScaleObjects[i] = t.transform;
                // Children start at zero x and y scale, and AnimateSpawn grows them back toward
                // the recorded scale.
                SpawnScaleObjects[i].localScale = new Vector3(0, 0, t.transform.localScale.z);
                i++;
            }
            // Objects spawned within 3 s of world creation get a start between -5 and -0.5,
            // staggering their pop-in by 0.25 to 2.5 s.
            if (Time.realtimeSinceStartup - WorldCreator.Instance.WorldCreationTimeStamp < 3)
                this.SpawnTimer = UnityEngine.Random.Range(-0.5f, -5f);
            else
                this.SpawnTimer = 0;
           
        }
        yield return null;
    }

	public void PlayAnimation()
	{
        // A new tap is ignored while a bounce or the spawn pop-in is still running.
        if (this.isSheep || timer < 3 || SpawnTimer < 3)
            return;
		int i = 0;
		// localScaleOnStart is shared with the spawn animation; the guard above ensures the pop-in
		// has finished before it is overwritten with the current scales.
		this.localScaleOnStart = new Vector3[GetComponentsInChildren<LookAtCamera>().Length];
		this.scaleObjects = new Transform[GetComponentsInChildren<LookAtCamera>().Length];
        
        foreach (LookAtCamera t in GetComponentsInChildren<LookAtCamera>())
        {
            this.localScaleOnStart[i] = t.transform.localScale;
            this.scaleObjects[i] = t.transform;
            i++;
        }
		
        // Zero restarts Animate's bounce from the start of OnClickCurve.
        timer = 0;
	}
}
