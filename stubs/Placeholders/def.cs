// Stands in for the namespace def the scripts import without using anything from it: a namespace needs one type
// to be importable from another assembly.
namespace def
{
    internal class Placeholder
    {
    }
}
