/*
 * Declares a UI page type with no members of its own, so all of its behaviour comes from UI_Page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using UI_Script;
using NetworkKit;

using BriroDex;
using ObviRo;

public class Page_Loading : UI_Page
{
}
