/*
 * Lets two fingers pinch-scale, twist-rotate and drag the WorldCreator object across the ground
 * plane y = 0. When a two-finger touch begins, Update records the starting finger distance, angle,
 * scale, yaw and the scene point under the fingers' midpoint. Each frame after that, it sets scale
 * and yaw relative to those values. LateUpdate then places the object so that the recorded point
 * stays under the midpoint. savedStartValue ties the two methods together and is cleared whenever
 * the touch count is not two.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// False until a two-finger gesture has recorded its baseline, and reset when the gesture ends.
    /// </summary>
    bool savedStartValue;
    Vector3 TouchCenterOnRotateStart;
    Vector3 TouchCenterToSceneOffset;

    Vector3 startSceneScale;
    float startRayHitAngle;
    float startTouchMagnitude;
    float startSceneAngle;

    void Update()
    {
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            //Find touch rays
            Ray touch0Ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            Ray touch1Ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);

            //find y = 0 collision point
            Vector2 touch0RayHit = new Vector2(
                touch0Ray.origin.x - touch0Ray.direction.x * (touch0Ray.origin.y / touch0Ray.direction.y),
                touch0Ray.origin.z - touch0Ray.direction.z * (touch0Ray.origin.y / touch0Ray.direction.y)
            );
            // Like touch0RayHit, this solves origin.y + t*direction.y = 0 and keeps the x and z of
            // that point. Example: origin (0,10,0) and direction (0,-1,1) give the hit (0,0,10).
            Vector2 touch1RayHit = new Vector2(
                touch1Ray.origin.x - touch1Ray.direction.x * (touch1Ray.origin.y / touch1Ray.direction.y),
                touch1Ray.origin.z - touch1Ray.direction.z * (touch1Ray.origin.y / touch1Ray.direction.y)
            );

            // Angle in degrees of the line from finger 1 to finger 0, measured from +X toward +Z
            // on the ground plane.
            float rayHitAngle = Mathf.Atan2((touch0RayHit - touch1RayHit).y, (touch0RayHit - touch1RayHit).x) * 180 / Mathf.PI;
            //calculate rotater

            if (!savedStartValue)
            {
                //find center of touches and the point they hit the y = 0 plane
                Ray touchCenterRay = Camera.main.ScreenPointToRay(Vector2.Lerp(Input.GetTouch(0).position, Input.GetTouch(1).position, .5f));

                Vector3 touchCenterRayHit = new Vector3(
                    touchCenterRay.origin.x - touchCenterRay.direction.x * (touchCenterRay.origin.y / touchCenterRay.direction.y),
                    0,
                    touchCenterRay.origin.z - touchCenterRay.direction.z * (touchCenterRay.origin.y / touchCenterRay.direction.y)
                );

                // Baseline values are taken only once per gesture, so scale and yaw are always
                // relative to the gesture's start.
                startRayHitAngle = rayHitAngle;
                startTouchMagnitude = (touch0.position - touch1.position).magnitude;
                startSceneScale = WorldCreator.Instance.transform.localScale;
                startSceneAngle = WorldCreator.Instance.transform.localEulerAngles.y;
                TouchCenterToSceneOffset = touchCenterRayHit - WorldCreator.Instance.transform.position;
                // The pivot is kept in the object's local space, so it follows the object as it
                // scales and moves.
                TouchCenterOnRotateStart = WorldCreator.Instance.transform.InverseTransformPoint(touchCenterRayHit);
                savedStartValue = true;
            }


            //calculate scaler
            float touchMagnitude = (touch0.position - touch1.position).magnitude;
            // Example: fingers start 200 px apart and are now 300 px apart with a start scale of
            // 1, so rel is 1.5 and the new scale is 1.5.
            float rel = touchMagnitude / startTouchMagnitude;

            float newScale = startSceneScale.x * rel;
            // Only the x scale is read, and the result is applied to all three axes.
            newScale = Mathf.Clamp(newScale, .33f, 3f);
            WorldCreator.Instance.transform.localScale = new Vector3(newScale, newScale, newScale);


            //do rotation
            float rot = (startSceneAngle + (Mathf.DeltaAngle(rayHitAngle, startRayHitAngle))) % 360f;
            float rot0 = WorldCreator.Instance.transform.localEulerAngles.y % 360f;

            Vector3 oldTouchCenter = WorldCreator.Instance.transform.position;
            // Rotates by the gap between the current and target yaw, so repeated frames reach the
            // absolute target instead of piling up increments.
            WorldCreator.Instance.transform.RotateAround(
                WorldCreator.Instance.transform.TransformPoint(TouchCenterOnRotateStart),
                Vector3.up, Mathf.DeltaAngle(rot0, rot));
            // RotateAround also moves the object, so the offset takes up that shift and LateUpdate
            // keeps it.
            Vector3 translateOffset = oldTouchCenter - WorldCreator.Instance.transform.position;
            TouchCenterToSceneOffset += translateOffset;
        }
        else
        {
            savedStartValue = false;
        }
    }

    /// <summary>
    /// Runs after every Update, so the offset already includes this frame's rotation shift.
    /// </summary>
    void LateUpdate()
    {
        //do translate
        if (Input.touchCount == 2)
        {
            //find center of touches and the point they hit the y = 0 plane
            Ray touchCenterRay = Camera.main.ScreenPointToRay(Vector2.Lerp(Input.GetTouch(0).position, Input.GetTouch(1).position, .5f));

            Vector3 touchCenterRayHit = new Vector3(
                touchCenterRay.origin.x - touchCenterRay.direction.x * (touchCenterRay.origin.y / touchCenterRay.direction.y),
                0,
                touchCenterRay.origin.z - touchCenterRay.direction.z * (touchCenterRay.origin.y / touchCenterRay.direction.y)
            );
            // Placing the object at the midpoint hit minus the offset makes the scene follow the
            // fingers as they drag.
            WorldCreator.Instance.transform.position = touchCenterRayHit - TouchCenterToSceneOffset;
        }
    }
}
