using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Sets up a worker for GameObjects
/// ver 2017 03/08
/// </summary>
public abstract class MonoWorker : ComponentInit
{
    /// <summary>
    /// The constructor is protected, so this class is only ever created as a derived component.
    /// </summary>
    protected MonoWorker() { }


    #region Initializing Func
    /// <summary>
    /// Instantiate a component from the specified target
    /// </summary>
    /// <typeparam name="T">Types derived from Component</typeparam>
    /// <param name="Original">target</param>
    /// <returns></returns>
    protected T InstantiateComponent<T>(Transform Original, string SetName = null) where T : Component
    {
        // Any missing piece (no source, or no component of type T on it) gives null instead of an
        // exception.
        if (Original == null)
            return null;

        T TargetComponent = Original.GetComponent<T>();

        if (TargetComponent == null)
            return null;

        // This passes a T, so it calls the single-argument generic overload from the base class,
        // not the Transform overload.
        return this.InstantiateComponent(TargetComponent, SetName);
    }
    /// <summary>
    /// Instantiate a component from the specified target
    /// </summary>
    /// <typeparam name="T">Types derived from Component</typeparam>
    /// <param name="Original">target</param>
    /// <param name="SetParent">The parent that should be attached</param>
    /// <returns></returns>
    protected T InstantiateComponent<T>(Transform Original, Transform SetParent, string SetName = null) where T : Component
    {
        if (Original == null)
            return null;

        T TargetComponent = Original.GetComponent<T>();

        if (TargetComponent == null)
            return null;

        return this.InstantiateComponent(TargetComponent, SetParent, SetName);
    }
    /// <summary>
    /// Instantiate a component from the specified target
    /// </summary>
    /// <typeparam name="T">Types derived from Component</typeparam>
    /// <param name="Original">target</param>
    /// <param name="SetParent">The parent that should be attached</param>
    /// <returns></returns>
    protected T InstantiateComponent<T>(T Original, Transform SetParent, string SetName = null) where T : Component
    {
        // The copy is made first and then re-parented, so the parent passed in does not take part
        // in the copy itself.
        T ReturnValue = InstantiateComponent<T>(Original, SetName);

        if (ReturnValue != null)
        {
            // After re-parenting, the copy is put at the parent's origin and given the source's
            // local scale. This keeps the copy the same size whatever the new parent's scale is.
            ReturnValue.transform.SetParent(SetParent);
            ReturnValue.transform.localPosition = Vector3.zero;
            ReturnValue.transform.localScale = Original.transform.localScale;
        }
        return ReturnValue;
    }

    protected T AddComponent<T>() where T : Component
    {
        // Returns the existing component if there is one, so calling this twice never adds a
        // duplicate.
        T AddItem = gameObject.GetComponent<T>();

        if (AddItem == null)
            AddItem = gameObject.AddComponent<T>();

        return AddItem;
    }
    #endregion

