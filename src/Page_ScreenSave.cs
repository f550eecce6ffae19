/*
 * Works as a screen saver timer: each time the page is enabled it waits the configured blackout
 * seconds, then sets GameManager's camera flag to false and hides itself. Disabling the page first
 * stops the wait, so the camera flag is left untouched.
 */
using System.Collections;
using UI_Script;
using UnityEngine;
using BriroDex;

public class Page_ScreenSave : UI_Page
{
    private IEnumerator         SCREEN_SAVE;

    private WaitForSeconds      _wfs;

    protected override void OnFirstSequence()
    {
        _wfs            = new WaitForSeconds(MonoSingleton<DataManager>.instance.ConfigData.BlackOutSec);

        OnEnableEvent   += (sender) =>
        {
            StartCoroutine(ref SCREEN_SAVE, CO_SCREEN_SAVE());
        };

        OnDisableEvent  += (sender) =>
        {
            StopCoroutine(ref SCREEN_SAVE);
        };
    }

    private IEnumerator CO_SCREEN_SAVE()
    {
        yield return _wfs;

        MonoSingleton<GameManager>.instance.IsCameraActive = false;
        SetActive(false);
    }
}
