/*
 * Places a pooled marker object at each detected face landmark point every frame, using the target
 * face of the parent effector. Update resets a running index and passes seven landmark groups to
 * dispRegionPoint, which grows the pool on demand and positions the markers in order. SetShow
 * toggles every pooled marker and stops the repositioning while they are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

/// <summary>
/// 顔位置の点の配置、表示非表示を行う
/// </summary>
public class RegionPointController : MonoBehaviour {
    private AREffectEffector effector;
    private AREffectClient.Face face;
    private List<GameObject> regionPointList;
    private bool showFlag;
    private int totalCount;
    private float aspect;

    public GameObject RegionPointObject;

    /// <summary>
    /// 表示状態を取得
    /// </summary>
    public bool IsShow {
        get {
            return showFlag;
        }
    }

    void Start() {
        // Without a parent effector, Update does nothing, so no markers are ever created.
        effector = Util.SearchParentEffector(this.transform);
        showFlag = true;
        regionPointList = new List<GameObject>();
    }


    void Update() {
        if (effector != null) {
            face = effector.TargetFace;

            // Width over height, for example 1920/1080 ≈ 1.78, used to widen point x values to the
            // screen's proportions.
            aspect = (float)Screen.width / (float)Screen.height;

            totalCount = 0;

            if (face != null && showFlag) {
                // 顔の位置情報を参照する
                dispRegionPoint(face.LeftEyebrowRegion);
                dispRegionPoint(face.RightEyebrowRegion);
                dispRegionPoint(face.LeftEyeRegion);
                dispRegionPoint(face.RightEyeRegion);
                dispRegionPoint(face.NoseRegion);
                dispRegionPoint(face.NoseTopRegion);
                dispRegionPoint(face.MouthRegion);
            }
        }
    }

    void dispRegionPoint(AREffectClient.Face.RegionPoint[] regionPoint) {
        for (int i = 0; i < regionPoint.Length; i++) {
            // 配置するPrefabを実体化
            if (totalCount >= regionPointList.Count) {
                GameObject regionPointObject = (GameObject)Instantiate(RegionPointObject);

                regionPointObject.transform.parent = this.transform;
                // 3DモデルがPrefabで指定したオブジェクトの親になるように設定する
                regionPointObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                regionPointObject.SetActive(true);
                regionPointList.Add(regionPointObject);
            }

            // 座標の変換処理
            Vector3 targetVector = (Vector3)regionPoint[i].Position;
            targetVector.x = targetVector.x * aspect;
            // 10.0fはカメラとの距離
            targetVector.z = 10.0f / face.Size.y;

            // 現在位置に合成
            regionPointList[totalCount].transform.position = targetVector;
            regionPointList[totalCount].transform.localScale = (Vector3.one * 0.1f);
            totalCount++;
        }
    }

    /// <summary>
    /// 配置表示のモードを変更する
    /// 配置点の非表示はMenuUIの表示とあわせて行う
    /// </summary>
    public void SetShow(bool show) {
        // Affects only markers that already exist; new ones start active, but Update creates none
        // while showFlag is false.
        foreach (GameObject regionPoint in regionPointList) {
            regionPoint.SetActive(show);
        }
        showFlag = show;
    }

}
