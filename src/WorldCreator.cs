/*
 * Generates a themed scene (farm, pirate or western) under this object. CreateRandomWorld destroys
 * the previous children, picks the scenario's grid sizes, prefab lists, weights and instance
 * limits, and turns the weights into a lottery list of prefab indices. Fill then spawns big
 * objects in a jittered grid over the _Core box and small ones on elliptical rings around the
 * _Outer object's origin. It draws from the lottery and drops any prefab whose instance limit runs
 * out, after which SpawnSheep scatters sheep over _Core. The static Instance, core and outer are
 * shared by every caller, so Init must run before Fill or SpawnSheep.
 */
using UnityEngine;
using System.Collections.Generic;
using SonyMobile.AREffect.Theme.Unity;

[System.Serializable]
public class WorldCreator : MonoBehaviour {
	/// <summary>
	/// Set by the first WorldCreator to wake; later ones leave it unchanged, and the Create*World
	/// methods always forward to it.
	/// </summary>
	static public WorldCreator Instance;
	/// <summary>
	/// Stays -1 until a world is built, then holds the clamped scenario 0, 1 or 2.
	/// </summary>
	static public int activeScenario = -1;
	
	[SerializeField]
	public AnimationCurve OnClickCurve;
	bool init = false;
	public float WorldCreationTimeStamp;

	#region Objects

	public List<GameObject> ObjectsPool_Big_Base;
	public List<GameObject> ObjectsPool_Small_Base;
	public List<GameObject> ObjectsPool_Clouds_Base;
	
	public Vector2 GridSize_Big;
	public Vector2 GridSize_Small;
	public Vector2 GridSize_Clouds;

	/// <summary>
	/// The RuntimeCopy lists are rebuilt for each world: the object list holds prefab indices
	/// repeated by weight, and the other lists are copies that Fill may decrement without touching
	/// the configured lists.
	/// </summary>
	public List<int> ObjectsPool_Big_RuntimeCopy;
	public List<int> WeightsPool_Big_RuntimeCopy;
	public List<int> InstancesPool_Big_RuntimeCopy;
	public List<int> ObjectsPool_Small_RuntimeCopy;
	public List<int> WeightsPool_Small_RuntimeCopy;
	public List<int> InstancesPool_Small_RuntimeCopy;
	public List<int> ObjectsPool_Clouds_RuntimeCopy;
	public List<int> WeightsPool_Clouds_RuntimeCopy;
	public List<int> InstancesPool_Clouds_RuntimeCopy;
	#endregion

	#region Farm Objects
	[SerializeField]
	public List<GameObject> ObjectsPool_Big_Farm;
	[SerializeField]
	public List<int> WeightsPool_Big_Farm;
	[SerializeField]
	public List<int> InstancesPool_Big_Farm;
	[SerializeField]
	public Vector2 GridSize_Big_Farm;
	[SerializeField]
	public List<GameObject> ObjectsPool_Small_Farm;
	[SerializeField]
	public List<int> WeightsPool_Small_Farm;
	[SerializeField]
	public List<int> InstancesPool_Small_Farm;
	[SerializeField]
	public Vector2 GridSize_Small_Farm;
	[SerializeField]
	public List<GameObject> ObjectsPool_Clouds_Farm;
	[SerializeField]
	public List<int> WeightsPool_Clouds_Farm;
	[SerializeField]
	public List<int> InstancesPool_Clouds_Farm;
	[SerializeField]
	public Vector2 GridSize_Clouds_Farm;
	#endregion

	#region Pirate Objects
	[SerializeField]
	public List<GameObject> ObjectsPool_Big_Pirate;
	[SerializeField]
	public List<int> WeightsPool_Big_Pirate;
	[SerializeField]
	public List<int> InstancesPool_Big_Pirate;
	[SerializeField]
	public Vector2 GridSize_Big_Pirate;
	[SerializeField]
	public List<GameObject> ObjectsPool_Small_Pirate;
	[SerializeField]
	public List<int> WeightsPool_Small_Pirate;
	[SerializeField]
	public List<int> InstancesPool_Small_Pirate;
	[SerializeField]
	public Vector2 GridSize_Small_Pirate;
	[SerializeField]
	public List<GameObject> ObjectsPool_Clouds_Pirate;
	[SerializeField]
	public List<int> WeightsPool_Clouds_Pirate;
	[SerializeField]
	public List<int> InstancesPool_Clouds_Pirate;
	[SerializeField]
	public Vector2 GridSize_Clouds_Pirate;
	#endregion

