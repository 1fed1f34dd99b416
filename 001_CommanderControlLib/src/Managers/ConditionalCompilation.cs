namespace CommanderControlLib.Managers
{
    /// <summary>
    /// The edition switches of the program. This build is the P2C edition; the other editions
    /// (EMX, network EMX, FFV, P2C Companion, School, ITT, IndexingSearch) are off. Debug follows
    /// the DEBUG symbol of the build.
    /// </summary>
    public static class ConditionalCompilation
    {
        public static bool P2C() { return true; }

        public static bool Emx() { return false; }

        public static bool NEMX() { return false; }

        public static bool FFV() { return false; }

        public static bool P2CCompanion() { return false; }

        public static bool School() { return false; }

        public static bool ITT() { return false; }

        public static bool IndexingSearch() { return false; }

        public static bool Debug()
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
