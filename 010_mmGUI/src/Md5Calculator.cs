/*
 * Hashes an image file twice, once when work starts and again when its disk is removed, and
 * reports whether the MD5 changed. StartWork runs the first hash under a progress form through
 * WaitFormHelper, stores the result in a tracked ImageInfo and returns that ImageInfo. The
 * MountManager delete events take sync_obj, match entries by mount point, by disk id or all at
 * once, and drop them from the list. For each match they queue FinishWork on the main form, which
 * hashes again and shows the comparison in a message box. StartWork sets only filename, so
 * mountpoint and diskId keep "" and -1 unless they are set on the returned object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Controls.Actions;

namespace mm.GUI
{
    public class Md5Calculator
    {
        private delegate void FinishWorkInvDelegate(ImageInfo info);

        private delegate void OnFinishDelegate(byte[] md5);
        /// <summary>
        /// One tracked hash job. md5 stays null until the first hash's finish delegate stores the
        /// result.
        /// </summary>
        public class ImageInfo
        {
            public string filename = "";
            public string mountpoint = "";
            public byte[] md5 = null;
            public int diskId = -1;
        }

        MountManager m_manager;
        dorlafen.Controls.Forms.IMainContainer m_mainContainer;
        string m_appIcon;

        List<ImageInfo> list = new List<ImageInfo>();

        /// <summary>
        /// Guards list in StartWork and in the three delete handlers.
        /// </summary>
        object sync_obj = new object();

        public Md5Calculator(MountManager manager, dorlafen.Controls.Forms.IMainContainer mainContainer, string appIcon)
        {
            m_manager = manager;
            m_mainContainer = mainContainer;
            m_appIcon = appIcon;

            // Subscribes to all three removal events; the constructor is the only place the
            // handlers are attached.
            m_manager.DeleteDiskPerId += new MountManager.InternalDeleteMountedDiskPerIdDelegate(m_manager_DeleteDiskPerId);
            m_manager.DeleteDiskAll += new MountManager.InternalDeleteMountedDelegate(m_manager_DeleteDiskAll);
            m_manager.DeleteDisk += new InternalDeleteMountedDiskDelegate(m_manager_DeleteDisk);
        }

        /// <summary>
        /// Forgets the tracked images without re-hashing them and without detaching from the
        /// manager events.
        /// </summary>
        public void Close()
        {
            list.Clear();
        }

        public ImageInfo StartWork(string fileName, Form form)
        {
            lock (sync_obj)
            {
                var info = new ImageInfo();
                info.filename = fileName;
                // The first hash's bytes reach info.md5 through the delegate of a new
                // StartWorkObserver bound to this entry.
                Start(info, form, new StartWorkObserver(info).del);
                list.Add(info);
                return info;
            }
        }

        /// <summary>
        /// Binds one ImageInfo to an OnFinishDelegate, so the result of CalculateMD5 is stored on
        /// that entry.
        /// </summary>
        class StartWorkObserver
        {
            ImageInfo m_info;

            public OnFinishDelegate del;
            public StartWorkObserver(ImageInfo info)
            {
                m_info = info;

                del = OnFinish;
            }

            void OnFinish(byte[] md5)
            {
                m_info.md5 = md5;
            }
        }

        /// <summary>
        /// Compares the second hash with the stored one and reports every outcome, including no
        /// change, by throwing an exception whose message carries the file name.
        /// </summary>
        class FinishWorkObserver
        {
            ImageInfo m_info;

            public OnFinishDelegate del;
            public FinishWorkObserver(ImageInfo info)
            {
                m_info = info;

                del = OnFinish;
            }

            void OnFinish(byte[] md5)
            {
                // For example, two equal 16-byte MD5 arrays pass the length check and the loop,
                // and reach the "has not changed" exception.
                if (md5.Length != m_info.md5.Length)
                    throw new Exception(m_info.filename + " : Invalid md5 size.");
                for (int i = 0; i < md5.Length; i++)
                {
                    if (md5[i] != m_info.md5[i])
                        throw new Exception(m_info.filename + " : MD5 has changed. The source file has changed.");
                }
                throw new Exception(m_info.filename + " : MD5 has not changed.");
            }
        }

        void FinishWorkInv(ImageInfo info)
        {
            // BeginInvoke queues FinishWork on the main form's thread and returns at once, so the
            // calling handler does not hold sync_obj during the second hash.
            m_mainContainer.MainForm.BeginInvoke(new FinishWorkInvDelegate(FinishWork), info);
        }

        /// <summary>
        /// Runs on the main form's thread. Exceptions that leave Start are shown as an information
        /// message, and FinishWorkObserver reports its comparison result this way.
        /// </summary>
        void FinishWork(ImageInfo info)
        {
            try
            {
                Start(info, m_mainContainer.MainForm, new FinishWorkObserver(info).del);
            }
            catch (Exception er)
            {
                MessageBox.Show(m_mainContainer.MainForm, er.Message, "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Shows a progress form with no cancel button. WaitFormHelper receives the hash routine,
        /// the file name, a progress callback into the form and the finish delegate.
        /// </summary>
        void Start(ImageInfo info, Form form, OnFinishDelegate finishdel)
        {
            var progressForm = new dorlafen.Controls.Forms.ProgressForm(m_appIcon);
            progressForm.ButtonCancelVisible = false;
            progressForm.Text = "Calculation of MD5 in progress...";
            dorlafen.Controls.WaitFormHelper.Wait(form, progressForm, CalculateMD5, info.filename,
                new MountManagerWraper.OnProcessDelegate(progressForm.SafeProgress), finishdel);
        }

        /// <summary>
        /// Passes the bytes returned by the manager's MD5 computation straight to the finish
        /// delegate.
        /// </summary>
        void CalculateMD5(string fileName, MountManagerWraper.OnProcessDelegate processDel, OnFinishDelegate finishDel)
        {
            finishDel(m_manager.CalculateMD5(fileName, processDel));
        }

        void m_manager_DeleteDisk(string mountpoint)
        {
            lock (sync_obj)
            {
                foreach (var info in list)
                {
                    // Only the first entry with this mount point is handled. The break also ends
                    // the foreach right after Remove, because changing a List while enumerating it
                    // throws on the next step.
                    if (mountpoint == info.mountpoint)
                    {
                        FinishWorkInv(info);
                        list.Remove(info);
                        break;
                    }
                }
            }
        }

        void m_manager_DeleteDiskAll()
        {
            lock (sync_obj)
            {
                // Every tracked entry is hashed again. The list is cleared after the loop, not
                // removed from inside it.
                foreach (var info in list)
                {
                    FinishWorkInv(info);
                }
                list.Clear();
            }
        }

        void m_manager_DeleteDiskPerId(int diskId)
        {
            lock (sync_obj)
            {
                foreach (var info in list)
                {
                    // Works like the mount-point handler, but matches on diskId; an entry whose
                    // diskId was never set stays at -1.
                    if (diskId == info.diskId)
                    {
                        FinishWorkInv(info);
                        list.Remove(info);
                        break;
                    }
                }
            }
        }
    }
}
