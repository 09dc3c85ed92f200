/*
 * Builds a ribbon mesh from a chain of node transforms. Start lays the nodes out once and fixes
 * the triangle strip and UVs. Rebuild runs from Start and from every LateUpdate, rewrites the
 * vertex positions from the nodes, and also sets global gravity from the device orientation.
 * VNodes needs one entry per node, and the first two children of each entry mark the strip's two
 * edges.
 */
using UnityEngine;

/**
 * The script used to create the mesh where the sheeps ears are.
 */
public class EarMesh: MonoBehaviour {

	Mesh mesh;

	public Transform[] Nodes;
	public Transform[] VNodes;
	public Transform Anchor;
	public Vector2[] uv;
	int lastLayer;
	public bool initialized = false;

	[SerializeField] private float length = 1;
	[SerializeField] private float thickness = 1;

	void OnDestroy () {
		foreach(Transform t in Nodes) {
			Destroy (t.gameObject);
		}
	}

	/// <summary>
	/// Calling Start here lets the editor show the mesh while gizmos are drawn.
	/// </summary>
	void OnDrawGizmos () {
		Start ();
	}

	void Start () {
		if (!mesh) {
			mesh = new Mesh();
		}
		GetComponent<MeshFilter>().mesh = mesh;
		Rebuild();

		if (!initialized) {
			float i = 0;
			float w = 0;

			initialized = true;

			// Example with four nodes: node 1 gets y = -(0.25^1.5)*2 = -0.25 and a 17.5 degree
			// tilt, and it pushes the next node 0.075 further along x.
			foreach (Transform t in Nodes) {
				float y = -Mathf.Pow(i/Nodes.Length, 1.5f)*2;
				t.localPosition = new Vector3(w, y, 0);
				t.localEulerAngles = new Vector3(0, 0, i/Nodes.Length*70);
				w += -y*0.3f;

				i++;
			}
		}

		// Vertices alternate between the edges (even indices are child 0, odd are child 1), and
		// the loop emits a strip; three nodes give (0,1,2), (2,1,3), (2,3,4), (4,3,5).
		int a = Nodes.Length;
		int k = a * 2;
		int n = (k-2)*3;
		int[] idx = new int[n];
		float p = 1;
		float q = 0;
		float j = 2;
		int o = 0;
		while (j < k) {
			idx[o] = (int)Mathf.Floor(p/2)*2;
			p++;
			o++;
			idx[o] = (int)Mathf.Floor(q/2)*2+1;
			q++;
			o++;
			idx[o] = (int)j;
			j++;
			o++;
		}

		// UV x picks the edge (0 or 1), and v falls toward the tip; three nodes give v ≈ 0.81 for
		// the first pair and 0 for the last.
		Vector2[] coords = new Vector2[k];
		float l = 0;
		for (int f = 0; f < k; f++) {
			int pt = (int)Mathf.Floor(l/2);
			float da = Mathf.Abs((Nodes.Length-1f-pt)/Nodes.Length-1f);
			float gr = Mathf.Pow(da, 1.5f);
			coords[(int)l] = new Vector2(l%2,1-gr);
			l++;
		}

		mesh.triangles = idx;
		mesh.uv = coords;
	}
	
	void Rebuild () {
		switch (Input.deviceOrientation) {
		case DeviceOrientation.LandscapeLeft:
			Physics.gravity = new Vector3(0, -9.81f, 0);
			break;
		case DeviceOrientation.LandscapeRight:
			Physics.gravity = new Vector3(0, 9.81f, 0);
			break;
		case DeviceOrientation.Portrait:
			Physics.gravity = new Vector3(9.81f, 0, 0);
			break;
		case DeviceOrientation.PortraitUpsideDown:
			Physics.gravity = new Vector3(-9.81f, 0, 0);
			break;			
		}

		int a = Nodes.Length;
		int k = a * 2;
		Vector3[] vertices = new Vector3[k];

		for (int i = 0; i < a; i++) {
			VNodes[i].localPosition = transform.parent.InverseTransformPoint(Nodes[i].position) * transform.root.localScale.x * 0.8f * length;
			VNodes[i].localScale = Vector3.one * 0.3f * thickness;
			
			for (int j = 0; j < 2; j++) {
				VNodes[i].eulerAngles = Nodes[i].eulerAngles;
				vertices[i*2+j] = transform.parent.InverseTransformPoint(VNodes[i].GetChild(j == 0 ? 0 : 1).position);
			}
		}
		mesh.vertices = vertices;
		mesh.normals = vertices;
	}

	void Update () {
		if(lastLayer != gameObject.layer) {
			foreach (Transform t in Nodes) {
				t.parent = null;
				t.gameObject.layer = gameObject.layer;
			}
		}
	}

	void LateUpdate () {
		Rebuild();
	}
}