    #region GameObject Func
    /// <summary>
    /// Returns the Component corresponding to the hierarchy that you passed from the passed Transform
    /// </summary>
    /// <typeparam name="T">Type of Component to look for</typeparam>
    /// <param name="TargetRoot">Root of the hierarchy to look for</param>
    /// <param name="FindHierarchy">Indicates the child to go looking for. ex) TargetRoot.child.child.findtarget = FindHierarchy(child,child,findtarget)</param>
    /// <returns></returns>
    protected T GetChildComponent<T>(Transform TargetRoot, params string[] FindHierarchy) where T : Component
    {
        // Each name steps one level down. For example, ("A","B") finds TargetRoot/A/B, and the
        // search stops at the first level that is missing.
        Transform FindCheckItem = FindChild(TargetRoot, FindHierarchy);

        if (FindCheckItem != null)
        {
            T FindCheckComponent = FindCheckItem.GetComponent<T>();

            if (FindCheckComponent != null)
                return FindCheckComponent;
        }
        return null;
    }
    /// <summary>
    /// Returns the Transform corresponding to the hierarchy that you passed from the passed Transform
    /// </summary>
    /// <param name="TargetRoot">Root of the hierarchy to look for</param>
    /// <param name="FindHierarchy">Indicates the child to go looking for. ex) TargetRoot.child.child.findtarget = FindHierarchy(child,child,findtarget)</param>
    /// <returns></returns>
    protected Transform FindChild(Transform TargetRoot, params string[] FindHierarchy)
    {
        // With an empty FindHierarchy the loop does not run, and TargetRoot itself is returned.
        if (TargetRoot != null && FindHierarchy != null)
        {
            Transform FindObj = TargetRoot;

            for (int Count = 0; Count < FindHierarchy.Length; Count++)
            {
                FindObj = FindObj.FindChild(FindHierarchy[Count]);

                if (FindObj == null)
                    return null;
            }
            return FindObj;
        }
        return null;
    }
    /// <summary>
    /// Makes NowForms match Items in count. For example, 5 items and 3 forms call CreateAction 2
    /// times, and 2 items and 5 forms destroy the last 3 forms. Only the count is compared, never
    /// the contents.
    /// </summary>
    public void ChildManage<Type, Form>(ICollection<Type> Items, IList<Form> NowForms, UnityAction CreateAction) where Form : Component
    {
        int ChangeCount = Mathf.Abs(NowForms.Count - Items.Count);

        if (Items.Count < NowForms.Count)
        {
            for (int Count = 0; Count < ChangeCount; Count++)
            {
                // Forms are taken from the end of the list so the earlier entries keep their
                // indices. Destroy takes effect later in the frame, but the list entry is removed
                // at once.
                UnityEngine.Object.Destroy(NowForms[NowForms.Count - 1].gameObject);
                NowForms.RemoveAt((NowForms.Count - 1));
            }
        }
        else if (Items.Count > NowForms.Count)
        {
            // CreateAction is called exactly ChangeCount times and takes no arguments, so whatever
            // it creates must be added to NowForms by the action itself.
            for (int Count = 0; Count < ChangeCount; Count++)
                CreateAction();
        }
    }
    /// <summary>
    /// It destroys all the "NowForms" created and remove it from the managing list.
    /// </summary>
    /// <typeparam name="Form"></typeparam>
    /// <param name="NowForms">NowCreateForm</param>
    public void ChildClear<Form>(IList<Form> NowForms) where Form : Component
    {
        // Each object is destroyed before the list is cleared, so the list never keeps references
        // to destroyed forms.
        for (int Count = 0; Count < NowForms.Count; Count++)
            UnityEngine.Object.Destroy(NowForms[Count].gameObject);

        NowForms.Clear();
    }

    /// <summary>
    /// A function to get the GameObject of the parent of this component.
    /// </summary>
    public GameObject GetParentGameObject
    {
        // This assumes a parent exists. On a root object, transform.parent is null and this
        // throws, as do the sibling helpers below.
        get { return transform.parent.gameObject; }
    }
    /// <summary>
    /// The function determines whether the GameObject of the parent of this component is active or not.
    /// </summary>
    /// <param name="value"></param>
    public void SetActiveParent(bool value)
    {
        transform.parent.gameObject.SetActive(value);
    }
    /// <summary>
    /// Returns the level in the hierarchy of the GameObject of the parent of this component.
    /// </summary>
    public int GetSiblingIndexParent()
    {
        return transform.parent.GetSiblingIndex();
    }
    /// <summary>
    /// it determines the level in the hierarchy of the GameObject of the parent of this component.
    /// </summary>
    /// <param name="i"></param>
    public void SetSiblingIndexParent(int i)
    {
        transform.parent.SetSiblingIndex(i);
    }
    /// <summary>
    /// The function changes the level in the hierarchy of the GameObject of the parent of this component to the minimum level (= front).
    /// </summary>
    public void SetAsFirstSiblingParent()
    {
        transform.parent.SetAsFirstSibling();
    }
    /// <summary>
    /// The function changes the level in the hierarchy of the GameObject of the parent of this component to the maximum level (= rear).
    /// </summary>
    public void SetAsLastSiblingParent()
    {
        transform.parent.SetAsLastSibling();
    }

