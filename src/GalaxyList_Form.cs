/*
 * Lays out the galaxy panels as a vertical stack inside a scroll view and keeps only the panels
 * near two probe points active while scrolling. OnFirstSequence configures the grid, records the
 * content position and hooks ScrollEvent to the scroll rect. ScrollEvent compares each new content
 * position with the previous one, turns each galaxy and its background on or off by index, and
 * moves NearPlanet by the scroll delta. OpenGalaxy adds a galaxy to the grid, Set_Reset strips the
 * grid back to galaxy 1, and Set_MoveGalaxy scrolls to a given galaxy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalaxyList_Form : UI_Script.UI_Form
{
    [SerializeField]
    private float NS_StartPosY = -290.0f;
    [SerializeField]
    private float NS_ScrollScope = 0.66666666666666666666666666666667f;
    [SerializeField]
    [Header("근우주 설정")]
    private RectTransform NearSpace = null;

    [SerializeField]
    private float NP_StartPosY = 55.0f;
    [SerializeField]
    private float NP_ScrollScope = 1.5f;
    [SerializeField]
    [Header("행성권 설정")]
    private RectTransform NearPlanet = null;

    [SerializeField]
    [Header("성계권 설정")]
    private ScrollRect _ScrollView = null;
    [SerializeField]
    private UI_Script.Form_StackPanel GridBox = null;
    /// <summary>
    /// Indexed by galaxy number minus one, and also used as the form in grid slot i by ScrollEvent,
    /// so both orders must agree.
    /// </summary>
    [SerializeField]
    private List<Galaxy_Form> GalaxyList = new List<Galaxy_Form>();

    [SerializeField]
    private List<Transform> NearSpaceList = new List<Transform>();

    /// <summary>
    /// Content position from the previous scroll callback, used to turn absolute positions into
    /// per-event deltas.
    /// </summary>
    private Vector3 LastGridPosition;
    /// <summary>
    /// Extra distance added above and below each panel when testing it against the probes.
    /// </summary>
    private float YMarin = 50.0f;

    protected Ray ray;
    protected RaycastHit hit;

    public ScrollRect ScrollView { get { return _ScrollView; } }

    protected override void OnFirstSequence()
    {
        if (GridBox == null)
            return;

        // Scrolling is disabled while the second tutorial is not cleared.
        if(BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear == false)
        {
            ScrollView.enabled = false;
        }

        GridBox.IsParent = this;
        GridBox.HorizentalInverse = false;
        // One panel per row, stacked vertically with the vertical order inverted.
        GridBox.VerticalInverse = true;
        GridBox.UseDirection = UI_Script.Direction.Vertical;
        GridBox.OtherSideMaxCount = 1;
        GridBox.FormMargin = Vector3.zero;
        GridBox.SetActive(true);


        // 그리드 박스 컨텐츠 좌표
        LastGridPosition = ScrollView.content.localPosition;

        // 근우주 배경
        this.NearSpace.gameObject.SetActive(true);

        // 행성권
        if (NearPlanet != null)
        {
            NearPlanet.gameObject.SetActive(true);

            // Backgrounds start hidden, but only when NearPlanet exists; ScrollEvent shows them
            // together with their galaxy.
            for (int i = 0; i < NearSpaceList.Count; ++i)
            {
                var BG = NearSpaceList[i];
                if (BG == null)
                    continue;

                BG.gameObject.SetActive(false);
            }
        }

        // 스크롤 이벤트 정의
        ScrollView.onValueChanged.AddListener(ScrollEvent);
        // Re-running ScrollEvent on enable refreshes visibility for the current position; the
        // vector argument is not used.
        OnEnableEvent = (sender) =>
        {
            ScrollEvent(Vector2.zero);
        };
    }

    private void ScrollEvent(Vector2 vec2)
    {
        // The deltas must be taken before LastGridPosition is overwritten.
        float YDelta = (ScrollView.content.localPosition - LastGridPosition).y;
        float XDelta = (ScrollView.content.localPosition - LastGridPosition).x;

        LastGridPosition = ScrollView.content.localPosition;

        // 현재 스크롤의 좌표
        float MaxY = Mathf.Abs(LastGridPosition.y) - 640;
        // Two probe points 640 units either side of the content offset; with content y at -1000
        // they are 360 and 1640.
        float MinY = Mathf.Abs(LastGridPosition.y) + 640;

        // Only as many galaxies as the grid currently holds are checked.
        for (int i = 0; i < GridBox.NowFormCount; ++i)
        {
            var Form = GalaxyList[i];
            if (Form == null)
                continue;

            Transform Back = null;
            if(i < NearSpaceList.Count)
                Back = NearSpaceList[i];

            // 은하정보 행성 정보 체크
            if (CheckSize(MaxY, Form.transform.localPosition.y - YMarin, Form.transform.localPosition.y + Form.UITransform.sizeDelta.y + YMarin))
            {
                // A panel stays active when either probe lies inside its span widened by YMarin; a
                // panel at y 300 and 400 high spans 250 to 750, so the 360 probe keeps it on.
                Form.SetActive(true);
                if (Back != null)
                    Back.gameObject.SetActive(true);
            }

            else if (CheckSize(MinY, Form.transform.localPosition.y - YMarin, Form.transform.localPosition.y + Form.UITransform.sizeDelta.y + YMarin))
            {
                Form.SetActive(true);
                if (Back != null)
                    Back.gameObject.SetActive(true);
            }

            else
            {
                // A panel with neither probe inside its span is deactivated together with its
                // background.
                Form.SetActive(false);
                if (Back != null)
                    Back.gameObject.SetActive(false);
            }
        }
        
        // 근우주 행성권 움직일거 움직이기
        if (NearPlanet != null)
        {
            var Pos = NearPlanet.localPosition;
            // NearPlanet moves by the scroll delta times NP_ScrollScope; with the default 1.5, a
            // change of 100 in content y moves it 150.
            Pos.x += XDelta * NP_ScrollScope;
            Pos.y += YDelta * NP_ScrollScope;

            // The planet layer may not rise above NP_StartPosY, so scrolling past that point pins
            // it there.
            if (NP_StartPosY < Pos.y)
                Pos.y = NP_StartPosY;

            NearPlanet.localPosition = Pos;
        }
    }

    /// <summary> 오차 범위 체크 </summary>
    private bool CheckSize(float Point, float MinPoint, float MaxPoint)
    {
        // Both ends are inclusive.
        return MinPoint <= Point && Point <= MaxPoint;
    }

    public void OpenGalaxy(int GalaxyID)
    {
        // Galaxy IDs are 1-based; the list index is one lower, and RegisterForm gets the 1-based
        // value back.
        --GalaxyID;

        if (GridBox == null)
            return;
        // Out-of-range IDs are ignored without error.
        if (GalaxyList.Count <= GalaxyID || GalaxyID < 0)
            return;
        if (GalaxyList[GalaxyID] == null)
            return;

        GridBox.AddForm(GalaxyList[GalaxyID], true);
        GalaxyList[GalaxyID].RegisterForm(GalaxyID + 1);
        GalaxyList[GalaxyID].SetActive(true);
    }

    public void CloseButtons()
    {
        for (int i = 0; i < GalaxyList.Count; ++i)
        {
            if (GalaxyList[i] == null)
                continue;

            GalaxyList[i].CloseButtons();
        }
    }

    public void Set_Reset()
    {
        for (int i = 0; i < GalaxyList.Count; ++i)
        {
            var Galaxy = GalaxyList[i];
            if (Galaxy == null)
                continue;

            // Every galaxy except IDX 1 is hidden, parented back under this form and taken out of
            // the grid without being destroyed, so after the reset only the first galaxy remains
            // in the grid.
            if(Galaxy.IDX != 1)
            {
                Galaxy.SetActive(false);
                Galaxy.transform.SetParent(this.transform);
                GridBox.RemoveForm_DontDestroy(Galaxy);
            }

            Galaxy.Set_Reset();
        }

        // The layout is rebuilt and the grid position zeroed only after all removals.
        GridBox.GridRelocation();
        GridBox.transform.localPosition = Vector3.zero;
    }

    public void Set_MoveGalaxy(int GalaxyNumber)
    {
        float PosY = 0f;
        // Sums the heights of the panels before the target; with panels 800 high, galaxy 3 gives
        // 1600.
        for (int i = 0; i < GalaxyNumber - 1; ++i)
        {
            if (GridBox.NowForm[i] == null)
                continue;

            PosY += GridBox.NowForm[i].UITransform.sizeDelta.y;
        }

        // Divides by the scrollable range, content height minus this form's height; 1600 / (4000 -
        // 1280) is about 0.59.
        ScrollView.verticalNormalizedPosition =
            PosY / (ScrollView.content.sizeDelta.y - UITransform.sizeDelta.y);
    }

}
