namespace GoogleMobileAds.Api
{
    /// <summary>
    /// 사용자 지정 인앱 구매를 처리합니다.
    /// </summary>
	public interface ICustomInAppPurchaseProcessor
    {
		/// <summary>
		/// Each purchase carries its ProductId and a RecordResolution call for reporting the
		/// outcome.
		/// </summary>
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