    /// <summary>
    /// Returns the Strecth form regarding the Transform you designated.
    /// </summary>
    /// <param name="Transform">The position information of UI to check.</param>
    /// <returns></returns>
    public F_Strectch Get_Strectch(RectTransform Transform)
    {
        // X and Y are each added only when the anchors span the full range from 0 to 1 on that
        // axis. When both axes do, both values are added.
        F_Strectch ReturnValue = F_Strectch.None;

        if (Transform.anchorMin.x == 0.0f)
        {
            if (Transform.anchorMax.x == 1.0f)
                ReturnValue += (byte)F_Strectch.Horizental;
        }

        if (Transform.anchorMin.y == 0.0f)
        {
            if (Transform.anchorMax.y == 1.0f)
                ReturnValue += (byte)F_Strectch.Vertical;
        }

        return ReturnValue;
    }

    /// <summary>
    /// TServe can be retrieved when transmitting a Transfrom or RectTransform as a parameter.
    /// </summary>
    /// <param name="TargetTransform"></param>
    /// <returns></returns>
    public RectTransform GetRectTransform(Transform TargetTransform)
    {
        if (TargetTransform == null)
            return null;

        // A RectTransform is already the component being asked for, so it is returned as is
        // without a lookup.
        if (TargetTransform is RectTransform)
            return TargetTransform as RectTransform;

        return TargetTransform.GetComponent<RectTransform>();
    }

    public enum E_ResizeMode
    {
        None = 0,
        Width = 1,
        Height = 2,
        Both = 3,
    }

    /// <summary>
    /// Only the axes chosen by ResizeMode are changed. The other axis keeps its current sizeDelta,
    /// and None leaves the size unchanged.
    /// </summary>
    public void SetAutoSize(RectTransform TargetRectTransForm, ILayoutElement LayoutElement, E_ResizeMode ResizeMode = E_ResizeMode.Width)
    {
        if (TargetRectTransForm == null)
            return;

        Vector2 ChangeSize = TargetRectTransForm.sizeDelta;

        switch (ResizeMode)
        {
            case E_ResizeMode.Width:
                ChangeSize.x = LayoutElement.preferredWidth;
                break;

            case E_ResizeMode.Height:
                ChangeSize.y = LayoutElement.preferredHeight;
                break;

            case E_ResizeMode.Both:
                ChangeSize.x = LayoutElement.preferredWidth;
                ChangeSize.y = LayoutElement.preferredHeight;
                break;
        }

        //ReSize
        TargetRectTransForm.sizeDelta = ChangeSize;
    }
    public void SetAutoSize(Text TargetText, E_ResizeMode ResizeMode = E_ResizeMode.Width)
    {
        // Text is itself an ILayoutElement, so it gives its own preferred size.
        SetAutoSize(TargetText.rectTransform, TargetText, ResizeMode);
    }

    /// <summary>
    /// Size Changes according to the text
    /// </summary>
    /// <param name="TargetRectTransForm"> UI-Object</param>
    /// <param name="LayoutElement"> Comparison Targets</param>
    /// <param name="CheckWidth"> Base Width</param>
    /// <param name="CheckHeight">Base Height</param>
    /// <param name="IsCheckMin"> True:MinimumValue, False: MaximumValue </param>
    /// <param name="ResizeMode"> The form of Resizing</param>
    public void SetAutoSize(RectTransform TargetRectTransForm, ILayoutElement LayoutElement, 
                            int CheckWidth, int CheckHeight, bool IsCheckMin,
                            E_ResizeMode ResizeMode = E_ResizeMode.Width)
    {
        if (TargetRectTransForm == null)
            return;

        Vector2 ChangeSize = TargetRectTransForm.sizeDelta;

        switch (ResizeMode)
        {
            case E_ResizeMode.Width:
                // IsCheckMin true makes CheckWidth a floor, and false makes it a ceiling. For
                // example, with a preferred width of 80 and CheckWidth 100, the result is 100 when
                // true and 80 when false.
                ChangeSize.x = IsCheckMin ?
                                LayoutElement.preferredWidth < CheckWidth ? CheckWidth : LayoutElement.preferredWidth :
                                CheckWidth < LayoutElement.preferredWidth ? CheckWidth : LayoutElement.preferredWidth;
                break;

            case E_ResizeMode.Height:
                ChangeSize.y = IsCheckMin ?
                                LayoutElement.preferredHeight < CheckHeight ? CheckHeight : LayoutElement.preferredHeight :
                                CheckHeight < LayoutElement.preferredHeight ? CheckHeight : LayoutElement.preferredHeight;
                break;

            case E_ResizeMode.Both:
                ChangeSize.x = IsCheckMin ?
                                LayoutElement.preferredWidth < CheckWidth ? CheckWidth : LayoutElement.preferredWidth :
                                CheckWidth < LayoutElement.preferredWidth ? CheckWidth : LayoutElement.preferredWidth;
                ChangeSize.y = IsCheckMin ?
                                LayoutElement.preferredHeight < CheckHeight ? CheckHeight : LayoutElement.preferredHeight :
                                CheckHeight < LayoutElement.preferredHeight ? CheckHeight : LayoutElement.preferredHeight;
                break;
        }

        //ReSize
        TargetRectTransForm.sizeDelta = ChangeSize;
    }

