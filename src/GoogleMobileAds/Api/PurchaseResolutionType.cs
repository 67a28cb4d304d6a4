/*
 * Purchase outcomes numbered from Failure = 0: Success, Cancelled, InvalidProduct.
 */
namespace GoogleMobileAds.Api
{
	public enum PurchaseResolutionType
    {
		Failure = 0,

		Success,

		Cancelled,

		InvalidProduct
    }
}
