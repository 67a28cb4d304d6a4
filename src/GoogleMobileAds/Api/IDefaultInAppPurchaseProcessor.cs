namespace GoogleMobileAds.Api
{
    /// <summary>
    /// 만약 채워진 내비게이션 것 모든 인카운터를 지불.
    /// </summary>
	public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Unity IAP의 빌링은 프로세스 구매터에 제공.
        /// </summary>
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		/// <summary>
		/// Takes a SKU string and answers true or false for that product alone.
		/// </summary>
		bool IsValidPurchase (string sku);

        /// <summary>
        /// comparision を行うための Android 用 BASE64 エンコードされた公開鍵を返します。
        /// </summary>
		string AndroidPublicKey { get; }
    }
}