    /// <summary>
    /// Size Changes according to the text
    /// </summary>
    /// <param name="TargetRectTransForm">UI-Object</param>
    /// <param name="LayoutElement">Comparison Targets</param>
    /// <param name="MinWidth">Minimum Width</param>
    /// <param name="MinHeight">Minimum Height</param>
    /// <param name="MaxWidth">Maximum Width</param>
    /// <param name="MaxHeight">Maximum Width</param>
    /// <param name="ResizeMode">The form of Resizing</param>
    public void SetAutoSize(RectTransform TargetRectTransForm, ILayoutElement LayoutElement, int MinWidth, int MinHeight, int MaxWidth, int MaxHeight,
                            E_ResizeMode ResizeMode = E_ResizeMode.Width)
    {
        if (TargetRectTransForm == null)
            return;

        Vector2 ChangeSize = TargetRectTransForm.sizeDelta;

        switch (ResizeMode)
        {
            case E_ResizeMode.Width:
                // The minimum is tested first, so it wins if MinWidth is greater than MaxWidth.
                // For example, with min 50 and max 200, a preferred width of 30 gives 50, 250
                // gives 200, and 120 stays 120.
                ChangeSize.x = LayoutElement.preferredWidth < MinWidth ? MinWidth :
                               MaxWidth < LayoutElement.preferredWidth ? MaxWidth : LayoutElement.preferredWidth;
                break;
            case E_ResizeMode.Height:
                ChangeSize.y = LayoutElement.preferredHeight < MinHeight ? MinHeight :
                               MaxHeight < LayoutElement.preferredHeight ? MaxHeight : LayoutElement.preferredHeight;
                break;
            case E_ResizeMode.Both:
                ChangeSize.x = LayoutElement.preferredWidth < MinWidth ? MinWidth :
                               MaxWidth < LayoutElement.preferredWidth ? MaxWidth : LayoutElement.preferredWidth;
                ChangeSize.y = LayoutElement.preferredHeight < MinHeight ? MinHeight :
                               MaxHeight < LayoutElement.preferredHeight ? MaxHeight : LayoutElement.preferredHeight;
                break;
        }

        //ReSize
        TargetRectTransForm.sizeDelta = ChangeSize;
    }

    /// <summary>
    /// The function sets the RectTransform size as the size you want to set (width or height).
    /// </summary>
    /// <param name="TargetRectTransForm"> object that will change the size</param>
    /// <param name="Width"> You change Width (Width)</param>
    /// <param name="Height"> You change Height (Height)</param>
    /// <param name="ResizeMode"> Specify the value to be changed. (Default = Width)</param>
    public void SetSize(RectTransform TargetRectTransForm, int Width, int Height, E_ResizeMode ResizeMode = E_ResizeMode.Width)
    {
        // Width and Height are used only for the axes chosen by ResizeMode. With the default
        // Width, Height is ignored.
        if (TargetRectTransForm == null)
            return;

        Vector2 ChangeSize = TargetRectTransForm.sizeDelta;

        switch (ResizeMode)
        {
            case E_ResizeMode.Width:
                ChangeSize.x = Width;
                break;
            case E_ResizeMode.Height:
                ChangeSize.y = Height;
                break;
            case E_ResizeMode.Both:
                ChangeSize.x = Width;
                ChangeSize.y = Height;
                break;
        }

        //ReSize
        TargetRectTransForm.sizeDelta = ChangeSize;
    }

