/*
 * Wraps Unity IAP for consumable products. Set_Product registers the catalog and starts store
 * initialization, the IStoreListener callbacks store the controller, and BuyProductID runs one
 * purchase at a time. A buy call only starts the transaction: its outcome reaches the caller
 * later, from ProcessPurchase or OnPurchaseFailed, through the PurchaseResult field saved when the
 * purchase began. NowPurchasing blocks overlapping purchases and is cleared on every completion
 * path. When Set_Product was given a receipt check delegate, a successful purchase hands that
 * delegate the receipt and the caller's callback instead of reporting success directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoSingleton<PurchaseManager>, IStoreListener
{
    /// <summary>
    /// Static, so every instance shares the controller received in OnInitialized. IsInitialized
    /// needs both this field and the extension provider to be set.
    /// </summary>
    static private IStoreController m_StoreController;
    static private IExtensionProvider m_StoreExtensionProvider;

    private bool NowPurchasing = false; //구매 중
    private Action<bool> PurchaseResult = null; //구매가 끝난 후 결과

    /// <summary>
    /// Receives a receipt and the caller's result callback, and must invoke that callback itself to
    /// finish the purchase.
    /// </summary>
    private Action<string, Action<bool>> PurchaseInvestigation = null; //구매 영수증 조사 함수
    /// <summary>
    /// Lowercased purchase tags from the last Set_Product call. ProcessPurchase accepts only
    /// products whose ID is in this list.
    /// </summary>
    private List<string> ListPurchaseTag = new List<string>();
    #region 세팅
    /// <summary>
    /// 초기화 여부 체크
    /// </summary>
    public bool IsInitialized() { return ((m_StoreController != null) && (m_StoreExtensionProvider != null)); }
    /// <summary>
    /// 상품 세팅
    /// </summary>
    /// <param name="PurchaseTagData">스토어 상품</param>
    /// <param name="Investigation">조사 함수(영수증, 조사 결과)</param>
    public void Set_Product(IList<PurchaseTag> PurchaseTagData, Action<string, Action<bool>> Investigation = null)
    {
        // If ICollectionCheck rejects the list, nothing is configured and the store is never
        // initialized.
        if (this.ICollectionCheck<PurchaseTag>(PurchaseTagData) == false)
            return;

        //상품 세팅
        var TryBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Store-specific setup. A false result returns before any product is added or the store is
        // initialized.
        switch (Application.platform)
        {
            //앱스토어
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.tvOS:
                // If the device reports it cannot make payments, Set_Product returns here.
                // IsInitialized then stays false, so every later BuyProductID reports false.
                if (Set_AppleStore(TryBuilder) == false)
                    return;
                break;

            //구글 또는 그외
            case RuntimePlatform.Android:
                break;

            //마이크로소프트(윈도우 스토어)
            default:
                // Every platform not listed above goes through the Windows Store configuration,
                // including editor and desktop players other than the macOS player.
                if (Set_MicrosoftStore(TryBuilder) == false)
                    return;
                break;
        }

        //상품 추가
        ListPurchaseTag.Clear();
        // Null entries and entries without Tag_Purchase are skipped, so the registered catalog can
        // be smaller than the input list.
        for (int i = 0; i < PurchaseTagData.Count; i++)
        {
            var ChkTagData = PurchaseTagData[i];
            if (ChkTagData == null)
                continue;

            if (string.IsNullOrEmpty(ChkTagData.Tag_Purchase))
                continue;

            // Stored lowercase so ProcessPurchase can match IDs regardless of case; for example
            // "Gem_100" and "gem_100" compare equal.
            ListPurchaseTag.Add(ChkTagData.Tag_Purchase.ToLower());
            // Each product is registered as consumable under Tag_Purchase. The IDs map ties each
            // store's own product ID to that tag.
            TryBuilder.AddProduct(ChkTagData.Tag_Purchase, ProductType.Consumable,
                new IDs() {
                    {ChkTagData.Tag_Window, new string[]{ "WinRT" } },
                    {ChkTagData.Tag_Android, new string[]{ "GooglePlay" } },
                    {ChkTagData.Tag_Mac,new string[]{ "MacAppStore" } },
                    {ChkTagData.Tag_IOS, new string[]{ "AppleAppStore" } }
            });
        }

        //영수증 조사 함수
        PurchaseInvestigation = Investigation;

        // Initialization completes asynchronously: the controller becomes available only when the
        // store calls OnInitialized.
        UnityPurchasing.Initialize(this, TryBuilder);
    }
    /// <summary>
    /// 애플 스토어 세팅
    /// </summary>
    private bool Set_AppleStore(ConfigurationBuilder Builder)
    {
        //영수증 조사(영수증 획득이 안될 경우 인앱 결제를 할 수 없다)
        string TryReceipt = Builder.Configure<IAppleConfiguration>().appReceipt;
        //판매 진행 여부
        return Builder.Configure<IAppleConfiguration>().canMakePayments;
    }
    /// <summary>
    /// 구글 스토어 세팅
    /// </summary>
    private bool Set_AndroidStore(ConfigurationBuilder Builder)
    {
        return true;
    }
    /// <summary>
    /// 마이크로소프트(윈도우 스토어) 세팅
    /// </summary>
    private bool Set_MicrosoftStore(ConfigurationBuilder Builder)
    {
        // Purchases on this path go through the Unity mock billing system rather than a real
        // store.
        Builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;
        return true;
    }
    #endregion
    #region 구매
    /// <summary>
    /// 구매
    /// </summary>
    /// <param name="productId">상품 번호</param>
    /// <param name="payload">옵션</param>
    /// <param name="BuyResult">끝난 후 결과</param>
    public void BuyProductID(string productId, string payload, Action<bool> BuyResult)
    {
        // Without a callback nothing happens at all, because the outcome could not be reported.
        if (BuyResult == null)
            return;

        //이미 진행중이거나 초기화가 안됬다면 취소
        if ((NowPurchasing == true) || (IsInitialized() == false))
        {
            if (BuyResult != null)
                BuyResult(false);

            return;
        }

        //지정된 상품이 없다면 환불
        Product TryProduct = m_StoreController.products.WithID(productId);
        if (TryProduct == null)
        {
            if (BuyResult != null)
                BuyResult(false);

            return;
        }

        //지정된 상품을 구매할 수 없는 상태라면 취소
        if (TryProduct.availableToPurchase == false)
        {
            if (BuyResult != null)
                BuyResult(false);

            return;
        }

        #region 실제 구매 작업을 진행하는 부분
        // From here the purchase stays outstanding until ProcessPurchase or OnPurchaseFailed
        // clears the flag and invokes the saved callback.
        NowPurchasing = true;
        PurchaseResult = BuyResult; //결과 리스트

        try
        {
            // Returns before the transaction ends; the store answers later through the listener
            // callbacks.
            m_StoreController.InitiatePurchase(TryProduct, payload);
        }
        //예외가 발생했을 경우
        catch (Exception)
        {
            // Only a synchronous exception thrown by InitiatePurchase is handled here. Clearing
            // the flag lets a new purchase start.
            NowPurchasing = false; //중지 해제

            if (PurchaseResult != null) //구매 결과 있다면 실패
                PurchaseResult(false);
        }
        #endregion
    }
    #endregion
    #region 구매 연동
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Unity IAP calls this after UnityPurchasing.Initialize succeeds; from this point
        // IsInitialized returns true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Failure is ignored here, so IsInitialized stays false and BuyProductID keeps reporting
    /// false.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Success requires the lowercased product ID to be in ListPurchaseTag and the receipt to be
    /// non-empty. Anything else reports false to the caller.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool Success = false;

        //상품 태그를 체크한다
        string TryProductId = args.purchasedProduct.definition.id.ToLower();
        if (ListPurchaseTag.Contains(TryProductId) == true)
        {
            //원격 검증을 받은 영수증이 있다면 성공(없으면 실패)
            if (args.purchasedProduct.hasReceipt == true)
            {
                if (string.IsNullOrEmpty(args.purchasedProduct.receipt) == false)
                    Success = true;
                else
                    Success = false;
            }
            //받은 영수증이 없으면 실패
            else
            {
                Success = false;
            }
        }

        // Cleared before any callback runs, so a callback can start the next purchase.
        NowPurchasing = false;

        //구매에 성공했다!
        if (Success == true)
        {
            //별도의 영수증 코드 처리는 없을 경우
            if (PurchaseInvestigation == null)
            {
                PurchaseResult(Success);
            }
            //별도의 영수증 처리 코드가 있을 경우
            else
            {
                // The check delegate decides the final result by invoking PurchaseResult itself.
                PurchaseInvestigation(args.purchasedProduct.receipt, PurchaseResult);
            }
        }
        //구매에 실패했다!
        else
        {
            PurchaseResult(Success);
        }

        // Always Complete, so the store treats the transaction as finished whatever Success or the
        // receipt check decides.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Called when the store reports a failed or cancelled purchase; the saved callback receives
    /// false.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        NowPurchasing = false;
        PurchaseResult(false);
    }
    #endregion
}
