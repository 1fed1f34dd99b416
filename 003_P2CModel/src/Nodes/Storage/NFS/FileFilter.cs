namespace P2CModel.Nodes.Storage.NFS
{
    /// <summary>
    /// A file extension (given without the dot) that NFSNodesFilter keeps.
    /// </summary>
    public class FileFilter
    {
        private string extension;

        public FileFilter(string extension)
        {
            this.extension = extension;
        }

        public string Extension
        {
            get { return extension; }
        }

        public override string ToString()
        {
            return "*." + extension;
        }
    }
}
