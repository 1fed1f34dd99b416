/*
 * Edits an HFS attribute filter held as two bit masks, accept and deny, with one three-state
 * checkbox per flag. The constructor gives each checkbox its flag value as Tag and sets its state
 * from the masks. The OK handler rebuilds both masks from the checkbox states. Callers read
 * AttributesAccept and AttributesDeny after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace CommanderControlLib.Forms
{
    public partial class HfsAttributesForm : Form
    {
        /// <summary>
        /// Every box in this list must have its Tag set before either loop runs, because both loops
        /// cast Tag to int.
        /// </summary>
        private List<CheckBox> m_attributesArray;
        private int m_attributesAccept;
        private int m_attributesDeny;

        public HfsAttributesForm(int attributesAccept, int attributesDeny)
        {
            InitializeComponent();

			m_attributesAccept = attributesAccept;
			m_attributesDeny = attributesDeny;

			m_attributesArray = new List<CheckBox>(new CheckBox[] {
				fsock, flink, freg, fblk, fdir, fchr, fifo, fwhiteout,
				rusr, wusr, xusr, rgrp, wgrp, xgrp, roth, woth, xoth,
				invisible, locked, nameLocked});

			Common.GetHeaderFromResources("HfsAttributesForm.", m_attributesArray.ToArray());

			Common.GetHeaderFromResources("HfsAttributesForm.", this, gbAccessRights, gbFileFormat, gbFinderInfo);

            button_OK.Text = Common.ResourceManager.GetHeader("OK");
            button_Cancel.Text = Common.ResourceManager.GetHeader("Cancel");

			fsock.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FsockSocket;
			flink.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FlinkSymblolicLink;
			freg.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FregRegularFile;
			fblk.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FblkBlockSpecial;
			fdir.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FdirDirectory;
			fchr.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FchrCharacterSpecial;
			fifo.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FifoPipe;
			fwhiteout.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.FwhiteoutObject;

			rusr.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ReadPermissionsOwner;
			wusr.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.WritePermissionsOwner;
			xusr.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ExecutePermissionsOwner;
			rgrp.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ReadPermissionsGroup;
			wgrp.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.WritePermissionsGroup;
			xgrp.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ExecutePermissionsGroup;
			roth.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ReadPermissionsOther;
			woth.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.WritePermissionsOther;
			xoth.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.ExecutePermissionsOther;

			invisible.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.NeInvisible;
			locked.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.NeLocked;
			nameLocked.Tag = P2CModel.Nodes.Storage.HFS.HfsFileAttributes.NeNameLocked;

			foreach (var cb in m_attributesArray)
			{
				// Accept is tested first, so a bit present in both masks shows as Checked and ends
				// up only in accept after OK.
				if (((int) cb.Tag & m_attributesAccept) > 0)
				{
					cb.CheckState = CheckState.Checked;
				}
				else if (((int)cb.Tag & m_attributesDeny) > 0)
				{
					cb.CheckState = CheckState.Unchecked;
				}
				else
				{
					// Neither mask holds the bit, so the flag is left unconstrained.
					cb.CheckState = CheckState.Indeterminate;
				}
			}

			Common.SetCommonFormOptions(this);
            }

        /// <summary>
        /// These return the constructor's masks until OK runs. After Cancel they still return them,
        /// because only the OK handler changes them.
        /// </summary>
        public int AttributesAccept { get { return m_attributesAccept; } }
        public int AttributesDeny { get { return m_attributesDeny; } }

		private void button_OK_Click(object sender, EventArgs e)
		{
			try
			{
				// Both masks are cleared so the result comes only from the boxes, and
				// Indeterminate boxes add to neither. For example, rusr Checked, wusr Unchecked
				// and all others Indeterminate give accept = ReadPermissionsOwner and deny =
				// WritePermissionsOwner.
				m_attributesAccept = m_attributesDeny = 0;

				foreach (var cb in m_attributesArray)
				{
					if (cb.CheckState == CheckState.Checked)
					{
						m_attributesAccept |= (int)cb.Tag;
					}
					else if (cb.CheckState == CheckState.Unchecked)
					{
						m_attributesDeny |= (int)cb.Tag;
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are passed to ExplorerManager instead of propagating out of the click
				// handler.
				Common.ExplorerManager.OnProcessException(ex);
			}
		}        
	}
}
