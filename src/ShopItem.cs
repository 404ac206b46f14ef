/*
 * One weapon card in the shop carousel. Refresh works out ownership (id 1 is always owned; other
 * ids are owned when "AlienAttack_<id>" is 1) and shows either the purchased marker or the bottom
 * buy panel by setting one to scale 1 and the other to scale 0. ShopManager moves cards with
 * Transfer, which Update animates over half a second, and with Select/Unselect, which toggle the
 * shadow at once and the collider two seconds later. preItem and nextItem link the cards into the
 * chain the manager walks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    private Animator animator;
    public Transform bottom;
    public Transform purchased;
    public bool isPuchased;
    private Image shadow;
    public int price;
    public int id;
    public ShopItem preItem;
    public ShopItem nextItem;
    public BoxCollider collider;
    private Vector3 fromPosition;
    private Vector3 toPosition;
    /// <summary>
    /// Scales are whole numbers; ShopManager passes only 0, meaning shrunk away, or 1, meaning full
    /// size.
    /// </summary>
    private int fromScale;
    private int toScale;
    private bool isTransfer;
    private float transferTimer;

    /// <summary>
    /// Runs on each enable, so ownership is re-read from PlayerPrefs whenever the shop is shown
    /// again.
    /// </summary>
    void OnEnable()
    {
        animator = transform.GetComponent<Animator>();
        purchased = transform.FindChild("purchased");
        bottom = transform.FindChild("bottom");
        shadow = transform.FindChild("shadow").GetComponent<Image>();
        Refresh();
        isTransfer = false;
        transferTimer = 0f;
        collider = this.GetComponent<BoxCollider>();
    }

    public void Refresh()
    {
        if (id == 1)
        {
            isPuchased = true;
        }
        else
        {
            if (PlayerPrefs.HasKey("AlienAttack_" + id.ToString()))
            {
                int unlock = PlayerPrefs.GetInt("AlienAttack_" + id.ToString());
                if (unlock == 1)
                    isPuchased = true;
                else
                    isPuchased = false;
            }
            else
            {
                isPuchased = false;
            }
        }

        if (isPuchased)
        {
            purchased.localScale = Vector3.one;
            bottom.localScale = Vector3.zero;
        }
        else
        {
            purchased.localScale = Vector3.zero;
            bottom.localScale = Vector3.one;
        }
    }

    public void AimedAt()
    {
        // Looks up the bottom child by name, enlarges it to 1.2 and hides its "deactive" child
        // while the card is aimed at.
        transform.FindChild("bottom").localScale = new Vector3(1.2f, 1.2f, 1.2f);
        transform.FindChild("bottom").FindChild("deactive").gameObject._SetActiveRecursively(false);
    }

    public void NoAimedAt()
    {
        transform.FindChild("bottom").localScale = Vector3.one;
        transform.FindChild("bottom").FindChild("deactive").gameObject._SetActiveRecursively(true);
    }

    public void Select()
    {
        shadow.gameObject._SetActiveRecursively(false);
        // The two-second delay is longer than the 0.5-second Transfer, so the collider changes
        // after the card has moved. If Select and Unselect are both pending, the call made later
        // takes effect last.
        Invoke("ShowCollider", 2f);
    }

    public void Unselect()
    {
        shadow.gameObject._SetActiveRecursively(true);
        Invoke("HideCollider", 2f);
    }

    private void ShowCollider()
    {
        if (collider != null)
        {
            collider.enabled = true;
        }
    }
    private void HideCollider()
    {
        if (collider != null)
        {
            collider.enabled = false;
        }
    }

    public void Transfer(Vector3 fromPosition, Vector3 toPosition, int fromScale, int toScale)
    {
		// A card growing to scale 1 is activated first so that its Update runs; a card shrinking
		// to 0 is deactivated in Update when its animation ends.
		if(toScale == 1)
		{
			gameObject._SetActiveRecursively(true);
		}

        this.fromPosition = fromPosition;
        this.toPosition = toPosition;
        this.fromScale = fromScale;
        this.toScale = toScale;
        isTransfer = true;
        transferTimer = 0f;
    }

    void Update()
    {
        if (isTransfer)
        {
            // The fraction is timer / 0.5; for example, after 0.2 s the card is 40% of the way.
            // Vector3.Lerp clamps fractions above 1, so frames past the end stay at the target.
            transferTimer += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(fromPosition, toPosition, transferTimer / 0.5f);
            transform.localScale = Vector3.Lerp(new Vector3(fromScale, fromScale, fromScale), new Vector3(toScale,toScale,toScale), transferTimer / 0.5f);
            // The exact end values are written once the timer passes 0.5 s, so nothing is left
            // between the last lerp and the target.
            if (transferTimer > 0.5f)
            {
                transform.localPosition = toPosition;
                transform.localScale = new Vector3(toScale, toScale, toScale);
                isTransfer = false;
                if (toScale == 0)
                {
                    gameObject._SetActiveRecursively(false);
                }
            }
        }
    }

    public void Purchase()
    {
        // Coins and ownership change here only in memory; nothing is written to PlayerPrefs, so
        // the next Refresh reads the saved flag again.
        if (!isPuchased && ShopManager.m_Instance.coin >= price)
        {
            isPuchased = true;
            ShopManager.m_Instance.coin = ShopManager.m_Instance.coin - price;
            purchased.localScale = Vector3.one;
            bottom.localScale = Vector3.zero;
        }
    }
}
