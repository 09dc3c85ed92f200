/*
 * Lays a flat, semi-transparent shadow sprite under its parent object, using one material shared
 * by all instances. Init sets up the renderer and target size and finds the parent's LookAtCamera
 * child as a scale effector. Non-sheep shadows start at zero scale and in LateUpdate grow with
 * that effector's x scale until it is back at its default. Sheep shadows are instead pinned to the
 * ground under the parent every frame.
 */
using UnityEngine;

public class ShadowPositioner : MonoBehaviour {

	[SerializeField]
	private Sprite shadowSprite;
	[SerializeField]
	private Vector2 Offset;
	[SerializeField]
	private bool checkHeightUpdate;
    [SerializeField]
    private bool rotateWithCamera;
    [SerializeField]
    private float shadowSize = 1;
    [SerializeField]
    private float shadowAspect = 1;
    [SerializeField]
    private float Factor = 1;

    SpriteRenderer sR;
    bool isSheep;
    bool isBabySheep;
    private bool initialized = false;
    Vector3 myCalculatedScale;

    bool firstframe;
    float timer = 0;
    bool finishedAnim = false;
    Transform ScaleEffector;
    Vector3 scaleEffectorDefaultScale;

    static Material shadowMat = null;

    Vector3 FlipVec = new Vector3(0, 180, 0);

    void Start () 
    {
        if (!shadowMat)
        {
            shadowMat = new Material(Shader.Find("Custom/ShadowSprite"));
            shadowMat.color = new Color(0, 0, 0, 1.0f);
        }
        // A parent is required. Any "Sheep_Baby" name also contains "Sheep", so baby sheep have
        // both flags set.
        this.isSheep = this.transform.parent.name.Contains("Sheep");
        this.isBabySheep = this.transform.parent.name.Contains("Sheep_Baby");
        shadowMat.color = new Color(0, 0, 0, 1.0f);
        Init();
        this.transform.localPosition = new Vector3(0, this.transform.localPosition.y, 0);
        this.transform.eulerAngles = new Vector3(90, 0, 0);
	}
	
	void Init()
	{
        if (initialized)
            return;
        initialized = true;
            
		if(!this.GetComponent<SpriteRenderer>())
		{
			sR = this.gameObject.AddComponent<SpriteRenderer>();
		} else {
			sR = this.GetComponent<SpriteRenderer>();
		}
		
		SetScale(shadowSize);
        
		sR.sprite = this.shadowSprite;
        sR.sharedMaterial = shadowMat;
        sR.color = new Color(0, 0, 0, 0.2f);
        
        this.transform.eulerAngles = new Vector3(90, this.transform.eulerAngles.y, this.transform.eulerAngles.z);

        LookAtCamera effector = this.transform.parent.GetComponentInChildren<LookAtCamera>();
        if (effector)
        {
            this.ScaleEffector = effector.transform;
            this.scaleEffectorDefaultScale = this.ScaleEffector.transform.localScale;
        }
	}

    public void SetScale(float scale)
    {
        shadowSize = scale;
        // Keeps the sign of each current axis, scales y by shadowAspect, then multiplies by scale
        // and Factor. Example: localScale (-1, 1, 1), aspect 0.5, scale 2, Factor 1 gives (-2, 1,
        // 2).
        myCalculatedScale = new Vector3(Mathf.Sign(this.transform.localScale.x), Mathf.Sign(this.transform.localScale.y) * shadowAspect, Mathf.Sign(this.transform.localScale.z)) * scale * Factor;
        this.transform.localScale = myCalculatedScale;
        // Non-sheep shadows are hidden here; myCalculatedScale keeps the target for LateUpdate.
        if (!(isSheep || isBabySheep))
            this.transform.localScale = Vector3.zero;
    }
	
	void LateUpdate () 
	{
        if (rotateWithCamera)
        {
            var camEuler = Camera.main.transform.eulerAngles + FlipVec;
            transform.eulerAngles = new Vector3(90, camEuler.y, camEuler.z);
        }
        if (checkHeightUpdate)
        {
            // Snapping to the world origin first makes localPosition.y the parent-space height of
            // world zero, then x and z are centred on the parent.
            transform.position = Vector3.zero;
            transform.localPosition = new Vector3(0, transform.localPosition.y, 0);
        }
        if (this.isSheep == true)
        {
            this.transform.eulerAngles = new Vector3(90, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
            Vector3 parentPos = this.transform.parent.position;
            // World y 0 puts the shadow on the ground; adult sheep then shift -0.35 along local x.
            this.transform.position = new Vector3(parentPos.x, 0, parentPos.z);
            if (this.isBabySheep)
                this.transform.localPosition += new Vector3(0.0f, 0, 0.0f);
            else
            	this.transform.localPosition += new Vector3(-0.35f, 0, 0.0f);
        }
        
        // The first matching frame only zeroes the scale; afterwards firstframe keeps this branch
        // running each frame even when the effector scale equals its default.
        if (!finishedAnim && this.ScaleEffector && (this.ScaleEffector.localScale != this.scaleEffectorDefaultScale || firstframe) && !(isSheep || isBabySheep))
        {
            if (!firstframe)
            {
                this.transform.localScale = Vector3.zero;
                firstframe = true;
            }
            else
            {
                // Uses the effector's raw x scale, so the final size is the target times the
                // default x. Unity's Vector3 == compares approximately, and a match ends the
                // animation for good.
                this.transform.localScale = myCalculatedScale * this.ScaleEffector.localScale.x;
                if (this.ScaleEffector.localScale == this.scaleEffectorDefaultScale)
                {
                    finishedAnim = true;
                }
            }
        }
      }
}
