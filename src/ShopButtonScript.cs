using UnityEngine;
using UnityEngine.UI;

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
