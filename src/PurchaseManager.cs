/*
 * In Awake, each id in ConsumableIds is registered as a consumable product and the store is
 * started; the store hands back its controller through OnInitialized, and BuyConsumable needs that
 * controller. BuyConsumable picks a product by its position in ConsumableIds and asks the store to
 * charge it. A successful charge reaches ProcessPurchase, which passes it on to
 * OnPurchaseConsumable subscribers, while a failure is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the money packs through the app store and tells listeners which consumable was bought.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public delegate void OnSuccessConsumable(PurchaseEventArgs args);
    public static event OnSuccessConsumable OnPurchaseConsumable;
    public static PurchaseManager Instance;
    public string[] ConsumableIds = { "money_add_250", "money_add_600" };
    private IStoreController StoreController;

    private void Awake()
    {
        Instance = this;
        ConfigurationBuilder Builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach(string Id in ConsumableIds)
            Builder.AddProduct(Id, ProductType.Consumable);
        UnityPurchasing.Initialize(this, Builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
    }

    public void BuyConsumable(int index)
    {
        // Needs OnInitialized to have stored the controller first; index 0 is money_add_250, index
        // 1 is money_add_600, and any other index throws IndexOutOfRangeException.
        Product product = StoreController.products.WithID(ConsumableIds[index]);
        if(product != null)
            StoreController.InitiatePurchase(product);
        else
            Debug.Log("No product with id: " + ConsumableIds[index]);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if(OnPurchaseConsumable != null)
            OnPurchaseConsumable(args);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