    /// <summary>
    /// The function sets the RectTransform size as the size you want to set.
    /// </summary>
    /// <param name="TargetRectTransForm"> object that will change the size</param>
    /// <param name="AddWidth"> You change Width (Width)</param>
    /// <param name="AddHeight"> You change Height (Height)</param>
    public void SetAddSize(RectTransform TargetRectTransForm, int AddWidth, int AddHeight)
    {
        if (TargetRectTransForm == null)
            return;

        // The values are added to the current size, so calling this again keeps growing the
        // object. Negative values shrink it.
        Vector2 ChangeSize = TargetRectTransForm.sizeDelta;

        ChangeSize.x += AddWidth;
        ChangeSize.y += AddHeight;

        //ReSize
        TargetRectTransForm.sizeDelta = ChangeSize;
    }
    #endregion

    #region Functions
    protected void StartCoroutine(ref IEnumerator CheckCoroutine, IEnumerator TargetCoroutine, bool DisplayError = false)
    {
        // Unity cannot start coroutines on an inactive object, so nothing is stopped or replaced
        // here, and CheckCoroutine keeps its old value.
        if (!gameObject.activeInHierarchy)
            return;

        // Any coroutine still held in CheckCoroutine is stopped first, so at most one runs per
        // slot.
        if (CheckCoroutine != null)
            StopCoroutine(CheckCoroutine);

        // The new coroutine is saved in the caller's slot before it starts, so a later call can
        // stop it.
        StartCoroutine(CheckCoroutine = TargetCoroutine);
    }

    protected void YieldCoroutine(ref IEnumerator CheckCoroutine, IEnumerator TargetCoroutine, bool DisplayError = false)
    {
        if (!gameObject.activeInHierarchy)
            return;

        if (CheckCoroutine != null)
            StopCoroutine(CheckCoroutine);

        // The slot is only swapped here. TargetCoroutine is stored but not started.
        CheckCoroutine = TargetCoroutine;
    }

    protected void StopCoroutine(ref IEnumerator TargetCoroutine)
    {
        // On an inactive object the reference is left as it is and is not cleared.
        if (!gameObject.activeInHierarchy)
            return;

        if (TargetCoroutine == null)
            return;

        StopCoroutine(TargetCoroutine);
        // The slot is cleared so that a later StartCoroutine with this slot does not stop the
        // coroutine a second time.
        TargetCoroutine = null;
    }
    #endregion

    #region NullCheck
    /// <summary>
    /// Any date before the year 2000 counts as empty, including default(DateTime), whose year is 1.
    /// </summary>
    protected bool Date2KNullCheck(System.DateTime CheckDate)
    {
        return CheckDate.Year < 2000 ? true : false;
    }
    protected bool Date2KNullCheck(System.DateTime? CheckDate)
    {
        if (CheckDate == null)
            return true;

        return CheckDate.Value.Year < 2000 ? true : false;
    }
    protected bool Time0NullCheck(System.TimeSpan CheckTime)
    {
        // A zero or negative TimeSpan counts as empty.
        return CheckTime.Ticks < 1 ? true : false;
    }

    /// <summary>
    /// Returns true if any argument is null. It returns false when there are no arguments at all.
    /// </summary>
    protected bool NullCheck(params object[] objs)
    {
        for (int Count = 0; Count < objs.Length; Count++)
        {
            if (objs[Count] == null)
                return true;
        }
        return false;
    }
    protected bool ICollectionCheck<T>(ICollection<T> sender)
    {
        // Returns true only for a collection that is not null and has at least one item.
        return sender == null ? false : 0 < sender.Count;
    }
    protected bool TypeCheck<T>(object sender)
    {
        return sender is T ? true : false;
    }

    public T GetClass<T>(System.Object Target) where T : class
    {
        if (Target is T)
            return Target as T;
        else
            return null;
    }
    #endregion

