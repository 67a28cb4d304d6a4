// Stands in for the namespace GoSocial of the Facebook / GoSocial sign-in SDKs: the scripts only import it (no call is
// made), and a namespace needs one type to be importable from another assembly.
namespace GoSocial
{
    internal class Placeholder
    {
    }
}
