/// <summary>
/// Integer codes naming menu buttons; MenuButton.buttonType holds one, and Weapon.Shoot passes it
/// to MainMenuManager.ActivateButton when a shot hits a button-tagged collider.
/// </summary>
public enum ButtonType : int
{
	none = 0,
	button_Shop = 1,
	button_StageMode = 2,
	button_SurvivalMode = 3,
	button_TutorialMode = 4,
	button_PreItem = 5,
	button_NextItem = 6,
	button_SurvivalEgypt = 7,
	button_SurvivalHawaii = 8,
	button_StageHawaii = 9,
	button_StageEgypt = 10,
	button_Weapon = 11,
	button_Prop = 12,
	button_Purchase_yes = 13,
	button_Purchase_no = 14,
	button_Purchase_ok = 15,
	button_Lock = 16,
	button_SurvivalMexico = 17,
	button_StageMexico = 18,
	button_Language = 19,
	button_Chinese = 20,
	button_English = 21,
	button_Tutorial = 22,
	button_HandelModel=23
}
