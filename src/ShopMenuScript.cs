/*
 * Builds and runs the shop menu. It sorts the items by cost, creates one button per item, wires
 * each button to a handler chosen by item type, waits until the buttons report ready, shows the
 * hat list and hides itself. Handlers apply an owned item and mark its button Selected, or open a
 * buy panel whose confirm button spends money and marks the item owned. Child order under
 * ButtonParent must match ListItems order, because an index into one is used on the other.
 * Consumable purchases add money by product id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Purchasing;

public class ShopMenuScript : MonoBehaviour
{
    public List<ShopElements> ListItems;
    [SerializeField]
    private GameObject ItemButtonEx;
    public Transform ButtonParent;
    [SerializeField]
    private GameObject BuyPanel;
    [SerializeField]
    private Text PriceBuyText;
    [SerializeField]
    private Button BuyButton;
    [SerializeField]
    private List<Image> SelectButtons;
    [SerializeField]
    private Sprite ActiveImage, DeactiveImage;
    ShopElements DonateItemNow;

    /// <summary>
    /// Set by the item button with the last index in its Start; SetupMenu waits for it before its
    /// final steps.
    /// </summary>
    public bool ButtonsReady = false;

    /// <summary>
    /// Set in Awake so item buttons can reach this menu from their Start.
    /// </summary>
    public static ShopMenuScript Instance;

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        PurchaseManager.OnPurchaseConsumable += PurchaseManager_OnPurchaseConsumable;

        StartCoroutine(SetupMenu());
    }

    private void PurchaseManager_OnPurchaseConsumable(PurchaseEventArgs args)
    {
        Debug.Log("Куплен товар с id: " + args.purchasedProduct.definition.id + " - Многоразовый");
        // Product ids not listed here are logged and otherwise ignored.
        switch(args.purchasedProduct.definition.id)
        {
            case "money_add_250":
                {
                    MoneyScript.Instance.AddMoney(250);
                    break;
                }

            case "money_add_600":
                {
                    MoneyScript.Instance.AddMoney(600);
                    break;
                }
            default:
                break;
        }
    }

    IEnumerator SetupMenu()
    {
        // Unity treats a yielded bool like null, so this pauses for a single frame whatever the
        // comparison gives.
        yield return MoneyScript.sv == null;

        // Exchange sort by ascending cost: each pass moves the cheapest remaining item to slot i.
        // For example, costs 300,100,200 become 100,300,200 and then 100,200,300. Equal costs are
        // never swapped.
        for (int i = 0; i < ListItems.Count; i++)
        {
            for (int j = i + 1; j < ListItems.Count; j++)
            {
                if (ListItems[i].Cost > ListItems[j].Cost)
                {
                    ShopElements item = ListItems[i];

                    ListItems[i] = ListItems[j];
                    ListItems[j] = item;
                }
            }
        }

        foreach(ShopElements Item in ListItems)
        {
            // Found by asset name after sorting. With duplicate names it returns the first match.
            // It must equal the button's child position, which ChangeList and ResetAllButtons
            // depend on.
            int index = ListItems.FindIndex(x => x.name == Item.name);

            print(Item.name + " " + index);

            // Buttons are appended in sorted order, so child i of ButtonParent shows ListItems[i].
            GameObject CreateButton = Instantiate<GameObject>(ItemButtonEx, ButtonParent);

            CreateButton.GetComponentsInChildren<Image>()[1].sprite = Item.ShopIcon;
            print(CreateButton.GetComponent<ShopButtonScript>().ButtonIndex);

            // Set before the new button's Start runs, which is not within Instantiate, so Start
            // reads this index.
            CreateButton.GetComponent<ShopButtonScript>().ButtonIndex = index;

            switch (Item.ItemType)
            {
                case ShopItemType.PlayerMaterial:
                    {
                        // In C# 5 and later, each foreach iteration has its own Item, so each
                        // button's lambda keeps its own item.
                        CreateButton.GetComponent<Button>().onClick.AddListener(delegate { SetPlayerSkin(Item); });
                        break;
                    }
                case ShopItemType.WallMaterial:
                    {
                        CreateButton.GetComponent<Button>().onClick.AddListener(delegate { SetWallMaterial(Item); });
                        break;
                    }
                case ShopItemType.BackgroundMaterial:
                    {
                        CreateButton.GetComponent<Button>().onClick.AddListener(delegate { SetBackgroundMaterial(Item); });
                        break;
                    }
                case ShopItemType.PlayerHat:
                    {
                        CreateButton.GetComponent<Button>().onClick.AddListener(delegate { SetPlayerHat(Item); });
                        break;
                    }
                case ShopItemType.MoneyDonation:
                    {
                        CreateButton.GetComponent<Button>().onClick.AddListener(delegate { DonateMoney(Item); });
                        break;
                    }
            }
        }

        // Polls once per frame until the last button has started; with an empty ListItems the flag
        // is never set and this loop never ends.
        while(true)
        {
            print("Waiting then buttons ready");
            if (ButtonsReady) break;

            yield return null;
        }

        ChangeList((int)ShopItemType.PlayerHat);

        print("Buttons ready");

        gameObject.SetActive(false);
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Index is both a ShopItemType value and a position in SelectButtons, so the tab images must
    /// be ordered like the enum. For example, 3 highlights SelectButtons[3] and shows only
    /// PlayerHat buttons.
    /// </summary>
    public void ChangeList(int Index)
    {
        ShopItemType ItemType = (ShopItemType)Index;

        for(int i = 0; i < SelectButtons.Count; i++)
        {
            if (i == Index) SelectButtons[i].sprite = ActiveImage;
            else SelectButtons[i].sprite = DeactiveImage;
        }

        foreach(ShopElements Item in ListItems)
        {
            if(Item.ItemType == ItemType)
            {
                ButtonParent.GetChild(ListItems.FindIndex(x => x.name == Item.name)).gameObject.SetActive(true);
            }
            else
            {
                ButtonParent.GetChild(ListItems.FindIndex(x => x.name == Item.name)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// If owned, puts the material on the Player-tagged object and marks this button Selected;
    /// otherwise opens the buy panel. A name missing from BoughtItems throws KeyNotFoundException.
    /// </summary>
    public void SetPlayerSkin(ShopElements Item)
    {
        print("Item name: " + Item.name);

        if(MoneyScript.BoughtItems[Item.name])
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<MeshRenderer>().material = Item.SkinMaterial;

            ResetAllButtons(Item);
        }
        else
        {
            ShowBuyUI(Item);
        }
    }

    public void SetWallMaterial(ShopElements Item)
    {
        if (MoneyScript.BoughtItems[Item.name])
        {
            // Stored on the level generator rather than applied to a scene object here.
            GeneratorLevels.Instance.WallSkin = Item.SkinMaterial;

            ResetAllButtons(Item);
        }
        else
        {
            ShowBuyUI(Item);
        }
    }
    public void SetBackgroundMaterial(ShopElements Item)
    {
        if (MoneyScript.BoughtItems[Item.name])
        {
            GameObject.FindGameObjectWithTag("Background").GetComponent<MeshRenderer>().material = Item.SkinMaterial;

            ResetAllButtons(Item);
        }
        else
        {
            ShowBuyUI(Item);
        }
    }
    public void SetPlayerHat(ShopElements Item)
    {
        if (MoneyScript.BoughtItems[Item.name])
        {
            // Removes one existing Hat-tagged object before creating the new hat; an item without
            // a prefab leaves no hat.
            Destroy(GameObject.FindGameObjectWithTag("Hat"));
            if (Item.Prefab != null) Instantiate<GameObject>(Item.Prefab);

            ResetAllButtons(Item);
        }
        else
        {
            ShowBuyUI(Item);
        }
    }

    /// <summary>
    /// Donation items skip the owned check; money arrives later through the consumable purchase
    /// handler.
    /// </summary>
    public void DonateMoney(ShopElements Item)
    {
        PurchaseManager.Instance.BuyConsumable(Item.Id);
    }

    /// <summary>
    /// Demotes any Selected button of the same type to Select, then marks this item's button
    /// Selected. Only hats and skins are saved as active. Relies on child i matching ListItems[i].
    /// </summary>
    void ResetAllButtons(ShopElements Item)
    {
        int indexThis = ListItems.FindIndex(x => x.name == Item.name);

        for (int i = 0; i < ButtonParent.childCount; i++)
        {
            GameObject Child = ButtonParent.GetChild(i).gameObject;

            if (ListItems[i].ItemType == Item.ItemType)
            {
                if(Child.GetComponent<ShopButtonScript>().MyStatus == ItemStatus.Selected)
                    Child.GetComponent<ShopButtonScript>().ChangeStatus(ItemStatus.Select);
            }
        }

        ButtonParent.GetChild(indexThis).GetComponent<ShopButtonScript>().ChangeStatus(ItemStatus.Selected);

        switch (Item.ItemType)
        {
            case ShopItemType.PlayerHat:
                {
                    MoneyScript.sv.ActiveHat = Item.name;
                    break;
                }
            case ShopItemType.PlayerMaterial:
                {
                    MoneyScript.sv.ActiveSkin = Item.name;
                    break;
                }
        }
    }

    void ShowBuyUI(ShopElements Item)
    {
        BuyPanel.SetActive(true);
        PriceBuyText.text = MoneyScript.Instance.FormatIntToText(Item.Cost);
        // Clearing first leaves only the latest item bound to the confirm button.
        BuyButton.onClick.RemoveAllListeners();
        BuyButton.onClick.AddListener(delegate { Buy(Item); });
    }

    public void Buy(ShopElements Item)
    {
        BuyPanel.SetActive(false);

        int i = ListItems.FindIndex(x => x.name == Item.name);

        // With too little money, the menu switches to the donation list instead of buying.
        if (MoneyScript.Instance.Money.GetValue() < Item.Cost)
        {
            ChangeList((int)ShopItemType.MoneyDonation);
            print("Not enough money");
        }
        else
        {
            // Marks the item owned but shows Select, not Selected; the item is only applied when
            // its button is clicked again.
            MoneyScript.BoughtItems[ListItems[i].name] = true;

            GameObject Child = ButtonParent.GetChild(i).gameObject;
            Child.GetComponent<ShopButtonScript>().ChangeStatus(ItemStatus.Select);

            MoneyScript.Instance.MinusMoney(Item.Cost);

            print("Bought item with price: " + Item.Cost);
        }
    }
}
