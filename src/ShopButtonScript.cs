/*
 * Sets up one shop item button. On Start it finds its item by index and registers the item as
 * unbought if its name is unknown. It then labels the button with the item's price or status and
 * clicks itself if the item is the saved active skin or hat. The button with the last index tells
 * the shop menu that the buttons are ready.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item button of the shop: shows the item's status and, at start, applies the saved choice.
/// </summary>
public class ShopButtonScript : MonoBehaviour
{
    public int ButtonIndex;
    public ItemStatus MyStatus;

    private void Start()
    {
        ShopElements Item = ShopMenuScript.Instance.ListItems[ButtonIndex];
        if(!MoneyScript.BoughtItems.ContainsKey(Item.name))
            MoneyScript.BoughtItems.Add(Item.name, false);
        ChangeStatus(MoneyScript.BoughtItems[Item.name] ? ItemStatus.Select : ItemStatus.Buy);
        if(Item.name == MoneyScript.sv.ActiveSkin || Item.name == MoneyScript.sv.ActiveHat)
            GetComponent<Button>().onClick.Invoke();
        if(ButtonIndex == ShopMenuScript.Instance.ListItems.Count - 1)
            ShopMenuScript.Instance.ButtonsReady = true;
    }

    public void ChangeStatus(ItemStatus Status)
    {
        MyStatus = Status;
        // Buy shows the formatted cost; Select and Selected show the enum name as text.
        if(Status == ItemStatus.Buy)
            GetComponentInChildren<Text>().text = MoneyScript.Instance.FormatIntToText(ShopMenuScript.Instance.ListItems[ButtonIndex].Cost);
        else
            GetComponentInChildren<Text>().text = Status.ToString();
    }
}

public enum ItemStatus
{
    Buy,
    Select,
    Selected,
}

public enum ShopItemType
{
    PlayerMaterial,
    WallMaterial,
    BackgroundMaterial,
    PlayerHat,
    MoneyDonation,
}
