/*
 * Sets up the mount feature with one of three fixed option sets, one for each public constructor,
 * all forwarded to the private constructor. That constructor creates a MountManager on first use,
 * which all instances share through a static field. It throws when the driver is missing and then
 * builds a MountControler, to which most members forward. The static Dispose releases the shared
 * manager, so the next construction creates a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace mm.GUI
{
    public class MountManagerLoader : IListMountPointsProvider
    {
        /// <summary>
        /// Created only by the first construction. Later loaders reuse it, and their native DLL
        /// name, remote source manager, local flag and register type are ignored.
        /// </summary>
        static MountManager manager;
        MountControler controler;

        MountManagerLoader(string dllNativeName, string appIcon, dorlafen.Controls.Forms.IMainContainer mainContainer,
            int plugsmask, bool autoRun, bool fShowOpenView, bool useF5, IRemoteSourceManager remoteSourceManager, bool fLocal, RegisterType registerType,
            bool useCalculateMd5, string productName, bool isRunAsAdmin)
        {
            if (manager == null)
            {
                manager = new MountManager(dllNativeName, remoteSourceManager, fLocal, registerType);
            }
            // This check runs on every construction, including when the manager already existed.
            if (!manager.MountDriverIsPresent)
                throw new Exception("The P2x is not found. You can't use this functionally without the driver. Please install the P2x.");

            controler = new MountControler(appIcon, mainContainer, manager, plugsmask, autoRun, fShowOpenView, useF5, useCalculateMd5, productName, isRunAsAdmin);
        }

        /// <summary>
        /// Only this constructor adds the controller's actions to the host's main menu and toolbar.
        /// </summary>
        public MountManagerLoader(dorlafen.Controls.Forms.IMainControler mainContainer, RegisterType registerType, bool isRunAsAdmin)
            : this("Mount", "p2x16", mainContainer, MountControler.Plugin,
            true, false, true, null, false, registerType, true, "P2eXplorer", isRunAsAdmin)
        {
            InitMainContainerMenu(mainContainer);
        }

        public MountManagerLoader(dorlafen.Controls.Forms.IMainContainer mainContainer, bool isRunAsAdmin)
            : this("P2CNative", "p2c", mainContainer, MountControler.Plugin | MountControler.StorageCreate,
            true, true, true, null, true, RegisterType.Full, false, "P2Commander", isRunAsAdmin)
        {
        }

        public MountManagerLoader(dorlafen.Controls.Forms.IMainContainer mainContainer, bool fAutoRun, 
            IRemoteSourceManager remoteSourceManager, string appicon, bool isRunAsAdmin)
            : this("Mount", appicon, mainContainer, MountControler.Plugin | MountControler.Remote | MountControler.StorageCreate,
            fAutoRun, true, false, remoteSourceManager, true, RegisterType.Full, false, "Captain", isRunAsAdmin)
        {
        }

        /// <summary>
        /// Reads controler, so it must run after the chained constructor has built it.
        /// </summary>
        void InitMainContainerMenu(dorlafen.Controls.Forms.IMainControler mainContainer)
        {
            mainContainer.AddMainMenu(controler.Actions);

            mainContainer.AddToolStrip(new dorlafen.Controls.Actions.ActionToolbar("Show Toolbar", mainContainer, controler.ToolBarActions));
        }

        /// <summary>
        /// Because it is static, this releases the manager that every loader shares and clears the
        /// field, so the next construction creates a new one.
        /// </summary>
        public static void Dispose()
        {
            if (manager == null) return;
            if (!manager.MountDriverIsPresent) return;
            manager.Dispose();
            manager = null;
        }

        public List<dorlafen.Controls.Actions.IGUIAction> ToolBarActions
        {
            get { return controler.ToolBarActions; }
        }

        public void ShowMountFile(string pathOfShellImage)
        {
            controler.ShowMountFile(pathOfShellImage);
        }

        /// <summary>
        /// Only OpenView and the event accessors check controler for null before forwarding.
        /// </summary>
        public void OpenView()
        {
            if (controler != null)
                controler.OpenView();
        }

        public int MountedDiskCount
        {
            get { return controler.MountedDiskCount; }
        }

        public event ForensicStorageCreateDelegate ForensicStorageCreateEvent
        {
            add { if (controler != null) controler.ForensicStorageCreateEvent += value; }
            remove { if (controler != null) controler.ForensicStorageCreateEvent -= value; }
        }

        public void Refresh()
        {
            controler.Refresh();
        }

        public void StopClosing()
        {
            controler.Canceled = true;
        }

        /// <summary>
        /// Returns the shared static manager, which is null after Dispose has cleared it.
        /// </summary>
        public MountManager MountManager { get { return manager; } }

        public Hashtable ListMountPoints { get { return controler.ListMountPoints; } }
    }
}
