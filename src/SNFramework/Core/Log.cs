using log4net.Config;

namespace SNFramework.Net.SNFramework.Core
{
    public static class Log
    {
        private static bool initialized;
        private static readonly object sync = new object();

        /// <summary>
        /// Configures log4net (to the console) the first time it is called.
        /// </summary>
        public static void EnsureInitialized()
        {
            lock (sync)
            {
                if (initialized)
                    return;
                BasicConfigurator.Configure();
                initialized = true;
            }
        }
    }
}
