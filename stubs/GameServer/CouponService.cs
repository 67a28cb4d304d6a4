// Stands in for the game's coupon service (the coupon check that GUICouponPanel posts to): a coupon code on its list
// answers "OK" and the name of its coupon in the game's CouponData; any other code answers ERR01.
using System.Collections.Generic;

namespace GameServer
{
	public static class CouponService
	{
		// code -> CouponData internal name
		public static readonly Dictionary<string, string> Codes = new Dictionary<string, string>
		{
			{ "WELCOME2026", "welcome" },
		};

		public static string Answer(Dictionary<string, string> form)
		{
			string code, name;
			if (form != null && form.TryGetValue("coupon", out code) && Codes.TryGetValue(code, out name))
				return "OK" + name;
			return "ERR01";
		}
	}
}
