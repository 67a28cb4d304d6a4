namespace GoogleMobileAds.Api
{
    /// <summary>
    /// 당신이 구매터의 ProcessCompletedInAppPurchase(IInAppPurchaseResult) 사용까지 방법 IAP Processor라 가능한 창조폰이다.
    /// 
    /// <seealso cref="GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor"/>
    /// 
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// 카탈로그에서 ID 제품 &quot;구매함&quot;.
        /// </summary>
        string ProductId { get; }

		/// <summary>
		/// Call this once processing of the result is complete, to finish the purchase.
		/// </summary>
		void FinishPurchase();
    }
}
