namespace MagneticPuzzle
{

	/// <summary>
	/// Input of the group-swap booster. The cursor switch of the game GUI (OnOffCursorSwitch) sets
	/// whether it moves a single block instead of the group.
	/// </summary>
	public class TakeGroupBlockInput : InputDelegate
	{

		public static bool IsOnlyOneBlockMove = false;

	}

}
