/*
 * Static hub that creates shared services (image keeper, explorer manager, config, GUI manager,
 * local config) when the class is initialized and hands them out through properties. Helper
 * methods walk WinForms control trees to apply the configured colors, font family and font scale,
 * wire Ctrl+A select-all on text boxes, and build the window title from the registration status.
 * Failures while opening help documents go to the explorer manager instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;
using P2CModel;
using System.Drawing;
using System.Runtime.InteropServices;
using UtilsLib.Utills;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using CommanderControlLib.Images;
using System.Net.NetworkInformation;
using CommanderControlLib.Managers;
using dorlafen.Interfaces.Gui;
using Tarpan.Common;


namespace CommanderControlLib
{
    public class Common
    {
        /// <summary>
        /// A new GUID is appended each time the class is initialized, so each process gets its own
        /// name.
        /// </summary>
        private static string appInstanceMutexName = "AppInst" + Guid.NewGuid().ToString();
        private static IImageKeeper imageKeeper = new ImageKeeper();
        private static ExplorerManager explorerManager = new ExplorerManager();
        private static IConfig config = new ConfigImpl();
        private static IExifProvider exifProvider = new ExifProvider();
        private static bool loadedVXPLib = true;

        private static GuiManagerImpl guiManager = new GuiManagerImpl();

        /// <summary>
        /// Allows any number of hex digits between optional whitespace, so an empty or
        /// whitespace-only string also matches and length is not checked.
        /// </summary>
        private static readonly Regex reMd5 = new Regex(@"^\s*[0-9a-fA-F]*\s*$");

        /// <summary>
        /// Types whose subclasses SetCommonFormOptions leaves untouched, together with their
        /// children.
        /// </summary>
        private static List<Type> skipFontControls = new List<Type>();

        private static string pathToAppFolderConfig = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "local.config");
        /// <summary>
        /// Static initializers run in textual order, so pathToAppFolderConfig is already set here;
        /// swapping the two declarations would pass null.
        /// </summary>
        private static AppFolderConfig appFolderConfig = new AppFolderConfig(pathToAppFolderConfig);

        /// <summary>
        /// Stays Unknown until a caller sets it, and in that state the window title gets no suffix.
        /// </summary>
        private static RegistrationStatus currentRegistrationStatus = RegistrationStatus.Unknown;

        /// <summary>
        /// Null until InitToolbarMenuCommand runs, and the ToolBarMenuCommands property returns
        /// null before then.
        /// </summary>
        private static ToolBarMenuCommands toolBarMenuCommands = null;

        /// <summary>
        /// Satisfies IGuiManager by forwarding to Common's image keeper, the main model's resource
        /// manager and the explorer manager's exception handler.
        /// </summary>
        public class GuiManagerImpl : IGuiManager
        {
            #region IGuiManager Members

            public dorlafen.Interfaces.Gui.IImageKeeper ImageKeeper
            {
                get { return Common.ImageKeeper; }
            }

            public dorlafen.Interfaces.Gui.IResourceManager ResourceManager
            {
                get { return Model.MainModel.ResourceManager; }
            }



            public void ProcessException(Exception ex)
            {
                explorerManager.OnProcessException(ex);
            }

            #endregion


        }
        public static void InitToolbarMenuCommand() {
            toolBarMenuCommands = new ToolBarMenuCommands();
        }

        /// <summary>
        /// Only TextBox instances get the handler. Each call adds another subscription, so repeated
        /// calls on one box run SelectAll more than once per keystroke.
        /// </summary>
        public static void InitializeCtrlA(Control control)
        {
            if (control is TextBox)
            {
                control.KeyDown += new KeyEventHandler(CtrlA_KeyDown);
            }
        }

        /// <summary>
        /// Select-all fires only for Ctrl held with A; the event is not marked handled, so the box
        /// still receives it.
        /// </summary>
        private static void CtrlA_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBox)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        public static void InitializeCtrlA(Control[] controls)
        {
            foreach (Control control in controls)
            {
                InitializeCtrlA(control);
            }
        }
        /// <summary>
        /// Each control's text comes from the key prefix plus control name, e.g. prefix "Main" and
        /// control "btnOk" give "MainbtnOk".
        /// </summary>
        internal static void GetHeaderFromResources(String prefics, params Control[] controls)
        {
            foreach (Control control in controls)
            {

                control.Text = Common.Model.ResourceManager.GetHeader(prefics + control.Name);
            }
        }

        public static String AppInstanceMutexName { get { return appInstanceMutexName; } }

        public static Boolean LoadedVXPLib
        {
            get { return loadedVXPLib; }
            set { loadedVXPLib = value; }
        }

        public static Icon ProductIcon
        {
            get { return imageKeeper.GetIcon(@"emx_app_icon"); }
        }

        public static IImageKeeper ImageKeeper
        {
            get { return imageKeeper; }
        }

        public static ExplorerManager ExplorerManager
        {
            get { return explorerManager; }
        }

        public static ToolBarMenuCommands ToolBarMenuCommands {
            get { return toolBarMenuCommands;  }
        }

        internal static Model Model
        {
            get { return Model.MainModel; }
        }

        internal static P2CModel.Resources.ResourceManager ResourceManager
        {
            get { return Model.MainModel.ResourceManager; }
        }

        public static IConfig Config
        {
            get { return config; }
        }

        public static IExifProvider ExifProvider
        {
            get { return exifProvider; }
        }

        public static AppFolderConfig LocalConfig
        {
            get { return appFolderConfig; }
        }

        internal static Regex ReMD5 { get { return reMd5; } }

        public static IGuiManager GuiManager
        {
            get { return guiManager; }
        }

        public static RegistrationStatus CurrentRegistrationStatus
        {
            get { return currentRegistrationStatus; }
            set { currentRegistrationStatus = value; }
        }

        /// <summary>
        /// Visits descendants only; the passed control keeps its own colors and font. Each call
        /// multiplies the current size again, so two calls at FontSize 125 turn 8.25 into about
        /// 12.9.
        /// </summary>
        public static void SetCommonFontSizeAndColorOptions(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                ctrl.BackColor = Config.DefaultBackgroundColor;
                ctrl.ForeColor = Config.DefaultItemColor;
                ctrl.Font = UpdateFont(ctrl.Font, (int)Config.FontSize / 100f);
                SetCommonFontSizeAndColorOptions(ctrl);
            }
        }

        /// <summary>
        /// Children first, then the control itself. Rebuilding from a fixed 8.25 base before
        /// scaling stops repeated calls from compounding: FontSize 125 always gives 10.3125.
        /// </summary>
        public static void SetCommonFontSizeOptions(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                SetCommonFontSizeOptions(ctrl);
            }
            Font tFont = new Font(control.Font.Name, 8.25f, control.Font.Style, control.Font.Unit, control.Font.GdiCharSet, control.Font.GdiVerticalFont);
            control.Font = UpdateFont(tFont, (int)Config.FontSize / 100f);
        }

        /// <summary>
        /// Unlike the font helpers, this also recolors the root control.
        /// </summary>
        public static void SetCommonColorOptions(Control control)
        {
            control.BackColor = Config.DefaultBackgroundColor;
            control.ForeColor = Config.DefaultItemColor;
            foreach (Control ctrl in control.Controls)
            {
                SetCommonColorOptions(ctrl);
            }
        }

        /// <summary>
        /// Keeps each font's size and style but swaps the family for the configured default; date
        /// pickers also get the configured custom format.
        /// </summary>
        public static void SetCommonFormOptions(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                Boolean isSkip = false;
                foreach (Type type in skipFontControls)
                {
                    // IsSubclassOf matches derived types only, so a control of exactly a listed
                    // type is not skipped; a skipped control's children are not visited.
                    if (ctrl.GetType().IsSubclassOf(type))
                    {
                        isSkip = true;
                        break;
                    }
                }
                if (!isSkip)
                {
                    if (ctrl is DateTimePicker)
                    {
                        DateTimePicker dtPicker = ctrl as DateTimePicker;
                        dtPicker.Format = DateTimePickerFormat.Custom;
                        dtPicker.CustomFormat = Config.DateTimeFormat;
                    }
                    Font font = ctrl.Font;
                    ctrl.Font = new Font(config.DefaultFont.Name, font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                    SetCommonFormOptions(ctrl);
                }
            }
        }

        /// <summary>
        /// Only the size changes; name, style, unit and charset are copied. A factor of 1.5 turns
        /// 10 into 15.
        /// </summary>
        public static Font UpdateFont(Font font, float fontFactor)
        {
            float newSize = font.Size * fontFactor;
            return new Font(font.Name, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        public static Font UpdateFont(Font font)
        {
            // FontSize is read as an integer percentage, so 110 gives a factor of 1.1.
            float newSize = font.Size * ((int)Config.FontSize / 100f);
            return new Font(font.Name, newSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        /// <summary>
        /// Demo appends a localized suffix; Registered and RegisteredEnterprise append the
        /// upper-cased licensee when the license data has one; any other status returns the bare
        /// title.
        /// </summary>
        public static String GetApplicationTitleByRegistrationStatus()
        {
            String title = CommonProjectDefinitions.GetApplicationTitle;
            if (CurrentRegistrationStatus == RegistrationStatus.Demo)
            {
                title += " " + ResourceManager.GetHeader("DemoVersion");
            }
            else if (
                (CurrentRegistrationStatus == RegistrationStatus.Registered) ||
                (CurrentRegistrationStatus == RegistrationStatus.RegisteredEnterprise)
                )
            {
                String edition;
                String content;
                Dictionary<String, String> dict = new Dictionary<string, string>();
                LicenseInfo.GetLicenseInfo(out edition, out content, dict);
                String licensee = null;
                // TryGetValue leaves licensee null when the key is missing, and the empty check
                // below then skips it.
                dict.TryGetValue(LicenseInfo.LicenseOwner, out licensee);
                if (!String.IsNullOrEmpty(licensee))
                {
                    title += " " + licensee.ToUpper();
                }
            }

            return title;
        }

        public static Image GetApplicationBigImage()
        {
            // Loads the same image as GetApplicationBigWizardImage.
            return ImageKeeper.GetImageEx("BigWizard.png");
        }

        public static Image GetApplicationBigWizardImage()
        {
            return ImageKeeper.GetImageEx("BigWizard.png");
        }

        public static Image GetApplicationLogo()
        {
            return ImageKeeper.GetImageEx("Logo.png");
        }


        /// <summary>
        /// The document is resolved against the application base directory; a failure to start the
        /// process is reported through the explorer manager, not thrown.
        /// </summary>
        public static void ShowHelp()
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", UtilsLib.Utills.NameChecker.PathCombine(AppDomain.CurrentDomain.BaseDirectory, "EMX_Help.pdf"));
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        public static void ShowHowTo()
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", UtilsLib.Utills.NameChecker.PathCombine(AppDomain.CurrentDomain.BaseDirectory, "EMX_How_To.pdf"));
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
