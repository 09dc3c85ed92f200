/*
 * Listens for events from the AR effect client and hides the Info panel when the menu button is
 * pressed. Start looks up a client and clears both controller references. Each frame, Update then
 * searches the scene until it finds an active landmarks controller and an active region point
 * controller. Update also registers this object as the event listener on the first client found.
 * Registration happens once, guarded by a flag, and after it the client delivers events through
 * OnEvent.
 */
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

public class MenuUI : MonoBehaviour, AREffectClient.IEventListener {
    /// <summary>
    /// ランドマーク状態変化を制御するコントローラの参照
    /// </summary>
    public LandmarksController LandmarksController = null;
    public RegionPointController RegionPointController = null;

    AREffectClient client_ = null;
    bool eventListenerRegistered = false;


    /// <summary>
    /// メニューBGの表示位置
    /// </summary>
    Rect menuBackground;

    /// <summary>
    /// ボタン0の表示位置
    /// </summary>
    Rect button0;

    /// <summary>
    /// ボタン1の表示位置
    /// </summary>
    Rect button1;

    /// <summary>
    /// ボタン2の表示位置
    /// </summary>
    Rect button2;

    /// <summary>
    /// ボタン3の表示位置
    /// </summary>
    Rect button3;


    /// <summary>
    /// スタート
    /// </summary>
    void Start() {
        // シーンからAREffectClientのオブジェクトを全て取得
        AREffectClient[] clients = GameObject.FindObjectsOfType(typeof(AREffectClient)) as AREffectClient[];
        // When several clients exist, the first one returned is kept; when there are none, the
        // reference stays null.
        if (clients != null && 0 < clients.Length) {
            client_ = clients[0];
        }

        // イベント通知フラグの初期化
        eventListenerRegistered = false;

        // Clearing both references discards any inspector assignment, so Update fills them by
        // searching the scene.
        LandmarksController = null;
        RegionPointController = null;
    }



    /// <summary>
    /// フレーム
    /// </summary>
    void Update() {
        if(LandmarksController == null) {
            // コントローラの検索
            LandmarksController[] controllers = FindObjectsOfType<LandmarksController>();
            for (int i = 0; i < controllers.Length; ++i) {
                // Inactive controllers are skipped, so one under a disabled object is not picked;
                // if none is active, the search repeats next frame.
                if (controllers[i].gameObject.activeInHierarchy) {
                    // 見つかった場合は参照を達する
                    LandmarksController = controllers[i];
                    break;
                }
            }
        }

        if(RegionPointController == null) {
            // コントローラの検索
            RegionPointController[] controllers = FindObjectsOfType<RegionPointController>();
            for(int i = 0; i < controllers.Length; ++i) {
                if(controllers[i].gameObject.activeInHierarchy) {
                    // 見つかった場合は参照を達する
                    RegionPointController = controllers[i];
                    break;
                }
            }
        }

        // AREffectClientの検索
        // 本サンプルではGameObjectとして配置した場合しか動作を想定していないためここで動作する
        if (eventListenerRegistered == false) {
            // AREffectClientのオブジェクトを全て取得
            AREffectClient[] clients = GameObject.FindObjectsOfType(typeof(AREffectClient)) as AREffectClient[];
            if (clients != null && 0 < clients.Length) {
                // 0番目にあったものをClientとして利用する
                AREffectClient client = clients[0];
                if (client != null) {
                    // 通常はここで、AREffectClient#EventListenerに、コールバックを受け取りたいメソッドをもつクラスインスタンスをセットする
                    // IEventListenerを実装した自クラスをセットすれば、OnEventメソッドが受け取れる
                    client.EventListener = this;
                    // Setting the flag stops the per-frame client search; until a client exists,
                    // Update retries every frame.
                    eventListenerRegistered = true;
                }
            }
        }
    }

    /// <summary>
    /// イベント通知
    /// </summary>
    /// <param name="ev">通知イベント</param>
    public void OnEvent(AREffectClient.AREffectEvent ev) {
        // Other event types are ignored.
        if (ev.EventType.Equals(AREffectClient.AREffectEvent.Type.MenuButtonPressed)) {
            CanvasController.Instance.SetPanelActive(CanvasController.Panels.Info, false);
        }
    }


}
