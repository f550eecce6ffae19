/*
 * Shows one expedition entry in a list and starts that expedition when it is clicked. Work fills
 * the labels and icon from a Data_Expedition and marks the entry usable only when its IDX does not
 * exceed the shared LastOpenKey. A click on a usable entry advances LastOpenKey if this is the
 * newest opened entry. It then stores the chosen expedition, its start time and a rolled result in
 * the shared expedition data and closes the expedition popup.
 */
using PM_Data;
using ObviRo.DataClass;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Expedition_Form : UI_Script.UI_Form
{
    [SerializeField]
    private Color Col_Enable = G_Common.NewColor(0xff, 0xb5, 0x30);
    [SerializeField]
    private Color Col_Disable = G_Common.NewColor(0x00, 0x50, 0x9f);
    //------------------------------------
    [SerializeField]
    private UI_Script.UI_LabelListener Label_Subject = null;
    [SerializeField]
    private UI_Script.UI_LabelListener Label_Desc = null;
    [SerializeField]
    private UI_Script.UI_LabelListener Label_Goods = null;
    [SerializeField]
    private Image Icon_Goods = null;
    //------------------------------------
    [SerializeField]
    private UI_Script.UI_EventListener Btn_Expedition = null;
    [SerializeField]
    private Image Image_Expedition = null;
    //------------------------------------
    private Data_Expedition ExpeditionData = null;
    /// <summary>
    /// False for entries beyond LastOpenKey; clicks are ignored while it is false.
    /// </summary>
    private bool UseAble = false;
    //------------------------------------
    private UI_Script.Form_ListBox _ListBox = null;
    private UI_Script.Form_ListBox ListBox
    {
        get
        {
            if (_ListBox == null)
                _ListBox = this.GetClass<UI_Script.Form_ListBox>(IsParent);
            return _ListBox;
        }
        set { _ListBox = value; }
    }
    //------------------------------------

    protected override void OnFirstSequence()
    {
        if (Btn_Expedition != null)
        {
            Btn_Expedition.AddScrollRectEvent(ListBox.ScrollView);
            Btn_Expedition.AddClickEvent(EVENT_EXPEDITION);
        }

        if(Label_Subject != null)
            Label_Subject.Set_CustomText = (Number, Text) =>
            {
                if (ExpeditionData == null)
                    return Text;
                // Shows DelaySec in hours, so 7200 is shown as 2.
                return string.Format(Text, ExpeditionData.DelaySec/3600);
            };

        if(Label_Goods != null)
            Label_Goods.Set_CustomText = (Number, Text) =>
            {
                if (ExpeditionData == null)
                    return Text;
                // Crystal expeditions show both values in hours and minutes; other cost types show
                // the raw start and end values.
                return ExpeditionData.CostType == E_CostType.Crystal ?
                    string.Format(Text, G_Common.TimeSpan_HHMM(ExpeditionData.StartValue), G_Common.TimeSpan_HHMM(ExpeditionData.EndValue)) : string.Format(Text, ExpeditionData.StartValue, ExpeditionData.EndValue);
            };
            
    }

    public override void Work(object sender)
    {
        if (this.TypeCheck<Data_Expedition>(sender) == false)
            return;

        // Anything other than a Data_Expedition is ignored, and the previous data stays in place.
        Data_Expedition Data = sender as Data_Expedition;
        if (Data == null)
            return;

        ExpeditionData = Data;
        Label_Subject.Label_Number = (int)Data.Key_Subject;
        Label_Desc.Label_Number = (int)Data.Key_Desc;

        Icon_Goods.sprite = UI_Script.SpritePackManager.instance.Get_Item("UI_Default", G_Design.Get_GoodsName(Data.CostType));
        switch (ExpeditionData.CostType)
        {
            // Other cost types keep whatever label number the goods label already had.
            case E_CostType.Cube: Label_Goods.Label_Number = 261013; break;
            case E_CostType.Crystal: Label_Goods.Label_Number = 261012; break;
        }
        
        // An entry is locked when its IDX is above LastOpenKey; with LastOpenKey 3, entries up to
        // 3 are usable and 4 is not.
        if(BriroDex.DataManager.instance.ExpeditionData.LastOpenKey < ExpeditionData.IDX)
        {
            UseAble = false;
            Image_Expedition.color = Col_Disable;
        }
        else
        {
            UseAble = true;
            Image_Expedition.color = Col_Enable;
        }
    }

    private void EVENT_EXPEDITION(BaseEventData Data)
    {
        if (UseAble == false)
            return;

        if (ExpeditionData == null)
            return;

        SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0f);

        // Starting the newest opened entry opens the next one: with LastOpenKey 3, starting entry
        // 3 sets it to 4.
        if (ExpeditionData.IDX == BriroDex.DataManager.instance.ExpeditionData.LastOpenKey)
            BriroDex.DataManager.instance.ExpeditionData.LastOpenKey = ExpeditionData.IDX + 1;

        BriroDex.DataManager.instance.ExpeditionData.Key_Expedition = ExpeditionData.IDX;
        // Stored as local-time ticks.
        BriroDex.DataManager.instance.ExpeditionData.StartTime = System.DateTime.Now.Ticks;
        // An empty or inverted range gives the start value directly. Otherwise EndValue + 1 is
        // passed as the upper bound, so EndValue itself can be rolled with the integer overload; a
        // range of 10 to 20 yields 10 through 20.
        if(ExpeditionData.EndValue <= ExpeditionData.StartValue)
        {
            BriroDex.DataManager.instance.ExpeditionData.ResultValue = ExpeditionData.StartValue;
        }
        else
        {
            BriroDex.DataManager.instance.ExpeditionData.ResultValue = UnityEngine.Random.Range((int)ExpeditionData.StartValue, ExpeditionData.EndValue + 1);
        }
        UI_Script.PageManager.instance.SetActive_Page(false, UI_Script.E_PageName.PopExpedition);
    }
}
