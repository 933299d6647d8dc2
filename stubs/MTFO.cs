// Stand-in for the MTFO mod: the rundown's Custom folder, set by the host.
namespace MTFO.Managers
{
    public static class ConfigManager
    {
        public static string CustomPath;
    }
}
