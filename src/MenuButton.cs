/*
 * Menu button that grows to 1.2 scale when selected and returns to 1 when unselected. If it has a
 * child named "deactive", selecting it also shows its own image and hides that child, and
 * unselecting it reverses this.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    public ButtonType buttonType;
    public bool canZoom;
    private Image m_Image;

    void Awake()
    {
        m_Image = GetComponent<Image>();
    }

    /// <summary>
    /// Each enable starts the button unselected, so a button that was highlighted when its canvas
    /// was hidden comes back normal.
    /// </summary>
    void OnEnable()
    {
        Unselect();
    }

    public void Select()
    {
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        if (transform.FindChild("deactive") != null)
        {
            m_Image.canvasRenderer.SetAlpha(1);
            transform.FindChild("deactive").gameObject._SetActiveRecursively(false);
        }
    }

    public void Unselect()
    {
        transform.localScale = Vector3.one;
        if (transform.FindChild("deactive") != null)
        {
            m_Image.canvasRenderer.SetAlpha(0);
            transform.FindChild("deactive").gameObject._SetActiveRecursively(true);
        }
    }
}
