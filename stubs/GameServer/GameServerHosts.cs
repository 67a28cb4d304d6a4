// Stands in for the game's web servers: hands the WWW stand-in the answers of the coupon and reward hosts the code
// names, in-process. Other hosts (the purchase-receipt check, cross-promotion) are left to the network.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace GameServer
{
	static class GameServerHosts
	{
		[ModuleInitializer]
		internal static void Register()
		{
			Func<string, Dictionary<string, string>, string> other = WWW.LocalHost;
			WWW.LocalHost = (url, form) =>
			{
				switch (new Uri(url).Host)
				{
					case "coupon.example": return CouponService.Answer(form);
					case "reward.example": return RewardService.Answer(form);
					default: return other == null ? null : other(url, form);
				}
			};
		}
	}
}
