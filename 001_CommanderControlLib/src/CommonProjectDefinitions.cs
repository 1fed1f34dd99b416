namespace CommanderControlLib
{
    /// <summary>
    /// The product title and version of this edition (P2C), shared by the library and the main
    /// window.
    /// </summary>
    public static class CommonProjectDefinitions
    {
        public static string GetApplicationTitle
        {
            get { return P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("P2Commander.Title"); }
        }

        public static string ProductVersion
        {
            get { return typeof(CommonProjectDefinitions).Assembly.GetName().Version.ToString(); }
        }
    }
}
