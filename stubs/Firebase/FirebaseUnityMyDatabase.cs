// Stands in for the Firebase plug-in's reference to the signed-in player's own node (FirebaseUnityDatabase.getMyDatabase).
namespace FirebasePlugin
{
	public class FirebaseUnityMyDatabase
	{
		public readonly string Path;
		public bool KeepSynced;

		public FirebaseUnityMyDatabase(string path)
		{
			Path = path;
		}

		public void keepSynced(bool keepSynced)
		{
			KeepSynced = keepSynced;
		}
	}
}
