/*
 * Gives MonoBehaviour components a run-once initialization. StartInit calls the OnInit hook, marks
 * the component initialized and then calls OnInitComplete, turning any exception into a false
 * result. Destroy and quit clear the flag so initialization can run again.
 */
using System;
using UnityEngine;

public abstract class ComponentInit : MonoBehaviour, IComponentInit
{
    public bool IsInitComplete { private set; get; }

    public bool StartInit(object Argument = null)
    {
        // An already initialized component returns true at once without running either hook again.
        if (IsInitComplete == true)
        { return IsInitComplete; }

        try
        {
            // If OnInit or OnInitComplete throws, the flag ends false, so a later call retries
            // both hooks.
            OnInit(Argument);
            IsInitComplete = true;
            OnInitComplete();
        }
        catch (Exception)
        {
            IsInitComplete = false;
        }

        return IsInitComplete;
    }

    #region 초기화, 오버라이드 가능 함수
    protected virtual void OnInit(object Argument)
    { }

    protected virtual void OnInitComplete()
    { }
    #endregion

    #region MonoBehaviour
    protected virtual void OnDestroy()
    {
        IsInitComplete = false;
    }

    protected virtual void OnApplicationPause()
    {
    }

    /// <summary>
    /// 재시작시 자동으로 초기화
    /// </summary>
    protected virtual void OnApplicationQuit()
    {
        IsInitComplete = false;
    }
    #endregion

    /// <summary>
    /// Instantiate a component from the specified target
    /// </summary>
    /// <typeparam name="T">Types derived from Component</typeparam>
    /// <param name="Original">target</param>
    /// <returns></returns>
    protected T InstantiateComponent<T>(T Original, string SetName = null) where T : Component
    {
        if (Original == null)
            return null;

        T ReturnValue = Instantiate<T>(Original);

        if (SetName != null)
            ReturnValue.name = SetName;

        return ReturnValue;
    }
}
