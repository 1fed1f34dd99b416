/*
 * Static holder for application-wide settings: URL scheme prefixes, file extensions, help and log
 * names, pipe and mutex names, export filters and external links. Most members are compile-time
 * constants. p2c_prefics, LogFolder and DefaultCaseFolder are computed again on each access.
 * p2c_prefics depends on the current case's product, and the two folders depend on the user's
 * special folders. The two lists are readonly references, but their contents can still be changed.
 */
using System;
using System.Collections.Generic;
using dorlafen.Interfaces;
using P2CModel.Model;
using UtilsLib;
using UtilsLib.Utills;
using P2CTypes;
using P2CModel.Resources;
using SessionsWrapper;

namespace P2CModel
{
    public static class ProjectsDefinition
    {
        public const string companyName = "Zenvador Corporation";
        public const string _p2c_prefics = "p2c://";
        public const string _chatex_prefics = "chatx://";
        public const string _nemx_prefics = "nemx://";
        public const string _emx_prefics = "emx://";
        public const string RegexStr = "^" + _p2c_prefics + @"\*search&id=(\d+)&page=(\d+)&items=(\d+)$";
        public const string P2cCaseFileExtension = ".p2c";
        public const string PruductIcon = "emx_app_icon";

        public static string p2c_prefics 
        {get
            {
                // With no case product the default prefix is returned. A product equal to the
                // Product constant, or to either of the two other codes, selects its own scheme,
                // and any other value falls back to the default.
                if (Model.Model.MainModel.CaseProduct != null)
                {
                    switch(Model.Model.MainModel.CaseProduct)
                    {
                        case Product:   return _emx_prefics;
                        case "NEMX":     return _nemx_prefics;
                        case "CHATEX":
                            return _chatex_prefics;
                        default: return _p2c_prefics;
                    }
                }
                return _p2c_prefics;
            }
        }

        public const string Product = "EMX";
        public const string FullProductName = "Zenvador's E-mail Examiner";
        public const string CaseFileExtension = ".p2c";
        public const string OldCaseFileExtension = ".cemx";
        public const string HelpFileName = "EMX_Help.pdf";
        public const string HowToFileName = "EMX_How_To.pdf";
        public const string LogEndString = "E-mail Examiner closed";
        public const string ImagesDirectoryName = "Big.";
        public const string ResourcePrefics = "EMX_";
        public const string LogFile = "\\emx.log";
        public static string LogFolder
        {
            get
            { 
                // Combined from the per-user local application-data folder, then the company and
                // full product name subfolders.
                var dict = new List<string>() { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyName, FullProductName };
                return UtilsLib.Utills.NameChecker.PathCombineList(dict);
            }
        }

        public static string DefaultCaseFolder
        {
            get
            {
                // Same layout as LogFolder but rooted in the user's Personal (documents) folder.
                var dict = new List<string>() { Environment.GetFolderPath(Environment.SpecialFolder.Personal), companyName, FullProductName};
                return UtilsLib.Utills.NameChecker.PathCombineList(dict);
            }
        }

        public const string dock_resource = "P2CGui.default_dock_emx";
        public const string dock_config_file = "emx_dock.config";
        public const string PipeName = "emx_runned_instance_pipe_server";
        public const string SingleP2CAppMutexName = "emx_testing_single_app_mutex";
        public const string ExecutableName = "EMX.exe";

        public const bool IsDisabledOptionsToTrial = true;

        /// <summary>
        /// Export path prefixes to skip. The list is shared static state, so any change to it is
        /// seen by every user of the class.
        /// </summary>
        public static readonly List<string> SkipExportPrefixes = 
            new List<string>() 
            { "chat/", "Registry/", "Chrome/", "Firefox/Places/", "ie_cache/" , "Storage/Property"};

        public static readonly List<string> NotExportedStorageTypes =
            new List<string>() { "DSCase/Grid/Item", "DSCase/Grid/Item/IPhoneBackup", "sqlite/table_row" };

        //link information
        public const string LinkZenvadorBuyFullVersion   = @"https://shop.vendor.example/index.php?id_product=52&controller=product";
        public const string LinkZenvadorShop             = @"https://shop.vendor.example/index.php?cPath=46";
        public const string LinkZenvadorRegister         = @"https://register.vendor.example/";
        public const string LinkZenvadorDownload         = @"http://www.vendor.example\downloads\foch.exe";
        public const string LinkZenvadorGeneral          = @"http://www.vendor.example";
    }
}
