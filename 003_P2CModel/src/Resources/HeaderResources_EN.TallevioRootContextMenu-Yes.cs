namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        /// <summary>
        ///   Looks up a localized string similar to Generated nodes: {0}.
        /// </summary>
        internal static string TallevioRootContextMenu_ImportProgress {
            get {
                return ResourceManager.GetString("TallevioRootContextMenu.ImportProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import file {0} of {1}; {2}.
        /// </summary>
        internal static string TallevioRootContextMenu_ImportProgressFile {
            get {
                return ResourceManager.GetString("TallevioRootContextMenu.ImportProgressFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Detach Tallevio Database.
        /// </summary>
        internal static string TallevioRootContextMenu_menuItemDetachDatabase {
            get {
                return ResourceManager.GetString("TallevioRootContextMenu.menuItemDetachDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Tallevio Database.
        /// </summary>
        internal static string TallevioRootContextMenu_menuItemImportTallevioDatabase {
            get {
                return ResourceManager.GetString("TallevioRootContextMenu.menuItemImportTallevioDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please, select Tallevio Database File.
        /// </summary>
        internal static string TallevioRootContextMenu_SelectDialog {
            get {
                return ResourceManager.GetString("TallevioRootContextMenu.SelectDialog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to TallevioSearch.
        /// </summary>
        internal static string TallevioSearchControl_Title {
            get {
                return ResourceManager.GetString("TallevioSearchControl.Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Related Resources View.
        /// </summary>
        internal static string TallevioView_Title {
            get {
                return ResourceManager.GetString("TallevioView.Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GO TO.
        /// </summary>
        internal static string WindowsForm_buttonGoTo {
            get {
                return ResourceManager.GetString("WindowsForm.buttonGoTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string WindowsForm_columnHeaderTitle {
            get {
                return ResourceManager.GetString("WindowsForm.columnHeaderTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        internal static string WindowsForm_columnHeaderURL {
            get {
                return ResourceManager.GetString("WindowsForm.columnHeaderURL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows Form.
        /// </summary>
        internal static string WindowsForm_Title {
            get {
                return ResourceManager.GetString("WindowsForm.Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Wizard_Cancel {
            get {
                return ResourceManager.GetString("Wizard.Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string Wizard_Finish {
            get {
                return ResourceManager.GetString("Wizard.Finish", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        internal static string Wizard_Next {
            get {
                return ResourceManager.GetString("Wizard.Next", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous.
        /// </summary>
        internal static string Wizard_Previous {
            get {
                return ResourceManager.GetString("Wizard.Previous", resourceCulture);
            }
        }

        internal static string WordWrap {
            get {
                return ResourceManager.GetString("WordWrap", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Message Counter.
        /// </summary>
        internal static string yahoo_MessageCounter {
            get {
                return ResourceManager.GetString("yahoo_MessageCounter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
