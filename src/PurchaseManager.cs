/*
 * Purchase dialog. BuyItem stores the pending item's price and id and shows the price.
 * ConfirmPurchase then either pays from the shop's coin total, saving the coins and the
 * "AlienAttack_<id>" flag that ShopItem.Refresh reads, or switches to the confirmation view
 * without paying.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseManager : CanvasBase
{
    public static PurchaseManager m_Instance;
    public GameObject purchase;
    public GameObject comfirmation;
    public Text price_txt;
    public Text tip_txt;
    public Text tip_txt_s;

    private int itemId;
    private int tempPrice;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    public void BuyItem(int price,int id)
    {
        // The price and id are kept until the next BuyItem, so ConfirmPurchase always acts on the
        // item opened last.
        tempPrice = price;
        itemId = id;
        purchase._SetActiveRecursively(true);
        comfirmation._SetActiveRecursively(false);
        price_txt.text = price.ToString();
    }

    public void ConfirmPurchase()
    {
        // Equal coins are enough: a price of 300 with 300 coins leaves 0.
        if (ShopManager.m_Instance.coin >= tempPrice)
        {
            purchase._SetActiveRecursively(false);
            comfirmation._SetActiveRecursively(true);
            ShopManager.m_Instance.coin = ShopManager.m_Instance.coin - tempPrice;
            PlayerPrefs.SetInt("AlienAttackCoin", ShopManager.m_Instance.coin);
            // A value of 1 is what ShopItem.Refresh treats as purchased.
            PlayerPrefs.SetInt("AlienAttack_" + itemId.ToString(), 1);
            GAUtils.m_Instance.UnLockWeapon(itemId);
            tip_txt.text = string.Empty;
        }
        else
        {
            purchase._SetActiveRecursively(false);
            comfirmation._SetActiveRecursively(true);
            tip_txt_s.text = string.Empty;
        }
    }
}
