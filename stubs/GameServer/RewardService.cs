// Stands in for the game's reward service (the support compensation GUISupportPanel asks for): the essence its list
// owes the player's id ("idx"), else 0.
using System.Collections.Generic;

namespace GameServer
{
	public static class RewardService
	{
		// player id -> essence owed
		public static readonly Dictionary<string, int> Owed = new Dictionary<string, int>
		{
			{ "00000000-0000-0000-0000-000000000001", 50 },
		};

		public static string Answer(Dictionary<string, string> form)
		{
			string id;
			int amount;
			if (form != null && form.TryGetValue("idx", out id) && Owed.TryGetValue(id, out amount))
				return amount.ToString();
			return "0";
		}
	}
}
