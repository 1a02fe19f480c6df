namespace Commons.Backend.SFS
{
    /// <summary>
    /// Debug lines that are written only while enabled is set.
    /// </summary>
    public static class Logger
    {
        public static bool enabled;

        public static void Debug(string format, params object[] args)
        {
            if (enabled)
            {
                UnityEngine.Debug.LogFormat(format, args);
            }
        }
    }
}
