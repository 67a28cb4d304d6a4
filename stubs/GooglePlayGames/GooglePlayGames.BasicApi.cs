// Stands in for the namespace GooglePlayGames.BasicApi of the Google Play Games plug-in: the scripts only import it (all Google Play
// work goes through the Android plug-in), and a namespace needs one type to be importable from another assembly.
namespace GooglePlayGames.BasicApi
{
    internal class Placeholder
    {
    }
}