	#region Western Objects
	[SerializeField]
	public List<GameObject> ObjectsPool_Big_Western;
	[SerializeField]
	public List<int> WeightsPool_Big_Western;
	[SerializeField]
	public List<int> InstancesPool_Big_Western;
	[SerializeField]
	public Vector2 GridSize_Big_Western;
	[SerializeField]
	public List<GameObject> ObjectsPool_Small_Western;
	[SerializeField]
	public List<int> WeightsPool_Small_Western;
	[SerializeField]
	public List<int> InstancesPool_Small_Western;
	[SerializeField]
	public Vector2 GridSize_Small_Western;
	[SerializeField]
	public List<GameObject> ObjectsPool_Clouds_Western;
	[SerializeField]
	public List<int> WeightsPool_Clouds_Western;
	[SerializeField]
	public List<int> InstancesPool_Clouds_Western;
	[SerializeField]
	public Vector2 GridSize_Clouds_Western;
	#endregion

	#region Sheep
	[SerializeField]
	public GameObject SheepPrefab;
	[SerializeField]
	public GameObject BabySheepPrefab;
	[SerializeField]
	public int SheepAmount;
	[SerializeField]
	public AnimationCurve SpawnTween;
	#endregion

	public float windyness = 1.0f;

	public static BoxCollider outer;
	public static BoxCollider core;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
	}

	/// <summary>
	/// Looks up the _Outer and _Core children only on the first call; their names start with an
	/// underscore, so the cleanup in CreateRandomWorld keeps them.
	/// </summary>
	void Init () {
		if (init) {
			return;
		}
		init = true;

		outer = transform.FindChild("_Outer").GetComponent<BoxCollider>();
		core = transform.FindChild("_Core").GetComponent<BoxCollider>();
	}

	/// <summary>
	/// Repeats each prefab index by the absolute value of its weight, so weights [3, 0, -2] give
	/// [0, 0, 0, 2, 2]. A uniform pick from the result then follows the weights, and a zero weight
	/// never appears. weightsPool needs at least as many entries as objectPool.
	/// </summary>
	List<int> GenerateBalancedPool(List<GameObject> objectPool, List<int> weightsPool) {
		List<int> balancedPool = new List<int>();
		int length = objectPool.Count;

		for ( int i = 0; i < length; i++){
			int count = Mathf.Abs(weightsPool[i]);

			for ( int j = 0; j < count; j++){
				balancedPool.Add(i);
			}
		}

		return balancedPool;
	}

	public void CreateFarmWorld () {
		Instance.CreateRandomWorld( 0 );
	}

	public void CreatePirateWorld () {
		Instance.CreateRandomWorld( 1 );
	}

	public void CreateWesternWorld () {
		Instance.CreateRandomWorld( 2 );
	}

	public void CreateRandomWorld( int scenery = -1 ) {
		AREffectEffector effector = GetComponentInParent<AREffectEffector>();
		effector.render = null;

		// Layout runs at unit scale and the previous scale is restored at the end, so the
		// world-space bounds read in Fill are not multiplied by this object's scale.
		Vector3 lastScale = transform.localScale;
		transform.localScale = Vector3.one;

		WorldCreationTimeStamp = Time.realtimeSinceStartup;

		HatController.init = false;
		BabyHatController.init = false;

		// Removes every descendant whose name lacks a leading underscore. Unity destroys these at
		// the end of the frame, so they still exist while the new world is being filled.
		foreach ( Transform t in GetComponentsInChildren<Transform>()) {
			if (t != transform && !t.name.StartsWith("_")) {
				Destroy(t.gameObject);
			}
		}

		Init();

		// A value of -1 picks a random scenario from 0 to 2, because the integer Range excludes
		// its max. Other out-of-range values are clamped, so 5 becomes 2 and -3 becomes 0.
		if ( scenery == -1 ) {
			scenery = UnityEngine.Random.Range(0, 3);
		}

		scenery = Mathf.Clamp(scenery, 0, 2);
		activeScenario = scenery;

		GetComponent<SceneColorController>().SetColorsForScenario( scenery );
		GetComponent<CloudController>().SetCloudsForScenario( scenery );
		GetComponent<SoundController>().StartBackgroundMusicForScenario( scenery );
		UIPanel.Instance.SetScenarioButtonSelected ( scenery );

		switch(scenery) {
		case 0:		
			GridSize_Big = GridSize_Big_Farm;
			GridSize_Small = GridSize_Small_Farm;
			GridSize_Clouds = GridSize_Clouds_Farm;

			// The Base lists are the scenario's own lists rather than copies, while the weight and
			// instance lists below are copied.
			ObjectsPool_Big_Base = ObjectsPool_Big_Farm;
			ObjectsPool_Small_Base = ObjectsPool_Small_Farm;
			ObjectsPool_Clouds_Base = ObjectsPool_Clouds_Farm;

			ObjectsPool_Big_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Big_Farm, WeightsPool_Big_Farm);
			ObjectsPool_Small_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Small_Farm, WeightsPool_Small_Farm);
			ObjectsPool_Clouds_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Clouds_Farm, WeightsPool_Clouds_Farm);

			WeightsPool_Big_RuntimeCopy = new List<int>(WeightsPool_Big_Farm);
			WeightsPool_Small_RuntimeCopy = new List<int>(WeightsPool_Small_Farm);
			WeightsPool_Clouds_RuntimeCopy = new List<int>(WeightsPool_Clouds_Farm);

			InstancesPool_Big_RuntimeCopy = new List<int>(InstancesPool_Big_Farm);
			InstancesPool_Small_RuntimeCopy = new List<int>(InstancesPool_Small_Farm);
			InstancesPool_Clouds_RuntimeCopy = new List<int>(InstancesPool_Clouds_Farm);

			break;

		case 1:		
			GridSize_Big = GridSize_Big_Pirate;
			GridSize_Small = GridSize_Small_Pirate;
			GridSize_Clouds = GridSize_Clouds_Pirate;
			
			ObjectsPool_Big_Base = ObjectsPool_Big_Pirate;
			ObjectsPool_Small_Base = ObjectsPool_Small_Pirate;
			ObjectsPool_Clouds_Base = ObjectsPool_Clouds_Pirate;
			
			ObjectsPool_Big_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Big_Pirate, WeightsPool_Big_Pirate);
			ObjectsPool_Small_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Small_Pirate, WeightsPool_Small_Pirate);
			ObjectsPool_Clouds_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Clouds_Pirate, WeightsPool_Clouds_Pirate);
			
			WeightsPool_Big_RuntimeCopy = new List<int>(WeightsPool_Big_Pirate);
			WeightsPool_Small_RuntimeCopy = new List<int>(WeightsPool_Small_Pirate);
			WeightsPool_Clouds_RuntimeCopy = new List<int>(WeightsPool_Clouds_Pirate);
			
			InstancesPool_Big_RuntimeCopy = new List<int>(InstancesPool_Big_Pirate);
			InstancesPool_Small_RuntimeCopy = new List<int>(InstancesPool_Small_Pirate);
			InstancesPool_Clouds_RuntimeCopy = new List<int>(InstancesPool_Clouds_Pirate);
			
			break;

		case 2:		
			GridSize_Big = GridSize_Big_Western;
			GridSize_Small = GridSize_Small_Western;
			GridSize_Clouds = GridSize_Clouds_Western;
			
			ObjectsPool_Big_Base = ObjectsPool_Big_Western;
			ObjectsPool_Small_Base = ObjectsPool_Small_Western;
			ObjectsPool_Clouds_Base = ObjectsPool_Clouds_Western;
			
			ObjectsPool_Big_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Big_Western, WeightsPool_Big_Western);
			ObjectsPool_Small_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Small_Western, WeightsPool_Small_Western);
			ObjectsPool_Clouds_RuntimeCopy = GenerateBalancedPool(ObjectsPool_Clouds_Western, WeightsPool_Clouds_Western);
			
			WeightsPool_Big_RuntimeCopy = new List<int>(WeightsPool_Big_Western);
			WeightsPool_Small_RuntimeCopy = new List<int>(WeightsPool_Small_Western);
			WeightsPool_Clouds_RuntimeCopy = new List<int>(WeightsPool_Clouds_Western);
			
			InstancesPool_Big_RuntimeCopy = new List<int>(InstancesPool_Big_Western);
			InstancesPool_Small_RuntimeCopy = new List<int>(InstancesPool_Small_Western);
			InstancesPool_Clouds_RuntimeCopy = new List<int>(InstancesPool_Clouds_Western);
			
			break;

		}

		windyness = UnityEngine.Random.Range (0.33f, 1.25f);
		// The integer Range(-1,1) returns -1 or 0, so each grid dimension either shrinks by one
		// cell or stays as configured. The cloud lists are prepared but not filled here.
		Fill ( ObjectsPool_Big_Base, ObjectsPool_Big_RuntimeCopy, WeightsPool_Big_RuntimeCopy, InstancesPool_Big_RuntimeCopy, GridSize_Big + new Vector2( UnityEngine.Random.Range(-1,1), 0), core, false );
		Fill ( ObjectsPool_Small_Base, ObjectsPool_Small_RuntimeCopy, WeightsPool_Small_RuntimeCopy, InstancesPool_Small_RuntimeCopy, GridSize_Small + new Vector2( UnityEngine.Random.Range(-1,1), UnityEngine.Random.Range(-1,1)), outer, true );

		SpawnSheep( SheepAmount );

		GetComponent<CloudController>().Restart();
		transform.localScale = lastScale;
	}

	void SpawnSheep ( int sheepAmount ) {
		for (int i = 0; i < SheepAmount; i++) {

			// Random.value above 0.75 gives roughly a one-in-four chance of a baby sheep.
			GameObject sheep = Instantiate(UnityEngine.Random.value > 0.75f ? BabySheepPrefab : SheepPrefab) as GameObject;
			sheep.transform.parent = core.transform;

			float minX = -core.size.x/2;
			float maxX = core.size.x/2;
			float minZ = -core.size.z/2;
			float maxZ = core.size.z/2;
			// Positions are spread uniformly over core's box size in its local space, at height
			// zero.
			sheep.transform.localPosition = new Vector3( UnityEngine.Random.Range(minX, maxX), 0, UnityEngine.Random.Range(minZ, maxZ) );

		}
	}

	void Fill ( List<GameObject> objectPool, List<int> generatedPool, List<int> weightList, List<int> instancesPool, Vector2 gridSize, BoxCollider boxColl, bool spawnInCircle ) {
		// An empty prefab list leaves this layer empty; generatedPool and instancesPool must be
		// indexed in step with objectPool.
		if (objectPool.Count == 0) {
			return;
		}

		// The loops run while the counter is below the float size, so a size of 2.5 gives three
		// cells (0, 1, 2).
		for (int x = 0; x < gridSize.x; x++) {
			for (int y = 0; y < gridSize.y; y++) {
				Bounds bounds = boxColl.bounds;
				Vector2 screenPos = Vector2.zero;

				if ( !spawnInCircle ) {
					// Each cell keeps a 7.5% margin on both sides. With a bounds width of 10 and 5
					// columns, column 2 draws x from [4.15, 5.85), and subtracting the extent of 5
					// gives [-0.85, 0.85).
					float x1 = (x + 0.075f) * bounds.size.x / gridSize.x;
					float x2 = Random.Range( x1, (x + 0.925f) * bounds.size.x / gridSize.x);
					float posX = x2 - bounds.extents.x;

					float y1 = (y + 0.075f) * bounds.size.z / gridSize.y;
					float y2 = Random.Range( y1, (y + 0.925f) * bounds.size.z / gridSize.y);
					float posY = y2 - bounds.extents.z;

					screenPos = new Vector2(posX, posY);
				} else {
					// Ring mode puts each object on an ellipse whose radius is random between 0.75
					// and the box's x extent, squashed to 40% in depth.
					screenPos = RandomCircle (Vector3.zero, Random.Range(0.75f, bounds.extents.x));
				}

				// Once every entry has been removed, the remaining cells stay empty.
				if (generatedPool.Count == 0) {
					return;
				}
				int index = UnityEngine.Random.Range(0, generatedPool.Count);

				GameObject g = Instantiate(objectPool[generatedPool[index]], Vector3.zero, Quaternion.identity) as GameObject;
				g.transform.parent = boxColl.transform;
				// Objects sit on the box's bottom face, half its height below the parent's origin.
				g.transform.localPosition = new Vector3(screenPos.x, -bounds.size.y / 2, screenPos.y);

				//Reduce the instance counter for this object (-1 instance is a ininite counter)
				if ( instancesPool[generatedPool[index]] > 0) {
					// Only positive counts get here; counts of zero or below are never
					// decremented, so those prefabs stay drawable for every cell.
					instancesPool[generatedPool[index]]--;
				
					//Check if we need to remove the object from the random pool
					if (instancesPool[generatedPool[index]] == 0) {
						// IsNumber compares against the static n, so n must be set just before
						// RemoveAll. Removing every copy stops the prefab from being picked again.
						n = generatedPool[index];
						generatedPool.RemoveAll(IsNumber);
					}
				}
			}			
		}
	}

	static int n;

	static bool IsNumber(int i) {
		return i == n;
	}

	/// <summary>
	/// Returns a point on an ellipse, not inside it, with x radius r and y radius 0.4r at a uniform
	/// random angle; an angle of 90 degrees gives (center.x + r, center.y).
	/// </summary>
	public static Vector2 RandomCircle ( Vector3 center, float radius ) {
		float ang = Random.value * 360; 
		Vector2 pos;
		pos.x = center.x + radius * Mathf.Sin( ang * Mathf.Deg2Rad );
		pos.y = center.y + radius * Mathf.Cos( ang * Mathf.Deg2Rad ) * 0.4f;
		return pos;
	}
}
