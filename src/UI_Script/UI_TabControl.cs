/*
 * Runs a tab strip. On its first sequence it links each listed tab button back to this control and
 * activates it, then selects StartTabNumber. Selecting a tab updates each button's selected state
 * and then notifies TabAction with the number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI_Script {
    public class UI_TabControl : UI_Element {

	[SerializeField]List<Form_TabButton> Btn_TabList;
	[SerializeField]int StartTabNumber = 1;
	public Action<int> TabAction { set; get; }
	protected override void OnFirstSequence() {
	    if(this.ICollectionCheck<Form_TabButton>(Btn_TabList)) {
		for(int i = 0; i < Btn_TabList.Count; i++) {
		    Form_TabButton tBtn = Btn_TabList[i];
		    if(tBtn == null) { continue; }
		    tBtn.TabControl = this;
		    tBtn.SetActive(true);
		}
	    }
	    TabWork(StartTabNumber);
	}
	protected override void OnEnable() { SetActive(true); base.OnEnable(); }
	public void TabWork(int TabNumber) {
	    if(this.ICollectionCheck<Form_TabButton>(Btn_TabList)) {
		for(int i = 0; i < Btn_TabList.Count; i++) {
		    Form_TabButton tBtn = Btn_TabList[i];
		    if(tBtn == null) { continue; }
		    // Buttons are matched by TabNumber, not list position: with buttons 1, 2 and 3,
		    // TabWork(2) passes true only to button 2. TabAction still fires if no button matched.
		    tBtn.ButtonUpdate(tBtn.TabNumber == TabNumber ? true : false);
		}
	    }
	    if(TabAction != null) { TabAction(TabNumber); }
	}
	public void TabActive(int TabNumber,bool IsActive) {
	    if(this.ICollectionCheck<Form_TabButton>(Btn_TabList)) {
		for(int i = 0; i < Btn_TabList.Count; i++) {
		    Form_TabButton tBtn = Btn_TabList[i];
		    if(tBtn == null) { continue; }
		    if(tBtn.TabNumber != TabNumber) { continue; }
		    // Shows or hides each button carrying that number and leaves the other buttons
		    // unchanged.
		    tBtn.SetActive(IsActive);
		}
	    }
	}
    }
}
