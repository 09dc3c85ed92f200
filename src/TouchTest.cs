/*
 * Turns mouse or single-touch input into grab, drag and tap messages for SceneObject components. A
 * press raycasts to grab an object and records the start position, the time and a horizontal drag
 * plane. Holding sends DragActive and DragBegin once each and moves the object across that plane.
 * Release sends DragEnd or TouchHit and clears the state. The grabbed object is a static field
 * shared by all instances and read by IsTouchObject.
 */
using UnityEngine;

public class TouchTest : MonoBehaviour {
    private Vector2 mousePosOld;
    /// <summary>
    /// Pixel path length below which a press counts as a tap rather than a drag.
    /// </summary>
    public int MouseMoveThreshold = 18;

    private float mouseMoveDistance = 0f;
    private float mousePressTimeStamp = 0f;

    private bool hasSentDragBegingMsg = false;
    private bool hasSentDragActiveMsg = false;

    private Plane hPlane = new Plane();

    public static SceneObject currentObject = null;
    void Update()
    {

        // Two touches count as a pinch, which skips grabbing and dragging; the release branch
        // still runs.
        bool isPinch = Input.touchCount == 2;

        if (!isPinch && Input.GetMouseButtonDown(0) && currentObject == null) {
            //新しい SceneObject を掴む
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit)) {
                currentObject = hit.transform.GetComponent<SceneObject>();
                // When the hit collider has no SceneObject, its parent is tried, unless the
                // parent's name starts with an underscore.
                if (!currentObject && hit.transform.parent != null && !hit.transform.parent.name.StartsWith("_")) {
                    currentObject = hit.transform.parent.GetComponent<SceneObject>();
                }
                mouseMoveDistance = 0;
                mousePosOld = Input.mousePosition;
                mousePressTimeStamp = Time.time;

                // Dragging moves the object across this horizontal plane through the hit point.
                hPlane = new Plane(Vector3.up, hit.point);
            }
        } else if (!isPinch && Input.GetMouseButton(0) && currentObject != null) {
            //動かしているオブジェクトがあるので、ドラッグ処理
            if (!currentObject.isBeingDragged && mouseMoveDistance < MouseMoveThreshold) {
                //ドラッグ前
                currentObject.isBeingDragged = true;
                currentObject.PlayAnimation();
            }

            // Crossing the threshold sends DragActive first, if the 0.2 s timer has not already
            // sent it, and then DragBegin; the flags keep each message to once per press.
            if (mouseMoveDistance > MouseMoveThreshold && !hasSentDragBegingMsg) {
                hasSentDragBegingMsg = true;
                if (!hasSentDragActiveMsg) {
                    hasSentDragActiveMsg = true;
                    Util.SendMessage(this.gameObject, currentObject.transform.gameObject, "DragActive");
                }
                Util.SendMessage(this.gameObject, currentObject.transform.gameObject, "DragBegin");
            }

            if((Time.time - mousePressTimeStamp) > 0.2f && !hasSentDragActiveMsg) {
                // DragActiveイベント送信
                hasSentDragActiveMsg = true;
                Util.SendMessage(this.gameObject, currentObject.transform.gameObject, "DragActive");
            }

            // Uses the distance summed up to the previous frame, because this frame's movement is
            // added below.
            if (currentObject.isBeingDragged && mouseMoveDistance > MouseMoveThreshold) {
                //ドラッグで移動
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                float dist = 0;
                Vector3 p = currentObject.transform.position;
                // If the ray misses the plane, the object stays where it is.
                if( hPlane.Raycast(ray, out dist) ) {
                    p = ray.GetPoint(dist);
                }
                // The object keeps its own height even though the plane passes through the hit
                // point.
                p.y = currentObject.transform.position.y;
                currentObject.transform.position = p;
            }

            // The distance is a sum of each frame's movement, so moving 10 px right and then 10 px
            // back totals 20, which is over the default 18, even though the pointer ends where it
            // began.
            mouseMoveDistance += (mousePosOld - (Vector2)Input.mousePosition).magnitude;
            mousePosOld = Input.mousePosition;
        } else if (Input.GetMouseButtonUp(0) && currentObject != null) {
            // タッチが離された
            if (currentObject.isBeingDragged && hasSentDragBegingMsg) {
                //ドラッグ終了
                Util.SendMessage(this.gameObject, currentObject.gameObject, "DragEnd");
            } else if (mouseMoveDistance < MouseMoveThreshold) {
                //タッチ
                Util.SendMessage(this.gameObject, currentObject.gameObject, "TouchHit");
            }
            currentObject.isBeingDragged = false;
            hasSentDragBegingMsg = false;
            hasSentDragActiveMsg = false;
            currentObject = null;
        }
    }

    public static Vector3 GetTouchPoint() {
        return GameObject.Find("FaceCamera").camera.ScreenToWorldPoint(Input.mousePosition);
    }

    public bool IsTouchObject(GameObject obj) {
        return Input.GetMouseButton(0) && currentObject && obj == currentObject.gameObject;
    }
}
