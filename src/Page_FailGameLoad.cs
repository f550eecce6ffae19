/*
 * Error popup whose only wired action is the exit button, which calls GameManager's FailOff.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UI_Script;

//==================================================
//게임 정상연결 실패 후 제거 팝업
//==================================================

public class Page_FailGameLoad : UI_Page
{

    [SerializeField] UI_EventListener Btn_Exit;
    [SerializeField] int DescNumber;
    [SerializeField] int BtnNumber; //메인화면으로


	// Use this for initialization
    protected override void OnFirstSequence()
    {

        // This handler is registered once here, and each click calls FailOff again.
        Btn_Exit.AddTriggerEvent(EventTriggerType.PointerClick, (x) => MonoSingleton<GameManager>.instance.FailOff());






    }
}
