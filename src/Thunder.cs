/*
 * Draws a lightning bolt from a thunder cloud down to a point below it. The parent Cloud calls
 * StartThunder, which builds a sprite-textured mesh child, hides the template sprite, strikes a
 * sheep standing near the hit point and sets the bolt's height scale to zero. Update then aims and
 * stretches the bolt over the flash duration and calls Reset, which spawns the ground effect,
 * destroys the mesh children and schedules the next random strike. The resetted flag allows one
 * bolt at a time, and between bolts Update shows a warning overlay before firing on its own.
 */
using UnityEngine;

using System;

public class Thunder : MonoBehaviour {

	public Transform mCloud;
	
	public SpriteRenderer thunderOverlay;

	float mMaxSize;
	Vector3 mScale = Vector3.zero;
	float mTimer;
	float mFlashDuration;
	Vector3 mHitPoint = Vector3.zero;
	
	SpriteRenderer childSpriteRenderer;
	
	public GameObject ThunderGroundFX;
	
	void Activate()
	{
		thunderOverlay.gameObject.SetActive(true);
	}

	void Deactivate()
	{
		thunderOverlay.gameObject.SetActive(false);
	}

	Cloud myCloud;
	// Use this for initialization
	void Start () {
		myCloud = transform.parent.GetComponent<Cloud>();
		nextThunderTime = Time.time + UnityEngine.Random.Range(10f, 20f);//random time the first time
	}

	bool resetted = true;
	float nextThunderTime;
	public void StartThunder(Transform cloud, Vector3 hitPoint, float duration)
	{
		// A call made while a bolt is running is ignored until Reset sets resetted again.
		if (!resetted)
			return;
		Deactivate();
		resetted = false;

		//start thunder	
		if (!childSpriteRenderer)
		{
			childSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
		}
		childSpriteRenderer.gameObject.SetActive(true);
		childSpriteRenderer.enabled = true;
		Texture texture = childSpriteRenderer.sprite.texture;
		Rect rect = childSpriteRenderer.sprite.textureRect;
		
		
		Mesh mesh = new Mesh();
		
		//thunder must respect different pivot points of the sprite!!! - this mesh starts from center top and goes down till -1f - not correct...
		mesh.vertices = new[]{
			new Vector3(-childSpriteRenderer.sprite.bounds.extents.x, -1f, 			0f),
			new Vector3(childSpriteRenderer.sprite.bounds.extents.x, -1f, 			0f),
			new Vector3(-childSpriteRenderer.sprite.bounds.extents.x, 0f, 			0f),
			new Vector3(childSpriteRenderer.sprite.bounds.extents.x, 0f, 			0f),
			new Vector3(-childSpriteRenderer.sprite.bounds.extents.x, 1f, 			0f),
			new Vector3(childSpriteRenderer.sprite.bounds.extents.x, 1f, 			0f)
		};
		
		
		
		mesh.normals = new[]{ Vector3.back, Vector3.back,
			Vector3.back, Vector3.back,
			Vector3.back, Vector3.back };
		
		// The lower quad maps the sprite's texture rect. The upper pair of vertices repeats the
		// top row, so the upper quad stretches that edge.
		mesh.uv = new[]
		{
			new Vector2(rect.xMin/texture.width, rect.yMin/texture.height), new Vector2(rect.xMax/texture.width, rect.yMin/texture.height),
			new Vector2(rect.xMin/texture.width, rect.yMax/texture.height), new Vector2(rect.xMax/texture.width, rect.yMax/texture.height),
			new Vector2(rect.xMin/texture.width, rect.yMax/texture.height), new Vector2(rect.xMax/texture.width, rect.yMax/texture.height)
		};
		
		mesh.triangles = new int[]{0, 3, 1, 0, 2, 3, 2, 5, 3, 2, 4, 5};
		
		
		GameObject lightningObject = new GameObject("meshRenderer");
		lightningObject.transform.parent = transform;
		lightningObject.transform.localPosition = Vector3.zero;
		
		MeshRenderer lightningRenderer = lightningObject.AddComponent<MeshRenderer>();
		
		
		MeshFilter lightningFilter = lightningObject.AddComponent<MeshFilter>();
		
		lightningFilter.mesh = mesh;
		// Each bolt gets its own material copy, which Reset destroys along with the mesh.
		lightningRenderer.material = new Material(childSpriteRenderer.renderer.material);
		lightningRenderer.material.mainTexture = texture;
		
		childSpriteRenderer.gameObject.SetActive(false);
		lightningObject.transform.localScale = Vector3.one;
		
		mTimer = 0f;
		mFlashDuration = duration;
		
		mCloud = cloud;
		mHitPoint = hitPoint;
		
		//finding sheeps that could be hit!
		GameObject hitsheep = this.getClosestSheep(hitPoint);
		// Each component call has its own try, so a sheep holding only one of the two still gets
		// hit. A missing component throws there and the exception is ignored.
		if (hitsheep != null)
		{
			try 
			{
				hitsheep.transform.parent.GetComponent<DummySheepVR>().HitByThunder();
			}
			catch{}
			try 
			{
				hitsheep.GetComponent<BabySheepAR>().HitByThunder();
			}
			catch{}
		}
		
		// The height scale starts at zero so the bolt grows out from the cloud in Update.
		mScale = new Vector3(1f, 0.0f, 1f);
		transform.localScale = mScale;
		
	}