    #region WithinLogic
    /// <summary>
    /// The function put items that do not need to be run into a Dictionary.
    /// </summary>
    /// <typeparam name="T">The type that you manage</typeparam>
    /// <typeparam name="V">Types of values that should be put in the Dictionary</typeparam>
    /// <param name="SetValue">Value to be included in the DiuctionaryCaution</param>
    /// <param name="DicTarget">"This is a Dictionary that will be included."</param>
    /// <param name="GetKeyEvent">A function that defines how you will run the priority command</param>
    protected bool InitWork<TKey, TValue>(TValue SetValue, IDictionary<TKey, TValue> DicTarget, GetKeyHandler<TKey, TValue> GetKeyEvent, object InitParmas=null) where TValue : UnityEngine.Object, IComponentInit
    {
        //SetValue가 null 체크
        if (SetValue == null || DicTarget == null || GetKeyEvent == null)
            return false;

        TKey Key;

        if (!GetKeyEvent(SetValue, out Key))
            return false;

        // The key is checked after GetKeyEvent succeeds, because the handler can succeed and still
        // give a null key.
        if (Key == null)
            return false;

        // A duplicate key is refused, and StartInit is not called. This means each value is
        // initialized at most once through this table.
        if (!DicTarget.ContainsKey(Key))
        {
            DicTarget.Add(Key, SetValue);
            // The value is added before StartInit, so code run during initialization can already
            // find it in the table.
            SetValue.StartInit(InitParmas);
            return true;
        }
        else
            return false;
    }

    protected void InitWorks<TKey, TValue>(IList<TValue> SetList, IDictionary<TKey, TValue> DicTarget, GetKeyHandler<TKey, TValue> GetKeyEvent, object InitParmas = null) where TValue : UnityEngine.Object, IComponentInit
    {
        if (!ICollectionCheck(SetList))
            return;

        for (int Count = 0; Count < SetList.Count; Count++)
        {
            // Results are ignored, so values that are rejected or duplicated are skipped without
            // any sign.
            InitWork(SetList[Count], DicTarget, GetKeyEvent, InitParmas);
        }
    }

    protected bool MoveWork<TKey, TValue>(TValue SetValue, IDictionary<TKey, TValue> DicTarget, GetKeyHandler<TKey, TValue> GetKeyEvent) where TValue : UnityEngine.Object
    {
        //SetValue가 null 체크
        if (SetValue == null || DicTarget == null || GetKeyEvent == null)
            return false;

        TKey Key;

        if (!GetKeyEvent(SetValue, out Key))
            return false;

        if (Key == null)
            return false;

        // This works like InitWork but does not call StartInit. Use it for values that are already
        // initialized.
        if (!DicTarget.ContainsKey(Key))
        {
            DicTarget.Add(Key, SetValue);
            return true;
        }
        else
            return false;
    }

    protected void MoveWorks<TKey, TValue>(IList<TValue> SetList, IDictionary<TKey, TValue> DicTarget, GetKeyHandler<TKey, TValue> GetKeyEvent) where TValue : UnityEngine.Object
    {
        if (!ICollectionCheck(SetList))
            return;

        for (int Count = 0; Count < SetList.Count; Count++)
        {
            MoveWork(SetList[Count], DicTarget, GetKeyEvent);
        }
    }

    protected bool SetAdd<TValue>(ICollection<TValue> DataStructure, TValue Value)
    {
        if (DataStructure == null)
            return false;

        // Contains uses the collection's own equality, so a value that is equal but a different
        // instance is also refused.
        if (DataStructure.Contains(Value))
            return false;
        else
        {
            DataStructure.Add(Value);
            return true;
        }
    }
    protected bool SetAdd<TKey, TValue>(IDictionary<TKey, TValue> DataDictionary, TKey Key, TValue Value)
    {
        if (DataDictionary == null || Key == null)
            return false;

        if (DataDictionary.ContainsKey(Key))
            return false;
        else
        {
            DataDictionary.Add(Key, Value);
            return true;
        }
    }
    protected void SetAddChange<TKey, TValue>(IDictionary<TKey, TValue> DataDictionary, TKey Key, TValue Value)
    {
        if (DataDictionary == null || Key == null)
            return;

        // An existing key is overwritten, and a new key is added.
        if (DataDictionary.ContainsKey(Key))
            DataDictionary[Key] = Value;
        else
            DataDictionary.Add(Key, Value);
    }

