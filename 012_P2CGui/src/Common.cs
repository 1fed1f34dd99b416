/*
 * Gives the GUI assembly static access to shared services. Four of them are copied from
 * CommanderControlLib.Common once, when the static constructor runs before this class is first
 * used. The others are looked up again on every read.
 */
namespace P2CGui{
    internal class Common{
        private static dorlafen.Interfaces.Gui.IGuiManager guiManager;
        private static CommanderControlLib.IImageKeeper imageKeeper;
        private static CommanderControlLib.IConfig config;
        private static CommanderControlLib.IExifProvider exifProvider;

        /// <summary>
        /// Runs only once, before any member here is used, so a later reassignment of these four
        /// sources is not seen through this class.
        /// </summary>
        static Common()
        {
            guiManager = CommanderControlLib.Common.GuiManager;
            imageKeeper = CommanderControlLib.Common.ImageKeeper;
            config = CommanderControlLib.Common.Config;
            exifProvider = CommanderControlLib.Common.ExifProvider;
        }

        public static dorlafen.Interfaces.Gui.IGuiManager GuiManager
        {
            get { return guiManager; }
        }
        public static CommanderControlLib.IImageKeeper ImageKeeper
        {
            get { return imageKeeper; }
        }
        public static CommanderControlLib.IConfig Config
        {
            get { return config; }
        }
        public static CommanderControlLib.IExifProvider ExifProvider
        {
            get { return exifProvider; }
        }
        public static CommanderControlLib.AppFolderConfig LocalConfig
        {
            get
            {
                return CommanderControlLib.Common.LocalConfig;
            }
        }

        /// <summary>
        /// Read on each access, so it follows whatever MainModel currently refers to.
        /// </summary>
        public static P2CModel.Model.Model Model
        {
            get{ return P2CModel.Model.Model.MainModel; }
        }

        /// <summary>
        /// Goes through MainModel on each read, so this throws NullReferenceException if MainModel
        /// is null.
        /// </summary>
        public static P2CModel.Resources.ResourceManager ResourceManager
        {
            get{ return P2CModel.Model.Model.MainModel.ResourceManager; }
        }

        public static CommanderControlLib.Managers.ExplorerManager ExplorerManager
        {
            get { return CommanderControlLib.Common.ExplorerManager; }
        }

        
        public static CommanderControlLib.Managers.ToolBarMenuCommands ToolBarMenuCommands
        {
            get { return CommanderControlLib.Common.ToolBarMenuCommands; }
        }

        /// <summary>
        /// Checks the ActiveX library by creating and destroying a tooltip object. Any exception
        /// marks the library as not loaded, and success leaves the flag unchanged.
        /// </summary>
        internal static void TestActiveXLibraries(){
            try{
                VXPLibrary.VXPTooltipClass vxp = new VXPLibrary.VXPTooltipClass();
                vxp.Destroy();
            }
            catch{
                CommanderControlLib.Common.LoadedVXPLib = false;
            }
        }
    }
}
