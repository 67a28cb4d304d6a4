/*
 * Contract exposing one parameterless method, AddToObserverManager, that returns nothing.
 */
namespace MagneticPuzzle
{
    public interface IAutoAddingObserverManager
    {
        void AddToObserverManager();
    }
}
