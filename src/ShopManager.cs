/*
 * Shop canvas that holds the coin total, refreshes its label every half second, and moves the
 * linked ShopItem cards through five fixed slots. The selected card sits in the centre slot,
 * pushed forward, with its neighbours on either side. NextItem and PreviousItem shift each moved
 * card by one slot: the outgoing edge card shrinks to scale 0 and the incoming card grows from
 * scale 0 at the far slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : CanvasBase
{
    public static ShopManager m_Instance;

    public ShopItem[] items;

    private ShopItem selectedItem;
    public int coin;
    public ShopItem aimedItem;

    public Text gold_text;

    /// <summary>
    /// Slot 3 is the centre, moved forward to z -3. Slots 1 and 5 are the outer slots, where cards
    /// only arrive or leave at scale 0.
    /// </summary>
    Vector3 position_1 = new Vector3(-13f, 0, 0f);
    Vector3 position_2 = new Vector3(-6.5f, 0, 0f);
    Vector3 position_3 = new Vector3(0, 0, -3f);
    Vector3 position_4 = new Vector3(6.5f, 0, 0);
    Vector3 position_5 = new Vector3(13f, 0, 0);

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }

        // Started in Awake, so the label updates even before Start loads the saved coin value.
        InvokeRepeating("ShowGold", 0.01f, 0.5f);
    }

    void ShowGold()
    {
        gold_text.text = coin.ToString();
    }

    void Start()
    {
        // GetInt returns 0 when no coins have been saved yet.
        coin = PlayerPrefs.GetInt("AlienAttackCoin");
        selectedItem = items[0];
        Init();
    }

    public void Init()
    {
        if (selectedItem != null)
            selectedItem.Select();
    }

    public void Refresh()
    {
        foreach (ShopItem item in items)
        {
            item.Refresh();
        }
    }

    public void NextItem()
    {
        // Shift right: the centre card moves to slot 2, the left neighbour shrinks into slot 1,
        // the right neighbour moves to the centre and is selected, and the card two to the right
        // grows from slot 5 into slot 4. This needs preItem, nextItem and nextItem.nextItem to be
        // set.
        selectedItem.Transfer(position_3, position_2, 1, 1);
        selectedItem.Unselect();

        selectedItem.preItem.Transfer(position_2, position_1, 1, 0);
        selectedItem.nextItem.Transfer(position_4, position_3, 1, 1);
        selectedItem.nextItem.Select();
        selectedItem.nextItem.nextItem.Transfer(position_5, position_4, 0, 1);
        selectedItem = selectedItem.nextItem;
    }

    public void PreviousItem()
    {
        // The mirror of NextItem; it needs preItem, nextItem and preItem.preItem to be set.
        selectedItem.Transfer(position_3, position_4, 1, 1);
        selectedItem.Unselect();

        selectedItem.preItem.Transfer(position_2, position_3, 1, 1);
        selectedItem.preItem.Select();
        selectedItem.preItem.preItem.Transfer(position_1, position_2, 0, 1);
        selectedItem.nextItem.Transfer(position_4, position_5, 1, 0);
        selectedItem = selectedItem.preItem;
    }

    public override void BackToUpperMenu()
    {
        // Back leaves the shop for upperCanvas unless the purchase dialog is open. If it is open,
        // Back closes it, restores the canvas scale and re-reads ownership on every card, as the
        // purchase "no" button does.
        if (!MainMenuManager.m_Instance.purchaseCanvas.activeSelf)
        {
            MainMenuManager.m_Instance.ShowCanvas(upperCanvas);
        }
        else
        {
            MainMenuManager.m_Instance.currentCanvas.transform.localScale = Vector3.one;
            m_Instance.Refresh();
            MainMenuManager.m_Instance.purchaseCanvas._SetActiveRecursively(false);
        }
    }

    void Update()
    {
        // The arrow keys step the carousel the same way the next and previous buttons do.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextItem();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PreviousItem();
        }
    }
}
