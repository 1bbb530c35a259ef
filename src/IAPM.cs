/*
 * Sells two consumable ruby packs through Unity IAP behind a confirmation panel. BuyConsumable100
 * and BuyConsumable1000 record the choice in InAppType and show InAppInfo; BtnInAppOk starts the
 * store purchase and BtnInAppCl cancels it. The store reports back through IStoreListener:
 * OnInitialized keeps the controller, and ProcessPurchase validates the receipt and grants rubies.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPM : MonoBehaviour, IStoreListener
{

    public static string kProductIDConsumable1 = "ruby100";
    static string kProductNameGooglePlayConsumable1 = "ruby100";

    public static string kProductIDConsumable2 = "ruby1000";
    static string kProductNameGooglePlayConsumable2 = "ruby1000";


    /// <summary>
    /// These are static so they outlive this component, and Start skips initialization once the
    /// controller is set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static IAPM instance;

    private int InAppType = -1;
    public GameObject InAppInfo;

    void Awake()
    {
        // The first instance wins, and any later copy destroys its own game object so only one
        // listener remains.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (m_StoreController == null) InitializePurchasing();
    }

    public void BuyConsumable100()
    {
        InAppType = 0;
        InAppInfo.SetActive(true);
    }
    public void BuyConsumable1000()
    {
        InAppType = 1;
        InAppInfo.SetActive(true);
    }

    public void BtnInAppOk()
    {
        // Any value other than 0 or 1, such as -1 after cancelling, buys nothing but still hides
        // the panel.
        if (InAppType == 0) BuyProductID(kProductIDConsumable1);
        else if (InAppType == 1) BuyProductID(kProductIDConsumable2);
        InAppInfo.SetActive(false);
    }
    public void BtnInAppCl()
    {
        InAppInfo.SetActive(false);
        InAppType = -1;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Each product is registered under its Google Play name. Initialization is asynchronous
        // and finishes in OnInitialized.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDConsumable1, ProductType.Consumable, new IDs { { kProductNameGooglePlayConsumable1, GooglePlay.Name } });
        builder.AddProduct(kProductIDConsumable2, ProductType.Consumable, new IDs { { kProductNameGooglePlayConsumable2, GooglePlay.Name } });
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    void BuyProductID(string productId)
    {
        // If called before OnInitialized has run, or when the product is missing or not
        // purchasable, the request is dropped with no message.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
        }
    }

    void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
    {
    }


    void IStoreListener.OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool validPurchase = true;
        // The validator checks the receipt against the app identifier. A failed check throws
        // IAPSecurityException, which marks the purchase invalid.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        print("try");
        try
        {
            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

            foreach (IPurchaseReceipt receipt in result)
            {
                Debug.Log(receipt.productID);
                Debug.Log(receipt.purchaseDate);
                Debug.Log(receipt.transactionID);
                print(receipt.productID);
                GooglePlayReceipt google = receipt as GooglePlayReceipt;
                if (null != google)
                {
                    Debug.Log(google.transactionID);
                    Debug.Log(google.purchaseState);
                    print(google.transactionID);
                }
            }
        }
        catch (IAPSecurityException)
        {
            validPurchase = false;
        }

        if (validPurchase)
        {
            // Ids are compared ordinally. ruby100 grants 200 rubies; ruby1000 grants 1300 and also
            // calls IsAdmobRemove.
            if (string.Equals(e.purchasedProduct.definition.id, kProductIDConsumable1, System.StringComparison.Ordinal))
            {
            GM.Instance.RubyUpdata(200);
            }
            else if (string.Equals(e.purchasedProduct.definition.id ,kProductIDConsumable2, System.StringComparison.Ordinal))
            {
            GM.Instance.RubyUpdata(1300);
                DataM.Instance.IsAdmobRemove();
            }
        }
        // Complete is returned for valid and invalid receipts alike, so the store treats every
        // transaction as finished.
        return PurchaseProcessingResult.Complete;
    }
}
