/*
 * Draws touch feedback through the UI camera and runs an idle timer for the screen saver page.
 * Each frame, Update raycasts the pointer into 2D colliders. A press plays a pooled sprite
 * animation and moves the tail object, dragging keeps the tail on the pointer, and a release may
 * play a second animation, resets the idle clock and hides the screen saver. Finished animations
 * go back to the pool through a last-frame event. A coroutine started in OnEnable checks once per
 * second whether the idle time has passed the configured limit and, if so, shows the screen saver
 * page.
 */
using System.Collections;
using UnityEngine;
using BriroDex;

public class TouchScreen : MonoWorker {
    #region UNITY_Objs
    //----------------------------------------------------
    [SerializeField]    private UI_SpriteAnimator TouchAniObj;
    [SerializeField]    private RectTransform TouchTailObj;
    [SerializeField]    private Camera UI_Camera;
    //----------------------------------------------------
    #endregion UNITY_Objs

    #region BuildIn var
    //----------------------------------------------------
    private System.Collections.Generic.Queue<UI_SpriteAnimator> WaitPool = new System.Collections.Generic.Queue<UI_SpriteAnimator>();

    /// <summary>
    /// Pool size: Awake fills the pool with this many instances, and finished animations beyond
    /// this count are destroyed instead of queued.
    /// </summary>
    [SerializeField]    private int ManageCount = 7;
    /// <summary>
    /// Half-width, in world units, of the square around the press point inside which a release
    /// plays no second animation.
    /// </summary>
    [SerializeField]    private float InvalidityLength = 1;

    /// <summary>
    /// Hit point of the last press that landed on a collider; the release point is compared against
    /// it.
    /// </summary>
    private Vector3 LastTouchDown;

    public delegate bool GetResultHandler();
    /// <summary>
    /// Queried once per second by the screen-saver coroutine, and while it returns false the idle
    /// clock is held at the current time. If it is null, the coroutine keeps its previous answer,
    /// which starts as false.
    /// </summary>
    public GetResultHandler UseScreenSave;
    private IEnumerator SCREEN_SAVE;
    /// <summary>
    /// Time.time of the last release, or of the last check while the screen saver is disallowed;
    /// idle time is measured from here.
    /// </summary>
    private float LastTime;
    private WaitForSeconds _wfs = new WaitForSeconds(1f);
    //----------------------------------------------------
    #endregion BuildIn var

    #region Unity Event
    //----------------------------------------------------
    private void Awake() { 
        TouchTailObj.gameObject.SetActive(true);
        // Pre-creates ManageCount animations so that the first touches reuse pooled objects.
        for(int IDX=0;IDX<ManageCount;IDX++)
            if (WaitPool.Count < ManageCount)
                WaitPool.Enqueue(CreateTouchAni());
    }

    private void OnDisable() {
        StopCoroutine(ref SCREEN_SAVE);
    }

    private void OnEnable() {
        LastTime = Time.time;
        // LastTime is reset before the coroutine starts, so the idle clock starts fresh each time
        // the component is enabled.
        StartCoroutine(ref SCREEN_SAVE, CO_SCREEN_SAVE(), false);
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = UI_Camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D _2dInfo = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
            
            // A miss returns from Update entirely, so the held and release checks below are also
            // skipped for this frame.
            if (_2dInfo.collider == null) { return; }

            UI_SpriteAnimator UI_TouchAni = GetTouchAni();            
            UI_TouchAni.transform.position = LastTouchDown = _2dInfo.point;
            UI_TouchAni.Play();

            Vector3 UI_TailPos = _2dInfo.point;
            UI_TailPos.z = -5;
            TouchTailObj.position = UI_TailPos;

            // A press hides the screen saver but does not reset LastTime; only a release does
            // that.
            MonoSingleton<UI_Script.PageManager>.instance.SetActive_Page(false, UI_Script.E_PageName.ScreenSaver);
        }

