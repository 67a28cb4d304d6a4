// Stands in for the namespace GameDataEditor the scripts import without using anything from it: a namespace needs one type
// to be importable from another assembly.
namespace GameDataEditor
{
    internal class Placeholder
    {
    }
}
