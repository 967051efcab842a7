using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener {
    
    /// <summary>
    /// Each Awake overwrites this, so the newest instance wins; OnDestroy clears it only if it
    /// still points to the destroyed one.
    /// </summary>
    public static Purchaser mInstance;
    // The Unity Purchasing system.
    private IStoreController m_Controller;

    // The store-specific Purchasing subsystems.
    private IAppleExtensions m_AppleExtensions;

    #region UnityMethod

    private void OnDestroy() {
        if (mInstance==this) {
            mInstance = null;
        }
    }

    void Awake()
    {
        // Every new instance also starts its own initialization below.
        mInstance=this;
        Debug.Log("@@@@@@Purchaser.mInstance= "+mInstance);

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add the non-consumable product.
        builder.AddProduct("com.party.io.games.removeads", ProductType.NonConsumable, new IDs());

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        Debug.Log("@@@@@@Purchaser builder.products= "+builder.products);
    }



    #endregion


    #region IStoreListener
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product item, PurchaseFailureReason r)
    {
        // Without the lobby UI, a failure is only logged.
        if (LobbyUIManage.mInstance != null) {
            LobbyUIManage.mInstance.PurchaseTip("Purchase Failed",Color.red);
        }
        // Purchasing has failed.
        Debug.Log("@@@@@@Purchase failed: " + item.definition.id);
        Debug.Log(r);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // A product has been purchased by this user.
        Debug.Log("@@@@@@Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("@@@@@@Receipt: " + e.purchasedProduct.receipt);
        // Only the id registered in Awake grants anything. Other ids are still acknowledged as
        // Complete below.
        switch (e.purchasedProduct.definition.id)
        {
            // This id is not added to the builder, so it is acknowledged with nothing granted.
            case "com.zallenex.removeads":
            break;
            case "com.party.io.games.removeads":
            // The grant is stored before any UI update and happens even when no lobby UI exists.
            UserDataManagement.SetBuyRemoveAds();
            if (LobbyUIManage.mInstance != null)
            {
                LobbyUIManage.mInstance.UpdateAdsInfo();
                LobbyUIManage.mInstance.PurchaseTip("Purchase Success",Color.green);
            }
            break;
            default:
            break;
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
    #endregion

    #region IStoreListener
    // Called when Unity IAP has successfully initialized.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("@@@@@@@@@@@@@@ OnInitialized: ");
        Debug.Log("@@@@@@@@@@@@@@ controller: "+controller);

        // Stays null until this callback runs, so a purchase attempted before it throws a
        // NullReferenceException.
        m_Controller = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
    }

    
    public void OnPurchaseClicked(string productId)
    {
        Debug.Log("@@@@@@@@@@OnPurchaseClicked,m_Controller= "+m_Controller);
        // Requires OnInitialized to have run first.
        m_Controller.InitiatePurchase(productId);
    }

    void OnTransactionsRestored(bool success)
    {
        Debug.Log("@@@@@@@@Transactions restored: " + success);
        if (success) {
            // Success alone grants remove-ads, because the callback carries no product id.
            UserDataManagement.SetBuyRemoveAds();
            
            if (LobbyUIManage.mInstance != null)
            {
                LobbyUIManage.mInstance.UpdateAdsInfo();
                LobbyUIManage.mInstance.PurchaseTip("Purchase Success",Color.green);
            }
        }
        else{
            if (LobbyUIManage.mInstance != null) {
                LobbyUIManage.mInstance.PurchaseTip("Purchase Failed", Color.red);
            }
        }
    }

    public void RestoredEvent()
    {
        if (LobbyUIManage.mInstance != null)
        {
            LobbyUIManage.mInstance.PurchaseTip("Purchasing...",Color.white);
        }
        // m_AppleExtensions is set only in OnInitialized, so calling this earlier throws.
        m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        Debug.Log("@@@@@@@@@@Restore");
    }

    private void OnDeferred(UnityEngine.Purchasing.Product item)
    {
        Debug.Log("@@@@@@@@@@@@Purchase deferred: " + item.definition.id);
    }

    // Called when Unity IAP encounters an unrecoverable initialization error.
    //
    // Note that this will not be called if Internet is unavailable; Unity IAP
    // will attempt initialization until it becomes available.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("@@@@@@@@@@@@@@ OnInitializeFailed: ");
        // Any other reason gets only the generic log line above.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("@@@@@@@@@@@@ Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("@@@@@@@@@@@@@ Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("@@@@@@@@@@@@@@ No products available for purchase!");
                break;
        }
    }
    #endregion
    #region CustomMethod
    public void BuyItem(string e)
    {
        Debug.Log("@@@@@@@@@purchaser.BuyItem");
        if (LobbyUIManage.mInstance != null)
        {
            // The pending tip is replaced later by OnPurchaseFailed or ProcessPurchase.
            LobbyUIManage.mInstance.PurchaseTip("Purchasing...",Color.white);
        }
        OnPurchaseClicked(e);
    }
    #endregion
}