    protected TValue GetData<TValue>(IList<TValue> DataList, int Number,string LogError = null) where TValue : class
    {
        if (DataList == null)
            return null;

        // An index outside 0 to Count-1, or an empty list, gives null instead of an exception.
        return 0 <= Number && Number < DataList.Count && DataList.Count > 0 ? DataList[Number] : null;
    }

    protected TValue GetData<TKey, TValue>(IDictionary<TKey, TValue> DataDictionary, TKey Key, string LogError = null) where TValue : class
    {
        if (DataDictionary == null || Key == null)
            return null;

        return DataDictionary.ContainsKey(Key) ? DataDictionary[Key] : null;
    }

    //no check
    protected TValue GetData_NE<TKey, TValue>(IDictionary<TKey, TValue> DataDictionary, TKey Key, string LogError = null) where TValue : class
    {
        if (DataDictionary == null || Key == null)
            return null;

        return DataDictionary.ContainsKey(Key) ? DataDictionary[Key] : null;
    }
    #endregion

    #region ThredASync
    /// <summary>
    /// Function to process one CPU operation separately
    /// </summary>
    /// <param name="ThreadEvent">If you want the Thread to do their job</param>
    /// <param name="DoneEvent">When the threads are done</param>
    /// <param name="Parameter">Setting is optional</param>
    public void AsyncAction(Action ThreadEvent, Action<object> DoneEvent, object Parameter = null)
    {
        // All state is packed into one object that both the worker thread and the waiting
        // coroutine share.
        ThreadInfo CheckThreadInfo = new ThreadInfo();
        CheckThreadInfo.ThreadEvent = ThreadEvent;
        CheckThreadInfo.DoneEvent = DoneEvent;
        CheckThreadInfo.Parameter = Parameter;

        // The waiting coroutine starts on the main thread, so DoneEvent also runs on the main
        // thread. If DoneEvent is null, the coroutine ends at once and nothing is reported.
        StartCoroutine(CO_THREAD_WORKER(CheckThreadInfo));

        Thread CheckThread = new Thread(new ParameterizedThreadStart((sender) =>
        {
            ThreadInfo SentThreadInfo = null;

            if (sender is ThreadInfo)
                SentThreadInfo = sender as ThreadInfo;

            if (SentThreadInfo == null)
                return;

            // The work runs inside G_Worker.TryWork, and IsDone is set after that call returns.
            G_Worker.TryWork("AsyncAction", () =>
            {
                if (SentThreadInfo.ThreadEvent != null)
                    SentThreadInfo.ThreadEvent();
            });
            // The main-thread coroutine only reads this flag. It is written once, from false to
            // true.
            SentThreadInfo.IsDone = true;
        }));
        CheckThread.Start(CheckThreadInfo);
    }
    /// <summary>
    /// Function to process one CPU operation separately
    /// </summary>
    /// <param name="ThreadEvent"></param>
    public void AsyncAction(ThreadStart ThreadEvent)
    {
        // This overload has no completion callback and does not start a coroutine. The caller must
        // track the thread on its own.
        Thread CheckThread = new Thread(ThreadEvent);
        CheckThread.Start();
    }
    #endregion

    private IEnumerator CO_THREAD_WORKER(ThreadInfo _ThreadInfo)
    {
        if (_ThreadInfo == null)
            yield break;

        if (_ThreadInfo.DoneEvent == null)
            yield break;

        // The flag is checked about once a second, so DoneEvent can run up to about one second
        // after the work has finished.
        WaitForSeconds _UpdateOneSec = new WaitForSeconds(1.0f);

        while (!_ThreadInfo.IsDone)
            yield return _UpdateOneSec;

        if (_ThreadInfo.DoneEvent != null)
            _ThreadInfo.DoneEvent(_ThreadInfo.Parameter);

        yield break;
    }
}

public class ThreadInfo
{
    public bool IsDone = false;
    public object Parameter;

    public Action ThreadEvent;
    public Action<object> DoneEvent;
}
