/*
 * Fever states numbered from 0: FEVER_WAIT, then FEVER_PLAYING.
 */
namespace MagneticPuzzle
{
    public enum FEVER_PHASE
    {
        FEVER_WAIT = 0,
        FEVER_PLAYING,
    }
}
