using System;
using System.Collections.Generic;
using System.Text;

namespace P2CModel.Tasks.Helpers
{

    /// <summary>
    /// Class providing basic interface for all tasks,
    /// It should contain methods doing the same work with almost no or litle modification.
    /// </summary>
    public abstract class BaseTaskHelper : IDisposable
    {

        /// <summary>
        /// dispose
        /// </summary>
        public abstract void Dispose();

        #region ---- bubble up -------

        /// <summary>
        /// On update event
        /// </summary>
        public event UpdateProgressDelagate Update;

        /// <summary>
        /// On update
        /// </summary>
        public void OnUpdate()
        {
            // A null change set means an update with nothing to apply; listeners must handle null.
            if (this.Update != null)
            {
                this.Update(null);
            }
        }

        /// <summary>
        /// On update
        /// </summary>
        /// <param name="changes">changes to be applied</param>
        public void OnUpdate(Dictionary<UpdateValue, string> changes)
        {
            if (this.Update != null)
            {
                this.Update(changes);
            }
        }

        /// <summary>
        /// On update
        /// </summary>
        /// <param name="key">change key</param>
        /// <param name="val">change value</param>
        public void OnUpdate(UpdateValue key, string val)
        {
            if (this.Update != null)
            {
                // A new single-entry dictionary is built only when someone is listening.
                Dictionary<UpdateValue, string> changes = new Dictionary<UpdateValue, string>();
                changes.Add(key, val);
                this.Update(changes);
            }
        }

        /// <summary>
        /// Error update
        /// </summary>
        public event ErrorDelegate Error;

        /// <summary>
        /// On error
        /// </summary>
        public void OnError(Exception ex)
        {
            if (this.Error != null)
            {
                this.Error(ex);
            }
        }

        #endregion ---------------

        /// <summary>
        /// Transfer the changes of progress object into the taskinfo object
        /// </summary>
        /// <param name="changes">Obtained progress changes</param>
        /// <param name="taskInfo">Destination of obtained changes</param>
        public static void ChangesToTaskInfo(Dictionary<UpdateValue, string> changes , TaskInfo taskInfo)
        {
            // Keys other than the four handled ones are ignored; an empty dictionary leaves the
            // info unchanged, and a null one throws.
            foreach (KeyValuePair<UpdateValue, string> change in changes)
            {

                switch (change.Key)
                {
                    case UpdateValue.Source:
                        taskInfo.Source = change.Value;
                        break;
                    case UpdateValue.Destination:
                        taskInfo.Destination = change.Value;
                        break;
                    case UpdateValue.Progress:
                        taskInfo.Progress = change.Value;
                        break;
                    case UpdateValue.ProgressCount:
                        taskInfo.ProgressCount = change.Value;
                        break;
                }
            }
        }
    }

    public class FolderData
    {

        public string Path;
        
        /// <summary>
        /// MD5 values of the folder's files are appended into this builder.
        /// </summary>
        public System.Text.StringBuilder FilesMD5 = new StringBuilder();

        public FolderData(string path)
        {
            Path = path;
        }
    }
}
