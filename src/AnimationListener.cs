using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 애니메이션 이벤트 보조 스크립트
/// 이벤트가 Registration 되어 있다면 애니메이션 이벤트에 등록된 이벤트들을 실행해준다.
/// 
/// * 이벤트명은 "Set_AnimationEvent"로 한다.
/// *Animation Event을 넣을 때 float형 인수를 입력하는 곳이 있다. 그 곳에 이벤트가 발동할 실제 Time을 넣는다.
/// </summary>
public class AnimationListener : MonoWorker
{
    /// <summary>
    /// 애니메이션 이벤트 리스트
    /// </summary>
    private List<Action<float>> AnimationEventList = new List<Action<float>>();

    /// <summary>
    /// 애니메이션 이벤트 Action 추가
    /// </summary>
    /// <param name="Event"></param>
    public void Set_Add(Action<float> Event)
    {
        // Duplicate registration of the same delegate is ignored, so each callback runs once per
        // animation event.
        if (!AnimationEventList.Contains(Event))
        {
            AnimationEventList.Add(Event);
        }
    }

    /// <summary>
    /// 애니메이션 이벤트 삭제
    /// </summary>
    /// <param name="Event"></param>
    public void Set_Remove(Action<float> Event)
    {
        AnimationEventList.Remove(Event);
    }

    /// <summary>
    /// 애니메이션 이벤트 과거 등록 데이터 초기화
    /// </summary>
    public void Set_Clear()
    {
        AnimationEventList.Clear();
    }

    /// <summary>
    /// 애니메이션 이벤트
    /// </summary>
    /// <param name="Time"></param>
    public void Set_AnimationEvent(float Time)
    {
        //등록된 이벤트 갯수가 없다면 Return
        if (AnimationEventList.Count < 0)
        {
            // Count is never negative, so this return never happens; an empty list just skips the
            // loop.
            return;
        }

        //등록된 이벤트 모두 실행
        for (int i = 0; i < AnimationEventList.Count; i++)
        {
            // Indexed loop over the live list; a callback that adds or removes entries during the
            // call changes which entries run in this pass.
            Action<float> Event = AnimationEventList[i];

            //Null 검사 만약 Action이 등록등록 되어 있지 않다면 Continue
            if (Event == null)
            {
                continue;
            }

            // Time is the float argument typed into the Animation Event, passed through unchanged.
            Event(Time);
        }
    }
}
