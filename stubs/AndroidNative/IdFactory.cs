// Stands in for SA.Common.Util.IdFactory of the Android plug-in: hands out increasing ids.
namespace SA.Common.Util
{
    public static class IdFactory
    {
        private static int s_lastId;

        public static int NextId { get { return ++s_lastId; } }
    }
}
