using UnityEngine;
using UnityEngine.UI;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public class MainMenuManager : MonoBehaviour {

    public static MainMenuManager m_Instance;

    public Sprite normal;

    public Sprite active;

    public Image ModelButton;

    public GameObject[] canvas;

    public CanvasBase currentCanvas;

    public GameObject purchaseCanvas;

    public MenuButton selectedButton;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        ShowCanvas(0);
        purchaseCanvas._SetActiveRecursively(false);
    }

    public void ShowCanvas(int c)
    {
		foreach(GameObject m_Canvas in canvas)
		{
            m_Canvas._SetActiveRecursively(false);
		}
        canvas[c]._SetActiveRecursively(true);
        currentCanvas = canvas[c].GetComponent<CanvasBase>();
        currentCanvas.Refresh();
    }

    public void ActivateButton(ButtonType buttonType)
    {
        switch (buttonType)
        {
            case ButtonType.none:
                ShowCanvas(0);
                break;
            case ButtonType.button_Shop:
                ShowCanvas(1);
                break;
            case ButtonType.button_Tutorial:
                ShowCanvas(6);
                break;
            case ButtonType.button_StageMode:
                ShowCanvas(5);
                break;
            case ButtonType.button_SurvivalMode:
                ShowCanvas(4);
                break;
            case ButtonType.button_Language:
                break;
            case ButtonType.button_TutorialMode:
                break;
            case ButtonType.button_NextItem:
                ShopManager.m_Instance.NextItem();
                break;
            case ButtonType.button_PreItem:
                ShopManager.m_Instance.PreviousItem();
                break;
            case ButtonType.button_SurvivalEgypt:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level2_1");
                GlobalValue.m_Instance.nextScene = "EgyptSurvivalScene";
                GlobalValue.m_Instance.nextSpawn = "EgyptSurvivalSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
			    break;
		    case ButtonType.button_SurvivalHawaii:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level2_2");
			    GlobalValue.m_Instance.nextScene = "HawaiiSurvivalScene";
                GlobalValue.m_Instance.nextSpawn = "HawaiiSurvivalSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
                break;
            case ButtonType.button_SurvivalMexico:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level2_3");
                GlobalValue.m_Instance.nextScene = "MexicoSurvivalScene";
                GlobalValue.m_Instance.nextSpawn = "MexicoSurvivalSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
                break;
            case ButtonType.button_StageEgypt:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level1_1");
                GlobalValue.m_Instance.nextScene = "EgyptStageScene";
                GlobalValue.m_Instance.nextSpawn = "EgyptStageSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
			    break;
		    case ButtonType.button_StageHawaii:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level1_2");
			    GlobalValue.m_Instance.nextScene = "HawaiiStageScene";
                GlobalValue.m_Instance.nextSpawn = "HawaiiStageSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
                break;
            case ButtonType.button_StageMexico:
                Player.m_Instance.ScreenOut();
                GAUtils.m_Instance.StartLevelTimes("level1_3");
                GlobalValue.m_Instance.nextScene = "MexicoStageScene";
                GlobalValue.m_Instance.nextSpawn = "MexicoStageSpawn";
                GameManager.m_Instance.canShoot = false;
                Invoke("Load", 1f);
                break;
            case ButtonType.button_Weapon:
                ShowCanvas(2);
                ShopManager.m_Instance.Init();
                break;
            case ButtonType.button_Prop:
                break;
            case ButtonType.button_Purchase_no:
                m_Instance.currentCanvas.transform.localScale = Vector3.one;
                ShopManager.m_Instance.Refresh();
                m_Instance.purchaseCanvas._SetActiveRecursively(false);
			    break;
            case ButtonType.button_Purchase_yes:
                PurchaseManager.m_Instance.ConfirmPurchase();
                break;
            case ButtonType.button_Lock:
                break;
            case ButtonType.button_Chinese:
                LanguageManager.m_Instance.SetLanguage(SystemLanguage.ChineseSimplified);
                break;
            case ButtonType.button_English:
                LanguageManager.m_Instance.SetLanguage(SystemLanguage.English);
                break;
            case ButtonType.button_HandelModel:
                if (GlobalValue.isHandelModel)
                {
                    ModelButton.sprite = normal;
                    GlobalValue.m_Instance.SetModel(0);
                }
                else
                {
                    ModelButton.sprite = active;
                    GlobalValue.m_Instance.SetModel(1);
                }
                break;
            default:
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
			currentCanvas.BackToUpperMenu();
        }
    }

    void Load()
    {
        Application.LoadLevel("Loading");
    }
}
