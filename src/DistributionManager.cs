/*
 * Keeps a pool of SpaceObject instances for each model number and launches them across registered
 * galaxy areas on timed, random schedules. OnInitComplete indexes the serialized templates by
 * ModelNumber, and planets, portals, star ways and wormholes are then registered by key.
 * StartTakeOff starts one looping coroutine for each model number from 2 to 7. Each launch goes
 * through a Set_TakeOff method, which takes an object from Get_Object, fills in its start and end
 * points, and starts CO_WayMove or CO_RoundMove. When the move ends, Return_Object either puts the
 * object back in its queue or destroys it, depending on a pool cap that grows with each registered
 * planet.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using PM_Data;
public class DistributionManager : MonoSingleton<DistributionManager>
{
    /// <summary>
    /// Templates that Get_NewObject clones; OnInitComplete indexes them by ModelNumber in
    /// DicSapceObj.
    /// </summary>
    [SerializeField] private SpaceObject[] SapceObjArray;
    private SortedList<int, SpaceObject> DicSapceObj = new SortedList<int, SpaceObject>();

    // 배포객체 풀링 변수
    private int ManageCount = 0;
    /// <summary>
    /// Idle instances for each model number. OnInitComplete adds keys to this map, ActiveObjectList
    /// and DicSapceObj together, so once DicSapceObj has a key, Get_Object and Return_Object can
    /// index the other two without a key check.
    /// </summary>
    private SortedList<int, Queue <SpaceObject>> ObjectPool = new SortedList<int, Queue<SpaceObject>>();
    private SortedList<int, List<SpaceObject>> ActiveObjectList = new SortedList<int, List<SpaceObject>>();

    // 배포 객체 위치 정보 변수
    public enum E_Pivot : byte {TL, TC, TR = 2, CL = 10, CC, CR, BL = 20, BC, BR};
    private SortedList<int, Planet_Form> DicPlanetForm = new SortedList<int, Planet_Form>();
    private SortedList<int, RectTransform> DicPortal = new SortedList<int, RectTransform>();
    private SortedList<int, RectTransform> DicStarWay = new SortedList<int, RectTransform>();
    private SortedList<int, GameObject> DicWormHole = new SortedList<int, GameObject>();
    /// <summary>
    /// Retry delay for CO_SpaceObject when no data entry exists for a model.
    /// </summary>
    private WaitForSeconds _wfs_no_obj = new WaitForSeconds(1f);
    /// <summary>
    /// Tick of the move coroutines; each tick moves by measured elapsed time, so a late tick moves
    /// further instead of slowing the object.
    /// </summary>
    private WaitForSeconds _wfs = new WaitForSeconds(0.025f);

    /// <summary>
    /// Raised by the model 2 launcher with the index of the galaxy it chose.
    /// </summary>
    public UnityAction<int> AlertEvent;

    /// <summary>
    /// Builds the three model-number maps from SapceObjArray. If ICollectionCheck rejects the
    /// array, nothing is registered, so every CO_SpaceObject ends at once and Get_Object returns
    /// null.
    /// </summary>
    protected override void OnInitComplete()
    {
        if (ICollectionCheck(SapceObjArray) == false) { return; }

        SpaceObject _ObjCS;
        for(int i=0;i< SapceObjArray.Length; i++)
        {
            _ObjCS = SapceObjArray[i];
            if ( _ObjCS == null) { continue; }
            if (ObjectPool.ContainsKey(_ObjCS.ModelNumber) == false)
            {
                ObjectPool.Add(_ObjCS.ModelNumber, new Queue<SpaceObject>());
            }
            if (ActiveObjectList.ContainsKey(_ObjCS.ModelNumber) == false)
            {
                ActiveObjectList.Add(_ObjCS.ModelNumber, new List<SpaceObject>());
            }
            // Only the first template with a given ModelNumber is kept; later duplicates are
            // ignored.
            if (DicSapceObj.ContainsKey(_ObjCS.ModelNumber) == false)
            {
                DicSapceObj.Add(_ObjCS.ModelNumber, _ObjCS);
            }
        }
    }
    public void RegisterPlanet(int Key, Planet_Form Planet)
    {
        // The pool cap rises only when SetAdd reports that the planet was added.
        if (SetAdd<int, Planet_Form>(DicPlanetForm, Key, Planet) == true)
        {
            ManageCount += 3;
        }
    }
    public void RegisterPortal(int Key, RectTransform Portal)
    {
        SetAdd<int, RectTransform>(DicPortal, Key, Portal);
    }
    public void RegisterStarWay(int Key, RectTransform StarWay)
    {
        SetAdd<int, RectTransform>(DicStarWay, Key, StarWay);
    }
    public void RegisterWormHole(int Key, GameObject WormHole)
    {
        SetAdd<int, GameObject>(DicWormHole, Key, WormHole);
    }
    private Planet_Form Get_PlanetForm(int IDX)
    {
        return GetData<int, Planet_Form>(DicPlanetForm, IDX);
    }
    public GameObject Get_WormHole(int IDX)
    {
        return GetData<int, GameObject>(DicWormHole, IDX);
    }

    /// <summary>
    /// Handles for the six launcher coroutines; StartTakeOff passes them by ref to its
    /// StartCoroutine overload.
    /// </summary>
    IEnumerator Meteorites;
    IEnumerator WreckedShip;
    IEnumerator SmallShip04;
    IEnumerator SmallShip05;
    IEnumerator SmallShip06;
    IEnumerator SmallShip07;

    /// <summary>
    /// Model 2 launches once per successful roll into a random open galaxy and raises AlertEvent.
    /// Model 3 crosses random galaxies. Models 4 to 7 fly toward a randomly chosen registered
    /// planet.
    /// </summary>
    public void StartTakeOff()
    {
        //우주탐사선 운행
        StartCoroutine(ref Meteorites, CO_SpaceObject(2, true, (Data_SpaceObject _Obj) =>
        {
            // Integer Random.Range excludes its upper bound, hence the +1: with OpenGalaxy 3 the
            // index is 1, 2 or 3.
            int GalaxyIDX = Random.Range(1, BriroDex.DataManager.GalaxyData.OpenGalaxy + 1);
            Set_TakeOff_Meteorites(GalaxyIDX, _Obj);
            if (AlertEvent != null)
            {
                AlertEvent(GalaxyIDX);
            }
        }));
        //우주탐사 인간형
        StartCoroutine(ref WreckedShip, CO_SpaceObject(3, false, (Data_SpaceObject _Obj) =>
        {
            int GalaxyIDX = Random.Range(1, BriroDex.DataManager.GalaxyData.OpenGalaxy + 1);
            Set_TakeOff_WreckedShip(GalaxyIDX, _Obj);
        }));

        //운석 운행
        StartCoroutine(ref SmallShip04, CO_SpaceObject(4, false, (Data_SpaceObject _Obj) =>
        {
            // Picks by position in the key-sorted values of DicPlanetForm, so each registered
            // planet has the same chance whatever its key.
            int PlanetIDX = Random.Range(0, DicPlanetForm.Count);
            Set_TakOff_SmallShip(DicPlanetForm.Values[PlanetIDX].PlanetData, _Obj);
        }));
        StartCoroutine(ref SmallShip05, CO_SpaceObject(5, false, (Data_SpaceObject _Obj) =>
        {
            int PlanetIDX = Random.Range(0, DicPlanetForm.Count);
            Set_TakOff_SmallShip(DicPlanetForm.Values[PlanetIDX].PlanetData, _Obj);
        }));

        //우주선 운행
        StartCoroutine(ref SmallShip06, CO_SpaceObject(6, false, (Data_SpaceObject _Obj) =>
        {
            int PlanetIDX = Random.Range(0, DicPlanetForm.Count);
            Set_TakOff_SmallShip(DicPlanetForm.Values[PlanetIDX].PlanetData, _Obj);
        }));
        StartCoroutine(ref SmallShip07, CO_SpaceObject(7, false, (Data_SpaceObject _Obj) =>
        {
            int PlanetIDX = Random.Range(0, DicPlanetForm.Count);
            Set_TakOff_SmallShip(DicPlanetForm.Values[PlanetIDX].PlanetData, _Obj);
        }));
    }
    private Vector3 Get_PlanetPosition(int IDX)
    {
        Planet_Form _Planet = GetData<int, Planet_Form>(DicPlanetForm, IDX);
        return (_Planet != null) ? _Planet.transform.localPosition : Vector3.zero;
    }
    private Vector3 Get_PortalPosition(int IDX)
    {
        RectTransform _Portal = GetData<int, RectTransform>(DicPortal, IDX);
        return (_Portal != null) ? _Portal.localPosition : Vector3.zero;
    }
    /// <summary>
    /// Example: a star way with sizeDelta (800, 600) gives TR → (400, 600), CC → (0, 300) and BL →
    /// (-400, 0).
    /// </summary>
    private Vector3 Get_StartWayPosition(int IDX, E_Pivot Pivot)
    {
        RectTransform _StartWay = GetData<int, RectTransform>(DicStarWay, IDX);
        if (_StartWay == null) { return Vector3.zero; }

        Vector3 New_Vec = new Vector3();
        switch (Pivot)
        {
            case E_Pivot.TL:
            case E_Pivot.CL:
            case E_Pivot.BL: New_Vec.x = _StartWay.sizeDelta.x * -0.5f; break;
            case E_Pivot.TR:
            case E_Pivot.CR:
            case E_Pivot.BR: New_Vec.x = _StartWay.sizeDelta.x * 0.5f; break;
            // The center column (TC, CC, BC) and any unlisted value land here, at x = 0.
            default: New_Vec.x = 0; break;
        }
        switch (Pivot)
        {
            case E_Pivot.TL:
            case E_Pivot.TC:
            case E_Pivot.TR: New_Vec.y = _StartWay.sizeDelta.y; break;
            case E_Pivot.CL:
            case E_Pivot.CC:
            case E_Pivot.CR: New_Vec.y = _StartWay.sizeDelta.y * 0.5f; break;
            case E_Pivot.BL:
            case E_Pivot.BC:
            case E_Pivot.BR:
            default: New_Vec.y = 0; break;
        }
        return New_Vec;
    }
    /// <summary>
    /// Maps fractions of the star way's height (Vertical) and width (Horizontal), each clamped to
    /// 0..1, onto the same bottom-center frame. Example: size (800, 600), Vertical 0.5 and
    /// Horizontal 0.25 give x = -400 + 200 = -200 and y = 300.
    /// </summary>
    private Vector3 Get_StartWayPosition(int IDX, float Vertical, float Horizontal = 0.5f)
    {
        RectTransform _StartWay = GetData<int, RectTransform>(DicStarWay, IDX);
        if (_StartWay == null) { return Vector3.zero; }
        if (Vertical < 0) { Vertical = 0; }
        if (Vertical > 1) { Vertical = 1; }
        if (Horizontal < 0) { Horizontal = 0; }
        if (Horizontal > 1) { Horizontal = 1; }

        return new Vector3
        {
            x = (_StartWay.sizeDelta.x * -0.5f) + (_StartWay.sizeDelta.x * Horizontal),
            y = _StartWay.sizeDelta.y * Vertical
        };
    }
    private Vector2 Get_StartWaySize(int IDX)
    {
        RectTransform _StartWay = GetData<int, RectTransform>(DicStarWay, IDX);
        return (_StartWay != null) ? _StartWay.sizeDelta : Vector2.zero;
    }
    /// <summary>
    /// Clones the template for ModelNo and runs Set_Init on the copy; the name is copied back
    /// because Unity appends "(Clone)" to instantiated objects.
    /// </summary>
    private SpaceObject Get_NewObject(int ModelNo)
    {
        SpaceObject _mSpaceObject = GetData<int, SpaceObject>(DicSapceObj, ModelNo);
        if (_mSpaceObject == null) { return null; }
        SpaceObject _newSpaceObject = GameObject.Instantiate<SpaceObject>(_mSpaceObject);
        _newSpaceObject.name = _mSpaceObject.name;
        _newSpaceObject.Set_Init();
        return _newSpaceObject;
    }
    /// <summary>
    /// Pooled and freshly cloned objects both pass through here, so both start from the same state.
    /// SetParent keeps the world transform by default, which is why the local scale is reset to one
    /// afterwards.
    /// </summary>
    private SpaceObject Set_ObjectReady(SpaceObject Cargo, Transform Space)
    {
        if (Cargo == null) { return null; }

        //연결 및 설정초기화
        Cargo.transform.SetParent(Space);
        Cargo.transform.localScale = Vector3.one;
        Cargo.gameObject.SetActive(true);
        Cargo.Set_Ready();

        return Cargo;
    }
    /// <summary>
    /// Needs both a template for ModelNo and a star way for GalaxyIDX. It reuses the oldest idle
    /// instance if the queue has one, otherwise clones a new one, and keeps the result in
    /// ActiveObjectList until Return_Object.
    /// </summary>
    private SpaceObject Get_Object(int GalaxyIDX, int ModelNo)
    {
        if (DicSapceObj.ContainsKey(ModelNo) == false) { return null; }
        RectTransform _StartWay = GetData<int, RectTransform>(DicStarWay, GalaxyIDX);
        if (_StartWay == null) { return null; }

        //개체풀링확인
        SpaceObject _ReadySpaceObject = Set_ObjectReady(
                (0 < ObjectPool[ModelNo].Count) ? ObjectPool[ModelNo].Dequeue() : Get_NewObject(ModelNo),
                _StartWay
                );

        //꺼내줌
        if (_ReadySpaceObject != null)
        {
            ActiveObjectList[ModelNo].Add(_ReadySpaceObject);
        }
        return _ReadySpaceObject;
    }
    /// <summary>
    /// The Contains check keeps one instance from being queued twice. Otherwise the object is
    /// queued while the queue holds fewer than ManageCount objects and destroyed once that cap is
    /// reached.
    /// </summary>
    private void Return_Object(SpaceObject CargoObj)
    {
        if (CargoObj == null) { return; }

        CargoObj.gameObject.SetActive(false);
        ActiveObjectList[CargoObj.ModelNumber].Remove(CargoObj);
        if (ObjectPool[CargoObj.ModelNumber].Contains(CargoObj) == true) { return; }
        if (ObjectPool[CargoObj.ModelNumber].Count < ManageCount)
        {
            ObjectPool[CargoObj.ModelNumber].Enqueue(CargoObj);
        }
        else
        {
            GameObject.Destroy(CargoObj.gameObject);
        }
    }
    public void Clear_Object()
    {

    }
    /// <summary>
    /// Sends an immortal cargo object with no data entry from a planet to its galaxy's portal and
    /// back via CO_RoundMove. DepartureSec receives the launch time only on success; when the
    /// method returns false, it keeps the caller's value.
    /// </summary>
    public bool Set_TakeOff_Cargo(Data_Planet PlanetData, int ModelNo, ref float DepartureSec)
    {
        if (PlanetData == null) { return false; }
        SpaceObject _Object = Get_Object(PlanetData.Key_Galaxy, ModelNo);
        if (_Object == null) { return false; }

        DepartureSec = Time.time; //출발시간
        _Object.IsImmortal = true;
        _Object.Set_ObjectInfo(null);
        _Object.Pos_Start = Get_PlanetPosition(PlanetData.IDX);
        _Object.Pos_End = Get_PortalPosition(PlanetData.Key_Galaxy);
        //코루틴
        StartCoroutine(CO_RoundMove(_Object));
        return true;
    }
    public bool Set_TakeOff_Meteorites(int GalaxyNo, Data_SpaceObject SpaceObjectInfo)
    {
        if (SpaceObjectInfo == null) { return false; }
        SpaceObject _Object = Get_Object(GalaxyNo, (int)SpaceObjectInfo.Key_Model);
        if (_Object == null) { return false; }

        _Object.IsImmortal = false;
        _Object.Set_ObjectInfo(SpaceObjectInfo);        //우주 탐사선 데이터 설정
        // Start and end use opposite edges, bottom (0) or top (1), at the same random horizontal
        // fraction, so the meteorite crosses the star way vertically, away from its side edges.
        bool IsStartLeft = (Random.Range(0, 2) == 0);
        float SecondValue = Random.Range(0.1f, 0.9f);
        _Object.Pos_Start = Get_StartWayPosition(GalaxyNo, (float)((IsStartLeft == true) ? 0 : 1), SecondValue);
        _Object.Pos_End = Get_StartWayPosition(GalaxyNo, (float)((IsStartLeft == false) ? 0 : 1), SecondValue);
        //코루틴
        StartCoroutine(CO_WayMove(_Object));
        return true;
    }
    public bool Set_TakeOff_WreckedShip(int GalaxyNo, Data_SpaceObject SpaceObjectInfo)
    {
        if (SpaceObjectInfo == null) { return false; }
        SpaceObject _Object = Get_Object(GalaxyNo, (int)SpaceObjectInfo.Key_Model);
        if (_Object == null) { return false; }

        _Object.IsImmortal = false;
        _Object.Set_ObjectInfo(SpaceObjectInfo);        //우주탐사선(정상/정체) 데이터 설정
        // Here the two fractions swap roles: the random value sets the height and the edge choice
        // sets left (0) or right (1), so the path is horizontal.
        bool IsStartLeft = (Random.Range(0, 2) == 0);
        float SecondValue = Random.Range(0.1f, 0.9f);
        _Object.Pos_Start = Get_StartWayPosition(GalaxyNo, SecondValue, (float)((IsStartLeft == true) ? 0 : 1));
        _Object.Pos_End = Get_StartWayPosition(GalaxyNo, SecondValue, (float)((IsStartLeft == false) ? 0 : 1));
        //코루틴
        StartCoroutine(CO_WayMove(_Object));
        return true;
    }
    /// <summary>
    /// Flies toward a planet from the opposite side. A planet left of center (x &lt; 0) gets a
    /// start at or near the right edge, otherwise the left. A planet below half the star way's
    /// height gets a start at or near the top, otherwise the bottom. IsStartLeft decides whether
    /// the start sits exactly on the top or bottom edge or exactly on a side edge.
    /// </summary>
    public bool Set_TakOff_SmallShip(Data_Planet PlanetData, Data_SpaceObject SpaceObjectInfo)
    {
        if (PlanetData == null) { return false; }
        if (SpaceObjectInfo == null) { return false; }
        if (PlanetData == null) { return false; }
        SpaceObject _Object = Get_Object(PlanetData.Key_Galaxy, (int)SpaceObjectInfo.Key_Model);
        if (_Object == null) { return false; }

        _Object.IsImmortal = false;
        _Object.Set_ObjectInfo(SpaceObjectInfo);        //우주선(소) 데이터 설정
        _Object.Pos_End = Get_PlanetPosition(PlanetData.IDX);

        bool IsStartLeft = (Random.Range(0, 2) == 0);
        float SecondValue = 0f;
        if (_Object.Pos_End.x < 0)
        {
            SecondValue = IsStartLeft ? Random.Range(0.9f, 1f) : 1f;
        } else
        {
            SecondValue = IsStartLeft ? Random.Range(0f, 0.1f) : 0f;
        }
        Vector2 _GalaxySize = Get_StartWaySize(PlanetData.Key_Galaxy);
        float FirstValue = 0f;
        if (_Object.Pos_End.y < (_GalaxySize.y / 2f))
        {
            FirstValue =  IsStartLeft ? 1f : Random.Range(0.95f, 1f);
        }
        else
        {
            FirstValue = IsStartLeft ? 0f : Random.Range(0f, 0.05f);
        }
        // Example: galaxy size (800, 600), planet at (-150, 100), IsStartLeft true and a roll of
        // 0.95 give SecondValue 0.95, FirstValue 1, and a start of (-400 + 760, 600) = (360, 600).
        _Object.Pos_Start = Get_StartWayPosition(PlanetData.Key_Galaxy, FirstValue, SecondValue);
        StartCoroutine(CO_WayMove(_Object));
        return true;
    }

    /// <summary>
    /// Loops for the life of the coroutine. It fetches a random data entry for ModelNo, waits a
    /// random time between the entry's StartSec and EndSec, then launches if a 0..1 roll is at most
    /// AppearPercent; an AppearPercent of 0.3 launches on about 30% of cycles.
    /// </summary>
    IEnumerator CO_SpaceObject(int ModelNo, bool IsSingleMode, UnityAction<Data_SpaceObject> ObjectEvent)
    {
        if (DicSapceObj.ContainsKey(ModelNo) == false) { yield break; }

        while (true)
        {
            Data_SpaceObject _Obj = BriroDex.DataManager.SpaceObjectData.Get_RandSpaceObject(ModelNo);
            if (_Obj == null)
            {
                yield return _wfs_no_obj;
                continue;
            }

            float NewWaitSec = Random.Range((float)_Obj.StartSec, (float)_Obj.EndSec);
            yield return new WaitForSeconds(NewWaitSec);

            //범위내에서 난수가 나왔을 시 운행된다
            float _AppearPercent = Random.Range(0f, 1f);
            if (_AppearPercent <= _Obj.AppearPercent)
            {
                if (IsSingleMode)
                {
                    if (ObjectEvent != null)
                    {
                        ObjectEvent(_Obj);
                    }
                }
                else
                {
                    // Non-single mode calls ObjectEvent several times with the same data entry per
                    // successful roll. Each call picks its own galaxy or planet, so several
                    // objects may land in the same one.
                    int _Count = BriroDex.DataManager.GalaxyData.OpenGalaxy;
                    if(3 < ModelNo)
                    {
                        // Models above 3 get about half as many launches; integer division gives
                        // OpenGalaxy 5 → 3, 4 → 2 and 1 → 1.
                        _Count = (BriroDex.DataManager.GalaxyData.OpenGalaxy - 1) / 2 + 1;
                    }
                    for (int i = 0; i < _Count; ++i)
                    {
                        if (ObjectEvent != null)
                        {
                            ObjectEvent(_Obj);
                        }
                    }
                }                
            }
        }        
    }
    /// <summary>
    /// Moves out from Pos_Start to Pos_End and back along the same line, then hands the object to
    /// Return_Object. Either leg ends early once IsAlive is false.
    /// </summary>
    IEnumerator CO_RoundMove(SpaceObject _Obj)
    {
        if (_Obj == null) { yield break; }
        float Distance = Vector3.Distance(_Obj.Pos_Start, _Obj.Pos_End);
        Vector3 CargoVec = (_Obj.Pos_End - _Obj.Pos_Start).normalized;
        _Obj.DepartureTime = Time.time;
        float MoveRange = 0;

        _Obj.gameObject.SetActive(true);
        _Obj.transform.localPosition = _Obj.Pos_Start;
        // LookRotation with forward fixed to Vector3.forward turns the panel within the XY plane
        // so its up axis points along the direction of travel.
        _Obj.Panel_Obj.transform.rotation = Quaternion.LookRotation(Vector3.forward, CargoVec);

        _Obj.NowTime = Time.time;
        while (MoveRange < Distance && _Obj.IsAlive == true)
        {
            yield return _wfs;

            float NowTime = Time.time;
            float TimeInterval = NowTime - _Obj.NowTime;
            _Obj.NowTime = NowTime;

            // Each tick covers Speed times the Time.time gap since the last tick, which is kept in
            // NowTime on the object.
            MoveRange += _Obj.Speed * TimeInterval;
            _Obj.transform.localPosition = _Obj.Pos_Start + (CargoVec * MoveRange);
        }

        // The outbound leg can overshoot by one step. Snapping to Pos_End and setting MoveRange to
        // Distance starts the return leg exactly at the end point, with the panel turned to face
        // back.
        _Obj.DepartureTime = Time.time;
        MoveRange = Distance;
        _Obj.transform.localPosition = _Obj.Pos_End;
        _Obj.Panel_Obj.transform.rotation = Quaternion.LookRotation(Vector3.forward, CargoVec * -1);

        _Obj.NowTime = Time.time;
        while (0 < MoveRange && _Obj.IsAlive == true)
        {
            yield return _wfs;

            float NowTime = Time.time;
            float TimeInterval = NowTime - _Obj.NowTime;
            _Obj.NowTime = NowTime;

            MoveRange -= _Obj.Speed * TimeInterval;
            _Obj.transform.localPosition = _Obj.Pos_Start + (CargoVec * MoveRange);
        }
        Return_Object(_Obj);
        yield break;
    }
    /// <summary>
    /// One-way version of CO_RoundMove: travels once from Pos_Start to Pos_End, stopping early if
    /// IsAlive turns false, then hands the object to Return_Object.
    /// </summary>
    IEnumerator CO_WayMove(SpaceObject _Obj)
    {
        if (_Obj == null) { yield break; }
        float Distance = Vector3.Distance(_Obj.Pos_Start, _Obj.Pos_End);
        Vector3 ObjVec = (_Obj.Pos_End - _Obj.Pos_Start).normalized;
        _Obj.DepartureTime = Time.time;
        float MoveRange = 0;

        _Obj.gameObject.SetActive(true);
        _Obj.transform.localPosition = _Obj.Pos_Start;
        _Obj.Panel_Obj.transform.rotation = Quaternion.LookRotation(Vector3.forward, ObjVec);

        _Obj.NowTime = Time.time;
        while (MoveRange < Distance && _Obj.IsAlive == true)
        {
            yield return _wfs;

            float NowTime = Time.time;
            float TimeInterval = NowTime - _Obj.NowTime;
            _Obj.NowTime = NowTime;

            MoveRange += _Obj.Speed * TimeInterval;
            _Obj.transform.localPosition = _Obj.Pos_Start + (ObjVec * MoveRange);
        }
        Return_Object(_Obj);
        yield break;
    }
}
