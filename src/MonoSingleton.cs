using UnityEngine;

/// <summary><para>MONO_SINGLETON</para>
/// <para>풀네임 : MonoSingleton</para>
/// <para>클래스 역할 : 게임오브젝트 기반의 싱글톤.</para>
/// </summary>
public abstract class MonoSingleton<T> : MonoWorker, IDestroy where T : MonoSingleton<T>
{
    [SerializeField]
    private bool IsDontDestroyOnLoad = true;

    /// <summary><para>MONO_SINGLETON</para>
    /// <para>변 수 : 없음.</para>
    /// <para>역    할 : 인스턴스를 반환합니다.</para>
    /// <para>설    명 : 비동기 로딩을 통해 생성된 오브젝트는, 유니티 엔진에서 인식하지 못하므로 FindObjectOfType으로도 참조할 수 없어, 생성 시 인스턴스를 설정해주어야 한다.</para>
    /// </summary>
    private static T m_Instance = null;
    /// <summary>
    /// Returns the registered instance, otherwise searches the scene once; the result is null if no
    /// object of type T exists.
    /// </summary>
    public static T instance
    {
        get
        {
            //싱글톤 형식 초기화
            if (BeInstanced)
            {
                return m_Instance;
            }

            //인스턴스 초기화
            lock (m_SyncRoot)
            {
                //더블 체크(예약된 작업)
                if (BeInstanced)
                {
                    return m_Instance;
                }

                //유니티 객체 참조
                m_Instance = FindObjectOfType(typeof(T)) as T; //기본적으로 Awake보다 빠름

                // A failed search leaves m_Instance null, so the next access searches again.
                if (BeInstanced)
                {
                    return m_Instance;
                }
            }
            return m_Instance;
        }
        private set
        {
            m_Instance = value;
        }
    }

    //인스턴스 초기화 여부 판단
    public static bool BeInstanced
    {
        get { return m_Instance != null; }
    }

    private bool SameInstance
    {
        get { return m_Instance == this; }
    }

    #region OnDestroy Event
    /// <summary>
    /// <para>변 수 : E_OnDestroy</para>
    /// <para>역    할 : OnDestroy(가비지 컬렉션) 발생시, 해당 객체에게 이벤트를 전달하는 구독 대리자.</para>
    /// <para>설    명 : public 상태로 두어, 외부에서 객체를 파괴하거나 씬 변경으로 파괴가 가비지컬렉션에 의해 일어났을때, 자신이 이벤트를 가지고 있었음을 가비지컬렉션을 수집하는 쓰레드에게 알려준다.(Unsubscribe)</para>
    /// </summary>
    public ElementHandler OnDestroyEvent { set; get; }
    #endregion OnDestroy Event

    #region MonoSingleton
    /// <summary>
    /// <para>함 수 명 : Awake</para>
    /// <para>함수출력 : </para>
    /// <para>함수입력 : </para>
    /// <para>설    명 : 쓰레드 결합을 통해, 오브젝트의 중복을 방지하고, 병렬적으로 초기화되지 않도록 한다.</para>
    /// </summary>
    protected virtual void Awake()
    {
        lock (m_SyncRoot)
        {
            // A second copy of the singleton destroys its own GameObject and keeps the first one.
            if (BeInstanced && !SameInstance)
            {
                Destroy(gameObject);
                return;
            }
            else if (BeInstanced && SameInstance)
            {
                //씬 이동시 DontDestroy로 비활성화 되는 문제 수정
                if (IsDontDestroyOnLoad)
                {
                    DontDestroyOnLoad(gameObject);
                }
                return;
            }
            m_Instance = this as T;
        }

        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    protected override void OnDestroy()
    {
        InstanceClear();
        base.OnDestroy();
    }

    protected override void OnApplicationQuit()
    {
        // Cleared on quit so a later access finds the scene object afresh instead of keeping a
        // stale reference.
        m_Instance = null;
        base.OnApplicationQuit();
    }
    #endregion MonoSingleton

    /// <summary>
    /// <para>함 수 명 : Destroy</para>
    /// <para>함수출력 : </para>
    /// <para>함수입력 : </para>
    /// <para>설    명 : 씬전환시 해당 함수를 호출하여 객체 파괴에 대한 명시적 처리를 도와준다. BeInstanced = false를 활성화 하는 함수.</para>
    /// </summary>
    public virtual void Destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// <para>함 수 명 : InstanceClear</para>
    /// <para>함수출력 : </para>
    /// <para>함수입력 : </para>
    /// <para>설    명 : OnDestroy시 발생되어 자식에게 메세지를 보내는 함수로서, 변수 참조를 풀어주고 자식을 분리시킨다.</para>
    /// </summary>
    private void InstanceClear()
    {
        // Subscribers are notified before the instance reference is released.
        if (OnDestroyEvent != null)
        {
            OnDestroyEvent(this);
        }

        lock (m_SyncRoot)
        {
            if (BeInstanced && instance == this)
            {
                instance = null;
            }
        }

        // Children are copied into an array first because reparenting changes childCount and child
        // indices during the loop.
        Transform[] Children = new Transform[transform.childCount];
        for (int i = 0; i < Children.Length; ++i)
        {
            Children[i] = transform.GetChild(i);
        }

        foreach (Transform ChildTransform in Children)
        {
            //자식의 변환행렬이 깨지면서 이동될 수 있으므로, 부모 초기화 전 자식은 0 좌표로 비우기.
            ChildTransform.SetParent(transform.parent);
            ChildTransform.transform.localPosition = Vector3.zero;
        }
    }

    #region Process Lock
    private static object m_SyncRoot = new Object();
    #endregion
}
