namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// An engine plugin as the agent lists it: its name, description and file version, the heap
    /// it uses and the memory committed there, and whether the licence lets it run.
    /// </summary>
    public class PluginInfo
    {
        private readonly string name;
        private readonly string description;
        private readonly string fileVersion;
        private readonly long heapHandle;
        private readonly long commitedSize;
        private readonly bool enabled;

        public PluginInfo(string name, string description, string fileVersion, long heapHandle, long commitedSize, bool enabled)
        {
            this.name = name;
            this.description = description;
            this.fileVersion = fileVersion;
            this.heapHandle = heapHandle;
            this.commitedSize = commitedSize;
            this.enabled = enabled;
        }

        public string Name { get { return name; } }
        public string Description { get { return description; } }
        public string FileVersion { get { return fileVersion; } }
        public long HeapHandle { get { return heapHandle; } }
        public long CommitedSize { get { return commitedSize; } }
        public bool Enabled { get { return enabled; } }
    }
}
