// Stands in for the namespace Protocol the scripts import without using anything from it: a namespace needs one type
// to be importable from another assembly.
namespace Protocol
{
    internal class Placeholder
    {
    }
}
