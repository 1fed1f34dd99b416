/*
 * Keeps a text range control in step with a HexManager in both directions. Assigning Manager
 * subscribes to the manager's data and position events. A data change reloads the whole binary
 * content, and a position change selects the inclusive span between the two positions. Selection
 * changes made in the control are written back to the manager's positions, and the freeze flag
 * blocks position handling while the control itself is writing.
 */
#region Using directives

using RennoVia.Controls.TextRange;
using System;

#endregion

namespace RennoVia.Controls.HexView
{
	public class ManagedTextRange : TextRangeControl
	{
	    #region Private fields
	    private HexManager hexManager;
        /// <summary>
        /// True only while a selection setter is writing to the manager; while it is set,
        /// PosChanged handling and both selection setters do nothing.
        /// </summary>
        private bool freeze;
	    #endregion

        #region Supporting routines
        void UnhookFromManagerEvents()
        {
            hexManager.DataChanged -= new EventHandler(this.HexManager_DataChanged);
            hexManager.PosChanged -= new EventHandler(this.HexManager_PosChanged);
        }
        void HookToManagerEvents()
        {
            hexManager.DataChanged += new EventHandler(this.HexManager_DataChanged);
            hexManager.PosChanged += new EventHandler(this.HexManager_PosChanged);
        }
        #endregion

        #region Public interface
        public HexManager Manager
        {
            get { return hexManager; }
            set
            {
                // Detaches from the old manager first, so a replaced manager no longer drives this
                // control.
                if(hexManager != null)
                {
                    UnhookFromManagerEvents();
                }
                hexManager = value;
                if(hexManager != null)
                {
                    HookToManagerEvents();
                }
            }
        }
        #endregion

        #region Event handlers
        void HexManager_DataChanged(object sender, EventArgs e)
        {
            // Clears first so the view holds only the manager's current data rather than appending
            // to the old content.
            clear();
            addBinary(hexManager.Data);
        }
        void HexManager_PosChanged(object sender, EventArgs e)
        {
            if (!freeze)
            {
                // Orders the two positions so either end may lead; for example, SecondPos 10 and
                // CurrentPos 4 give pos1 4 and pos2 10, and a length of 7 because both ends count.
                int pos1 = Math.Min(hexManager.SecondPos, hexManager.CurrentPos);
                int pos2 = Math.Max(hexManager.SecondPos, hexManager.CurrentPos);
                find(pos1, pos2 - pos1 + 1);
            }
        }
        public virtual void OnSelect(int pos, int len)
        {
            selectRegion(pos, len);
        }
        public virtual void OnGoToSelect(int pos, int len)
        {
            find(pos, len);
        }
        #endregion

        #region Catch native texteditor events
        public override int FirstSelectedChar
        {
            get
            {
                return base.FirstSelectedChar;
            }
            set
            {
                if (!freeze)
                {
                    base.FirstSelectedChar = value;
                    if (Manager != null)
                    {
                        // Set around the write so that any manager callback reaching this control
                        // does not feed the position back into the selection.
                        freeze = true;
                        Manager.CurrentPos = value;
                        freeze = false;
                    }
                }
            }
        }
        public override int LastSelectedChar
        {
            get
            {
                return base.LastSelectedChar;
            }
            set
            {
                if (!freeze)
                {
                    base.LastSelectedChar = value;
                    if (Manager != null)
                    {
                        freeze = true;
                        Manager.SecondPos = value;
                        freeze = false;
                    }
                }
            }
        }
        #endregion
	}
}
