namespace MagneticPuzzle
{
    /// <summary>
    /// Fail codes start at 10000.
    /// </summary>
    public class StageFailCode
    {
        public const int GAME_OVER = 10000;
        public const int USER_EXIT = 10001;
        public const int USER_RETRY = 10002;
    }
}
