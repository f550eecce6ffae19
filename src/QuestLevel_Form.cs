/*
 * Shows one quest level marker: a planet sprite and a target level, drawn in Col_UnAchieve when
 * the level is not reached and in white when it is.
 */
using UnityEngine;

using PM_Data;
using UI_Script;
using UnityEngine.UI;

public class QuestLevel_Form : UI_Form {

	[SerializeField]
	Image Img_Planet;
	[SerializeField]
	Image Img_LavelBG;
	[SerializeField]
	Color Col_UnAchieve;
	[SerializeField]
	Text Label_Level;

	Data_Planet PlanetData;
	int Level;

	public void Set_Level( int Value ) {
		Level = Value;
		Label_Level.text = Level.ToString();
	}

	public void Set_PlanetInfo( Data_Planet Planet ) {
		PlanetData = Planet;
		// Must run before UpdateState, which reads PlanetData.
		Img_Planet.sprite = MonoSingleton<SpritePackManager>.instance.Get_Item( "UI_PlanetUpgrade_G0" + PlanetData.Key_Galaxy, PlanetData.Tag_ResPlanet );
	}

	public void UpdateState() {
		// For example, a target level of 5 with the planet at level 3 gives Col_UnAchieve, and
		// level 5 or higher gives white.
		Img_LavelBG.color = Img_Planet.color = PlanetData.PlanetLevel < Level ? Col_UnAchieve : Color.white;
	}

	public void Set_Status( bool value ) {
		// Sets the same colours from an explicit flag, ignoring the planet's level.
		Img_LavelBG.color = Img_Planet.color = value ? Color.white : Col_UnAchieve;
	}
}
