/*
 * Mounts a list of evidence sources into the active case on a worker thread, then finishes the
 * work on the thread that started it. The constructor gives every source one MountSourceType,
 * chosen from the source kind and, for embedded or folder/drive sources, from the first path's
 * drive. Start or StartWithWaitForm records the current SynchronizationContext before ThreadRun
 * runs. ThreadRun creates one mount point per source, reports most failures as they happen and
 * collects the storage child of each successful mount. It then posts FinishCreateMountPoint to the
 * recorded context unless the shared synClosed flag is set, and the finish step re-enables the
 * form, may start indexing, reports unsupported sources, raises MountFailed and sets
 * DialogResult.OK when every source mounted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CommanderControlLib;
using P2CModel;
using P2CModel.LogLogic;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;
using Common = CommanderControlLib.Common;
using System.Threading;
using P2CModel.Utils;
using P2CTypes;
using CommanderControlLib.Wizards.NewWizard.FileSortingWizard;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// The constructor only records the sources and mount type; nothing is mounted until Start or
    /// StartWithWaitForm runs ThreadRun.
    /// </summary>
    public class MountPointThread
    {
        /// <summary>
        /// Pairs one source path with the mount type passed to CreateMountPoint; the constructor
        /// gives all entries the same type.
        /// </summary>
        private class MountSource
        {
            public string source;
            public MountSourceType mountSourceType;

            /// <summary>
            /// Casts the integer straight to MountSourceType with no range check.
            /// </summary>
            public MountSource(string so, int mountType): this(so, (MountSourceType)mountType)
            {
            }

            public MountSource(string so, MountSourceType mountType)
            {
                source = so;
                mountSourceType = mountType;
            }
        }
        public delegate void MountFailedDelegate();

        /// <summary>
        /// Private backing delegate: MountFailed exposes only add and remove, so only this class
        /// can raise it, which FinishCreateMountPoint does after unsupported sources.
        /// </summary>
        private event MountFailedDelegate mountFailedHandlers;
        public event MountFailedDelegate MountFailed
        {
            add { mountFailedHandlers += value; }
            remove { mountFailedHandlers -= value; }
        }

        /// <summary>
        /// Keyed by plugin id; the constructor creates exactly one key, using string.Empty when no
        /// plugin id is given.
        /// </summary>
        Dictionary<string, List<MountSource>> sources;
        private SynchronizationContext m_Sync;
        Form parentForm;
        /// <summary>
        /// Set when a Win32FailNativeException is caught during ThreadRun, and read by
        /// FinishCreateMountPoint to force a manual refresh of NewEvidenceForm.
        /// </summary>
        bool lastMountWinError;
        Connection connection;
        /// <summary>
        /// Starts at the number of sources and drops by one for each mount that yields a mount
        /// point, so zero at the finish means every source mounted.
        /// </summary>
        int addedEvidenceCount;

        /// <summary>
        /// Holds only the sources that threw NotSupportedNativeException; they are reported
        /// together in FinishCreateMountPoint rather than one by one.
        /// </summary>
        List<string> failedMountEvidences = new List<string>();
        /// <summary>
        /// Shared with the caller; a true Value means the form is closed, and it is always read
        /// under a lock on this object before posting or finishing.
        /// </summary>
        private ObjectRef<bool> synClosed;
        /// <summary>
        /// Non-null only while StartWithWaitForm's dialog is up; ThreadRun's finally block closes
        /// it.
        /// </summary>
        private WaitingForm waitingForm;

        public MountPointThread(List<string> sources, AddingEvidences.SourceType sourceType, string pluginId, Form parentForm, Connection connection, ObjectRef<bool> formSyncLock)
        {
            // Any source kind other than the three checked below mounts as stFile.
            MountSourceType mountType = MountSourceType.stFile;
            if (sourceType == AddingEvidences.SourceType.stEmbedded)
            {
                mountType = EmbeddedTypeToMountType(sources);
            }
            else if (sourceType == AddingEvidences.SourceType.stFolderDrive)
            {
                mountType = FolderDriveTypeToMountType(sources);
            }
            else if( sourceType == AddingEvidences.SourceType.stPAPFolderPath)
            {
                mountType = MountSourceType.stPAPTree;
            }

            this.sources = new Dictionary<string, List<MountSource>>();
            // A null plugin id becomes the empty key, and ThreadRun turns that key back into null
            // when calling CreateMountPoint.
            if (pluginId == null)
            {
                pluginId = string.Empty;
            }
            this.sources.Add(pluginId, new List<MountSource>());
            foreach (var s in sources)
            {
                this.sources[pluginId].Add(new MountSource(s, mountType));
            }
            this.addedEvidenceCount = sources.Count;
            
            this.parentForm = parentForm;
            this.connection = connection;
            this.synClosed = formSyncLock;
        }

        private static MountSourceType EmbeddedTypeToMountType(List<string> sources)
        {
            // k najdeme evidence toho, kde jsou. Index(pozice od ktrerïŋ―ho se zaïŋ―ïŋ―nï¿―ïŋ―) 4, abychom pïŋ―eskoïŋ―ili ïŋ―ïŋ―st s "\\.\"
            int startindex = 4;
            MountSourceType result = MountSourceType.stEmbedded;
            // Only the first source is checked. For example, "\\.\E:" is longer than 4 characters,
            // so index 4 gives 'E'. An empty list or a shorter path leaves the result as
            // stEmbedded.
            if (sources.Count > 0 && sources[0].Length > startindex)
            {
                char driveLetter = sources[0][startindex];     // ze zadane cesty ziskam pismeno disku
                var driveInfo = UtilsLib.Utills.DriveUtil.GetDriveByLetter(driveLetter);  // udelam objekt drive z toho pismena         
                if (driveInfo != null && driveInfo.DriveType == DriveType.Network)    // a zjistim jeho typ(CD, Network, ATD..)
                {
                    result = MountSourceType.stNetwork;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads sources[0] without a count check, so an empty list throws here.
        /// </summary>
        private static MountSourceType FolderDriveTypeToMountType(List<string> sources)
        {
            MountSourceType mountType;
            bool isUNC = sources[0].StartsWith(@"\\");

            // A UNC path such as @"\\server\share", or any path when not running as admin, mounts
            // as stNetwork without looking at the drive.
            if (isUNC || !UacLauncher.IsRunAsAdmin())
            {
                mountType = MountSourceType.stNetwork;
            }
            else
            {
                var driveInfo = UtilsLib.Utills.DriveUtil.GetDriveByPath(sources[0]); // udelam objekt drive ze zadane cesty         
                var driveType = driveInfo.DriveType;   // a zjistim jeho typ(CD, Network, ATD..)
                switch (driveType)
                {
                    case DriveType.Network:
                    // CD-ROM drives are grouped with network drives; every other drive type mounts
                    // as stLocal.
                    case DriveType.CDRom:
                        mountType = MountSourceType.stNetwork;
                        break;

                    default:
                        mountType = MountSourceType.stLocal;
                        break;
                }
            }
            return mountType;
        }

        /// <summary>
        /// Must run on the UI thread so m_Sync is its context. If SynchronizationContext.Current is
        /// null, the later Post throws NullReferenceException, which the outer catch in ThreadRun
        /// reports.
        /// </summary>
        public Thread Start()
        {
            m_Sync = SynchronizationContext.Current;
            Thread thread = new Thread(ThreadRun);
            thread.Start();
            return thread;
        }
        
        /// <summary>
        /// Blocks in ShowDialog until ThreadRun's finally block calls SafeClose on the wait form;
        /// waitingForm is cleared after the dialog returns.
        /// </summary>
        public void StartWithWaitForm()
        {
            m_Sync = SynchronizationContext.Current;
            waitingForm = new WaitingForm( ThreadRun );
            waitingForm.Message = Common.ResourceManager.GetHeader( "WaitingForm.AddEvidence" );
            waitingForm.ShowDialog( parentForm );
            waitingForm = null;
        }

        private void ThreadRun()
        {
            // Reset on each run so an error left over from an earlier run cannot trigger a
            // refresh.
            lastMountWinError = false;

            try
            {
                Case activeCase = null;
                // Throws when there is no active case; the outer catch then reports it, nothing is
                // mounted and no finish step is posted.
                Common.Model.GetActiveCaseThrow(out activeCase);
                var mountedStorages = new INodeCollection();

                foreach (var iDs in sources.Keys)
                {
                    foreach (var source in sources[iDs])
                    {
                        try
                        {
                            // Receives the created node; if Value stays null the source is neither
                            // collected nor counted as mounted.
                            var mountPoint = new ObjectRef<MountPointNode>(null);
                            activeCase.CaseNode.CreateMountPoint(source.source, null, source.mountSourceType,
                                         connection.IpAddress, connection.Port, (iDs == string.Empty) ? null : iDs, mountPoint);

                            if( mountPoint.Value != null )
                            {
                                // The storage child, not the mount point itself, is collected for
                                // the indexing step in FinishCreateMountPoint.
                                mountedStorages.Add( NodeUtils.GetStorageChild( mountPoint.Value ) );
                                this.addedEvidenceCount--;

                                StringBuilder holder = new StringBuilder();
                                MountPointLogger.LogMountedEvidences(
                                    mountPoint.Value,
                                    "NewEvidenceForm.Log.",
                                    holder);

                                // Tabs in the log text become four spaces before tracing.
                                Trace.WriteLine(holder.Replace("\t", "    ").ToString());
                            }
                        }
                        catch (ThreadAbortException)
                        {
                        }
                        catch (InterruptedException)
                        {
                        }
                        catch (OpenFailedException ofe)
                        {
                            // Each per-source catch lets the loop go on to the next source; this
                            // dialog is modal and shown from the worker thread, so the loop waits
                            // until it is dismissed.
                            MessageBox.Show(ofe.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        catch (Win32FailNativeException w32fne)
                        {
                            // The caught exception is never null here, so this always sets the
                            // flag to true.
                            lastMountWinError = (w32fne != null);

                            // zobrazeni text boxu s upozornenm, aktualne pouze pro 112 - ERROR_DISK_FULL
                            string message = Common.ResourceManager.GetMessage("EvidenceOpenFailed");
                            if(w32fne.Number == 112)
                            {
                                message = Common.ResourceManager.GetMessage("EvidenceOpenFailed.NotEnoughSpace");
                            }

                            MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        catch (WrongDatabaseVersionException wdve)
                        {
                            MessageBox.Show(
                                String.Format(wdve.Message, CommonProjectDefinitions.GetApplicationTitle),
                                "Warning",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                        catch (NotSupportedNativeException)
                        {
                            // No message here; unsupported sources are listed in aggregate by
                            // FinishCreateMountPoint.
                            failedMountEvidences.Add(source.source);
                        }
                        catch (DataSourceCorruptedException) 
                        {
                            //projevi se pouze pri otevreni (skore) evidence
                            throw;
                        }
                        catch (NotSupportedVersionException nsve)
                        {
                            string message = "Exception.NotSupportedVersion";
                            if (nsve.Number == 1)
                            {
                                //přidaná evidence je verze 0.1, pro kterou se použije speciální hláška
                                message = "Exception.NotSupportedVersion.PFR";
                            }
                            MessageBox.Show(Common.ResourceManager.GetMessage(message), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        catch (SharingViolationException sve)
                        {
                            var message = Common.ResourceManager.GetMessage("EvidenceOpenFailed");
                            var messageEmbed = String.Format(Common.ResourceManager.GetMessage("Exception.AddingEvidenceFailed"), source.source, message);
                            // Wraps the exception with the source path so the reported message
                            // names which evidence failed.
                            Common.ExplorerManager.OnProcessException(new Exception(messageEmbed, sve));
                        }
                        catch (WrongPasswordException e)
                        {
                            // A wrong password is only traced; the user gets no dialog and the
                            // source is not counted as mounted.
                            Trace.WriteLine(e);
                        }
                        catch (BaseNativeException bne)
                        {
                            var message = bne.Message;
                            var messageEmbed = String.Format(Common.ResourceManager.GetMessage("Exception.AddingEvidenceFailed"), source.source, message);
                            Common.ExplorerManager.OnProcessException(new Exception(messageEmbed, bne));
                        }
                        catch (Exception x)
                        {
                            Common.ExplorerManager.OnProcessException(x);
                        }
                    }
                }

                if (synClosed != null)
                {
                    // The flag is checked under the lock so the post is skipped once the form has
                    // marked itself closed.
                    lock (synClosed)
                    {
                        if (!synClosed.Value)
                        {
                            // Post only queues the call, so FinishCreateMountPoint checks the flag
                            // again in case the form closed in between.
                            m_Sync.Post(_ => FinishCreateMountPoint(mountedStorages), null);
                        }
                    }
                }
                else
                {
                    m_Sync.Post(_ => FinishCreateMountPoint(mountedStorages), null);
                }
            }
            catch (ThreadAbortException)
            {
                //do nothing special
            }
            catch (Exception x)
            {
                Common.ExplorerManager.OnProcessException(x);
            }
            finally
            {
                // Runs on success and on failure, so the wait dialog always closes and
                // StartWithWaitForm returns.
                if (waitingForm != null)
                {
                    waitingForm.SafeClose();
                }
            }
        }

        private void FinishCreateMountPoint(INodeCollection mountedStorages)
        {
            try
            {
                if (synClosed != null)
                {
                    lock (synClosed)
                    {
                        if (synClosed.Value)
                        {
                            // The form closed after the post was queued, so nothing on it is
                            // touched.
                            return;
                        }
                    }
                }

                if(parentForm != null)
                {
                    parentForm.Enabled = true;
                }

                if(lastMountWinError && parentForm is NewEvidenceForm)
                {
                    //po chybe se musi rucne spustit refresh
                    (parentForm as NewEvidenceForm).ManualRefresh();
                }

                if( mountedStorages.Count > 0 )
                {
                    // With several storages, the parent of the first is used; with exactly one,
                    // that node itself. A node that is not a StorageNode gives null and skips
                    // indexing.
                    var storageNode = mountedStorages.Count > 1 ? (mountedStorages[0].Parent as StorageNode) : (mountedStorages[0] as StorageNode);

                    if( storageNode != null && storageNode.CanBeIndexed )
                    {
                        // Starts indexing of all collected storages with only the index-search
                        // feature requested.
                        Common.ExplorerManager.OnStartIndexingNodes( new FileSortingWizardOptions( mountedStorages, true,
                                                                                           new List<FeatureType>()
                                                                                               {FeatureType.FF_INDEXSEARCH}, true ) );
                    }
                }

                if (failedMountEvidences.Count != 0)
                {
                    StringBuilder evidenceFileNames = new StringBuilder();
                    foreach (string loc in failedMountEvidences)
                    {
                        // Each failed path goes on its own tab-indented line of the traced
                        // message.
                        evidenceFileNames.Append("\t");
                        evidenceFileNames.Append(loc);
                        evidenceFileNames.Append("\r\n");
                    }
                    string debugMsg = string.Format(Common.ResourceManager.GetMessage("Exception.MultipleMountFailed"), evidenceFileNames.ToString());
                    Trace.WriteLine(debugMsg, "Common");

                    // The special message for this plugin key names only the first failed path.
                    if (sources.ContainsKey("fb_forensic_storage_plugin"))
                    {
                        MessageBox.Show(parentForm, string.Format(Common.ResourceManager.GetMessage("Exception.AddingForensicContainerEvidenceFailed"), failedMountEvidences[0].ToString()),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(Common.ResourceManager.GetMessage("Exception.FilesNotMounted"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    
                    // Raised after the warning dialog is dismissed, and only when some source was
                    // unsupported.
                    if (mountFailedHandlers != null)
                    {
                        mountFailedHandlers();
                    }
                }

                // For example, with three sources and two mounted, the count ends at 1, so the
                // dialog result is not set and the form stays open.
                if(parentForm != null && addedEvidenceCount == 0)
                {
                    parentForm.DialogResult = DialogResult.OK;
                }
            }
            catch(Exception x)
            {
                // Any failure here is reported instead of being left to the synchronization
                // context's message loop.
                Common.ExplorerManager.OnProcessException(x);
            }
        }
    }
}
