// Stands in for the namespace ZNet.Data the scripts import without using anything from it: a namespace needs one type
// to be importable from another assembly.
namespace ZNet.Data
{
    internal class Placeholder
    {
    }
}
