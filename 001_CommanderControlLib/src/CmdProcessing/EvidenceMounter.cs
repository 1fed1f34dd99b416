/*
 * Mounts the command-line sources into the active case while a modal WaitingForm shows progress.
 * The form is given MountThreadRun, which runs FileProcessor over the sources. Its events call
 * back here for each matching file and folder and for each folder scanned. Each match becomes a
 * mount point with a name unique among those this instance has mounted. A failure on one item is
 * only traced. An error from the scan itself is stored and rethrown by MountItems once the dialog
 * has closed.
 */
using System;
using System.Collections.Generic;
using P2CModel;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using System.Threading;
using System.Diagnostics;
using UtilsLib.Generic;
using P2CModel.Tasks;
using CommanderControlLib.Forms;

namespace CommanderControlLib.CmdProcessing
{
    public class EvidenceMounter
    {
        private const long updateInterval = 10000;

        private WaitingForm waitingForm;
        private List<SourceItem> toMount;
        private long lastUpdate;
        private bool mountFolders;
        private Exception mountError;

        /// <summary>
        /// Holds names mounted successfully by this instance. Names already in the case are not
        /// listed here and surface as MountPointAlreadyExistsException.
        /// </summary>
        List<string> mountedNames = new List<string>();

        public EvidenceMounter()
        {
        }

        /// <summary>
        /// Blocks in ShowDialog until MountThreadRun closes the form.
        /// </summary>
        public void MountItems(List<SourceItem> toMount, bool isMountFolders)
        {
            this.toMount = toMount;
            mountFolders = isMountFolders;
            mountError = null;
            waitingForm = new WaitingForm(new ThreadStart(MountThreadRun));
            waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.Title");
            waitingForm.ShowDialog();
            waitingForm = null;
            // The scan's exception is kept as the inner exception.
            if (mountError != null)
                throw new InvalidOperationException("Mounting evidence failed.", mountError);
        }

        private void MountThreadRun()
        {
            FileProcessor processor = null;
            try
            {
                processor = new FileProcessor();
                processor.FileFound += new FileProcessor.OnItemDelegate(MountFile);
                processor.DirectoryFound += new FileProcessor.OnItemDelegate(MountFolder);
                processor.OnProgress += new FileProcessor.OnItemDelegate(OnProgress);
                processor.StartProcessing(toMount);
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                mountError = ex;
            }
            finally
            {
                if (processor != null)
                {
                    processor.FileFound -= new FileProcessor.OnItemDelegate(MountFile);
                    processor.DirectoryFound -= new FileProcessor.OnItemDelegate(MountFolder);
                    processor.OnProgress -= new FileProcessor.OnItemDelegate(OnProgress);
                }
                // Runs after success or failure, so ShowDialog in MountItems always gets a close
                // request.
                waitingForm.SafeClose();
            }
        }

        /// <summary>
        /// Refreshes the message only when the tick difference from lastUpdate, which starts at 0,
        /// exceeds updateInterval.
        /// </summary>
        private void OnProgress(string path)
        {
            long ticks = System.DateTime.Today.Ticks;
            if (ticks - lastUpdate > updateInterval)
            {
                waitingForm.SafeMessage(String.Format("Processing {0}", path));
                lastUpdate = System.DateTime.Today.Ticks;
            }
        }

        private void MountFile(string path)
        {
            MountEvidence(path, MountSourceType.Disk);
        }

        /// <summary>
        /// A matching folder is always mounted as Disk. With "/mountfolders" it is also mounted as
        /// ContentFolder, and when the first mount succeeded, that second one gets a suffixed name
        /// such as "ev(1)".
        /// </summary>
        private void MountFolder(string path)
        {
            MountFile(path);
            if (mountFolders)
                MountEvidence(path, MountSourceType.ContentFolder);
        }

        private void MountEvidence(string path, MountSourceType type)
        {
            waitingForm.SafeMessage(String.Format("Mounting {0}", path));

            // Builds the display name from the last path segment (after a backslash or a slash).
            // A trailing backslash and a leading "\\.\" device prefix are stripped first, so
            // "\\.\PhysicalDrive0" becomes "PhysicalDrive0".
            string name = path;
            if (name.EndsWith("\\"))
                name = name.Substring(0, name.Length - 1);
            if (name.StartsWith("\\\\.\\"))
                name = name.Substring(4);
            int id = name.Replace('/', '\\').LastIndexOf("\\");
            if (id != -1)
                name = name.Substring(id + 1);

            string str = name;
            int num = 1;
            // Appends a counter until the name is free: if "ev" and "ev(1)" are taken, the loop
            // yields "ev(2)".
            while (mountedNames.Contains(str))
            {
                str = String.Format("{0}({1})", name, num);
                num++;
            }
            name = str;

            ObjectRef<MountPointNode> mountPoint = new ObjectRef<MountPointNode>(null); 
            try
            {
                Case currentCase;
                // Any exception from here on, including from fetching the active case, falls to
                // the catches below and is only traced.
                Common.Model.GetActiveCaseThrow(out currentCase);
                currentCase.CaseNode.CreateMountPoint(path, name, type, Common.Model.ConnectionManager.LocalConnection.IpAddress, Common.Model.ConnectionManager.LocalConnection.Port, null, mountPoint);
                // The name is recorded only after the mount point was created.
                mountedNames.Add(name);
            }
            catch (MountPointNode.MountPointAlreadyExistsException)
            {
                Trace.WriteLine(String.Format("Evidence {0} already exists in the case. {1} hasn't been mounted", name, path));
            }
            catch (NotSupportedNativeException)
            {
                string message = String.Format(Common.ResourceManager.GetMessage("Exception.MountFailedZeroResult"), path);
                Trace.WriteLine(message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
    }
}