	GameObject getClosestSheep(Vector3 to)
	{
		GameObject[] sheeps = GameObject.FindGameObjectsWithTag("Sheep");
		
		GameObject closestSheep = null;
		
		foreach (GameObject sheep in sheeps) 
		{
			if (closestSheep == null) 
			{
				closestSheep = sheep;
			}
			
			// Uses <=, so among sheep at equal distance the later one in the array wins.
			if ((Vector3.Distance(to, sheep.transform.position)) <= (Vector3.Distance(to, closestSheep.transform.position))) 
			{
				closestSheep = sheep;
			}
		}

		if (closestSheep == null)
		{
			return null;
		}
		
		// The sheep nearest in 3D counts as hit only within 1.2 units horizontally; height is
		// ignored.
		float dis = Vector2.Distance(new Vector2(to.x, to.z), new Vector2(closestSheep.transform.position.x, closestSheep.transform.position.z));
		if (dis < 1.2f)
		{
			return closestSheep;
		}
		return null;
	}

	
	// Update is called once per frame
	public void Update () {
		if (myCloud.type != Cloud.Type.thunder)
			return;

		if (resetted)
		{
			//random thunder from time to time
			if (Time.time > nextThunderTime && thunderOverlay.gameObject.activeSelf)
			{
				// An automatic strike waits for the warning overlay, which Update turns on only
				// while the cloud's sprite is visible.
				myCloud.StartThunderLightning();
			}
			else
			{
				//start thunder ready animation
				SpriteRenderer r = 	transform.parent.GetComponentInChildren<SpriteRenderer>();
				if (r.isVisible)
				{			
					// The overlay appears 1.75 seconds before the strike, and its sound plays only
					// on the frame it turns on.
					if (Time.time > (nextThunderTime - 1.75f))
					{
						if (!thunderOverlay.gameObject.activeSelf)
						{
							audio.Play();
						}
						Activate();
					}
				}	
			}
		}
		else
		{
			mTimer += Time.deltaTime;

			//find out angle
			float cat = (mHitPoint.y - transform.position.y);
			float go = (mHitPoint.x - transform.position.x);
			float an = Mathf.Atan2(cat, go);
			// A hit point straight below gives an atan2 of -90 degrees and so no rotation; z is
			// ignored.
			transform.rotation = Quaternion.Euler(0f, 0f, an * Mathf.Rad2Deg + 90);


			mMaxSize = Vector3.Distance(mCloud.position, mHitPoint);	
			float t = Mathf.Clamp01(mTimer / (mFlashDuration * 0.7f));
			
			mScale = new Vector3(1.0f, 0.0f, 1f);
			
			if (mCloud.localScale.y != 0)
			{	
				// Dividing by the cloud's y scale cancels the parent's scale. With a 0.3 second
				// flash the bolt reaches full length at 0.21 s, and Reset runs at t = 0.95, about
				// 0.2 s.
				mScale.y = Mathf.Lerp(0f, mMaxSize, t) / mCloud.localScale.y;
			}
			
			
			transform.localScale = mScale;
			
			if (t >= 0.95f)
			{
				if (mHitPoint != Vector3.zero && !resetted)
				{
					Reset();
				}
			}
		}
	}

	public void Reset()
	{
		Instantiate(ThunderGroundFX, mHitPoint + new Vector3(0,2,0), Quaternion.identity);
		
		// Starts at index 1 so the first child, the sprite and overlay holder, is kept while the
		// bolt meshes are destroyed, with the mesh and material made for each.
		for (int index = 1; index < transform.childCount; ++index)
		{
			// Destroy takes effect at the end of the frame, so childCount stays fixed while the
			// loop runs.
			Destroy(transform.GetChild(index).GetComponent<MeshFilter>().mesh);
			Destroy(transform.GetChild(index).renderer.material);
			Destroy(transform.GetChild(index).gameObject);
		}
		resetted = true;
		nextThunderTime = Time.time + UnityEngine.Random.Range(10f, 20f);//random time until the next thunder
	}
}
