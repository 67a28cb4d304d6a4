/// <summary>
/// Shared constants. E_BossIdleType is the boss Animator's "idle_type" parameter, by number.
/// </summary>
public static class Define
{
	public enum E_BossIdleType
	{
		NORMAL = 0,
		READY = 1,
		STUN = 2,
	}
}
