/*
 * Wraps a galaxy list for the main game page. On first show it activates the list, opens every
 * galaxy the player has unlocked and resets the list whenever the page is reset. Other pages reach
 * the list through the public forwarding methods, for example the HUD's shortcut buttons calling
 * Set_MoveGalaxy.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using UI_Script;

using BriroDex;

public class Page_MainGame : UI_Page
{
    #region Field
    #region Galaxy
    [Header("Galaxy List")]
    [SerializeField] private GalaxyList_Form GalaxyList;
    #endregion
    #endregion

    #region Method
    #region Galaxy
    public void OpenGalaxy()
    {
        int OpenNumber = MonoSingleton<DataManager>.instance.OpenGalaxy;

        // Galaxies are numbered from 1, so a count of 3 opens galaxies 1, 2 and 3.
        for (var i = 1; i <= OpenNumber; ++i)
        {
            GalaxyList.OpenGalaxy(i);
        }
    }
    public void OpenGalaxy(int IDX)
    {
        GalaxyList.OpenGalaxy(IDX);
    }
    #endregion


    public void CloseButtons()
    {
        GalaxyList.CloseButtons();
    }

    public void Set_MoveGalaxy(int GalaxyNumber)
    {
        GalaxyList.Set_MoveGalaxy(GalaxyNumber);
    }

    protected override void OnFirstSequence()
    {
        GalaxyList.SetActive(true);
        OpenGalaxy();

        #region Event
        OnResetEvent = delegate (object sender)
        {
            GalaxyList.Set_Reset();
        };
        #endregion
    }


    #endregion
}
