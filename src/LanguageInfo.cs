/*
 * Serializable entry that ties one inspector-assigned button and selection marker to a country
 * code. Set_Btn must be called before clicks report anything, and the owner supplies ClickEvent to
 * receive the code.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using PM_Data;
using BriroDex;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[System.Serializable]
public class LanguageInfo
{
    [SerializeField] private string Country = null;
    [SerializeField] private E_CountryCode CountryCode = default;
    [SerializeField] private UI_EventListener Btn_Language = null;
    [SerializeField] private RectTransform Img_Select = null;

    public E_CountryCode Language => CountryCode;

    public System.Action<E_CountryCode> ClickEvent = null;

    public void Set_Btn()
    {
        if (Btn_Language == null)
            return;

        // Cleared first, so calling Set_Btn again replaces the handler instead of adding another.
        Btn_Language.ClearAllTrigger();
        Btn_Language.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerUp, sender =>
        {
            ClickEvent?.Invoke(CountryCode);

            // This runs after ClickEvent, so if the listener sets this same entry as selected, it
            // is hidden again here.
            Set_Select(false);
        });
    }

    public void Set_Active(bool value)
    {
        if (Btn_Language == null)
            return;

        Btn_Language.gameObject.SetActive(value);
    }

    public void Set_Select(bool Value)
    {
        if (Img_Select == null)
            return;

        Img_Select.gameObject.SetActive(Value);
    }
}
