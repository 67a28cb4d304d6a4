/*
 * Input states numbered in order: NONE = 0, INPUT_START, INPUT_PLAYING, INPUT_END.
 */
namespace MagneticPuzzle
{
public enum INPUT_STATUS
{
	NONE = 0,
    INPUT_START,
	INPUT_PLAYING,
	INPUT_END,
}
}
