// Stands in for the namespace Facebook of the Facebook / GoSocial sign-in SDKs: the scripts only import it (no call is
// made), and a namespace needs one type to be importable from another assembly.
namespace Facebook
{
    internal class Placeholder
    {
    }
}
