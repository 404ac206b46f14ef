/*
 * Main menu canvas that offers the HandelModel toggle only while the right tracked remote is
 * connected. On refresh it shows the logo that matches the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCanvas : CanvasBase {

    public Image logo_Chinese;

    public Image logo_English;

    public GameObject HandelModel;

    public Image ModelButton;

    public Sprite normal;

    public Sprite active;

    /// <summary>
    /// Runs on each enable, so a controller connected or lost while the menu was hidden is picked
    /// up when the menu is shown again.
    /// </summary>
    public void OnEnable()
    {
        if (OVRInput.IsControllerConnected(OVRInput.Controller.RTrackedRemote))
        {
            HandelModel.GetComponent<Collider>().enabled = true;
            ModelButton.enabled = true;
            if (GlobalValue.isHandelModel)
            {
                ModelButton.sprite = active;
            }
            else
            {
                ModelButton.sprite = normal;
            }
        }
        else
        {
            // With no right remote, the toggle's collider and button are disabled and
            // GlobalValue.isHandelModel is forced to false, so the mode cannot stay on without the
            // controller.
            HandelModel.GetComponent<Collider>().enabled = false;
            ModelButton.enabled = false;
            GlobalValue.isHandelModel = false;
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // Both logos are hidden first; only ChineseSimplified or English shows one, so any other
        // language leaves no logo visible.
        logo_Chinese.canvasRenderer.SetAlpha(0);
        logo_English.canvasRenderer.SetAlpha(0);

        if (csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.ChineseSimplified)
        {
            logo_Chinese.canvasRenderer.SetAlpha(1);
        }
        if (csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.English)
        {
            logo_English.canvasRenderer.SetAlpha(1);
        }
    }
}