        if (Input.GetMouseButton(0)) {
            Ray ray = UI_Camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D _2dInfo = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
            
            if (_2dInfo.collider == null) { return; }

            Vector3 UI_TailPos = _2dInfo.point;
            UI_TailPos.z = -5;
            TouchTailObj.position = UI_TailPos;
        }

        if (Input.GetMouseButtonUp(0)) {
            Ray ray = UI_Camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D _2dInfo = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
            
            if (_2dInfo.collider == null) { return; }



            // A release outside the square around the press point plays a second animation.
            // Example with InvalidityLength 1 and a press at (0, 0): a release at (0.5, 0.8) plays
            // none, while one at (1.2, 0) plays one.
            if ( _2dInfo.point.x < LastTouchDown.x - InvalidityLength ||
                 _2dInfo.point.y < LastTouchDown.y - InvalidityLength ||
                 LastTouchDown.x + InvalidityLength < _2dInfo.point.x ||
                 LastTouchDown.y + InvalidityLength < _2dInfo.point.y ) {
                UI_SpriteAnimator UI_TouchAni = GetTouchAni();
                UI_TouchAni.transform.position = _2dInfo.point;
                UI_TouchAni.Play();
            }

            Vector3 UI_TailPos = _2dInfo.point;
            UI_TailPos.z = -5;
            TouchTailObj.position = UI_TailPos;
            LastTime = Time.time;
            MonoSingleton<GameManager>.instance.IsCameraActive = true;
            MonoSingleton<UI_Script.PageManager>.instance.SetActive_Page(false, UI_Script.E_PageName.ScreenSaver);
        }
    }
    //----------------------------------------------------
    #endregion Unity Event

    #region Method
    //---------------------------------------
    private UI_SpriteAnimator CreateTouchAni() {
        UI_SpriteAnimator _O_TouchAni = this.InstantiateComponent<UI_SpriteAnimator>(TouchAniObj,TouchAniObj.name);
        _O_TouchAni.transform.SetParent(this.transform);
        _O_TouchAni.transform.localScale = Vector3.one;
        // The last-frame event sends every finished animation to EndTouchAni, which is how
        // instances return to the pool.
        _O_TouchAni.AddEvent(_O_TouchAni.LastFrameNumber, EndTouchAni);
        _O_TouchAni.gameObject.SetActive(false);
        return _O_TouchAni;
    }
    //---------------------------------------
    private UI_SpriteAnimator GetTouchAni() {
        // An empty pool makes a new instance, so the number in use is not capped; the cap applies
        // only when animations are returned.
        return 0 < WaitPool.Count ? WaitPool.Dequeue() : CreateTouchAni();
    }
    //---------------------------------------
    private void EndTouchAni(IUI_Animator AniObj) {
        if(AniObj is UI_SpriteAnimator) { 
            UI_SpriteAnimator TouchAni = AniObj as UI_SpriteAnimator;
            if (WaitPool.Count < ManageCount) WaitPool.Enqueue(TouchAni);
            else Destroy(TouchAni.gameObject);
        }
    }
    //---------------------------------------
    private IEnumerator CO_SCREEN_SAVE() {
        bool _UseScreenSave = false;
        while (true) {
            // Checks run once per second, so the screen saver can appear up to a second after the
            // limit is passed.
            yield return _wfs;

            if (UseScreenSave != null) { _UseScreenSave = UseScreenSave(); }
            if (_UseScreenSave == false) {
                LastTime = Time.time;
                continue;
            }

            // Example: with TranslucentSec 30 and a release at t = 100, the first check after t =
            // 130 shows the page, and it is requested again at every later check until a release
            // resets LastTime.
            if (LastTime + MonoSingleton<BriroDex.DataManager>.instance.ConfigData.TranslucentSec < Time.time) {
                MonoSingleton<UI_Script.PageManager>.instance.SetActive_Page(true, UI_Script.E_PageName.ScreenSaver);
            }
        }
    }
    //----------------------------------------------------
    #endregion Method
}
