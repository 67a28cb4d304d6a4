namespace GoogleMobileAds.Api
{
    /// <summary>
    /// 사용자 지정 인앱 구매 정보.
    /// <seealso cref="GoogleMobileAds.Api.ICustomInAppPurchaseProcessor"/>
    /// </summary>
	public interface ICustomInAppPurchase
    {
        /// <summary>
        /// 구매의 재산 자료를 상품 식별
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// 구매 처리 결과를 기록합니다.
        /// </summary>
		void RecordResolution(PurchaseResolutionType resolution);
    }
}
