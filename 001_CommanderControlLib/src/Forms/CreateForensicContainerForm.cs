/*
 * Dialog that collects a file path and a password for a new .p2d container. OK stays disabled
 * until both password boxes match and are not blank. On OK the path is normalized to the .p2d
 * extension, an existing file is replaced only after the user confirms, and write access is tested
 * before DialogResult.OK is set. Callers read the results afterwards through path and password.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;
using static CommanderControlLib.Common;

namespace CommanderControlLib.Forms
{
	public partial class CreateForensicContainerForm : Form
	{
		/// <summary>
		/// Holds the default path built in the constructor, and later the normalized path written
		/// by IsPathCorrect; path exposes it.
		/// </summary>
		private string filePath;
		/// <summary>
		/// Set only when both boxes match and are not blank, and it keeps the last such value.
		/// </summary>
		private string pass;

		public CreateForensicContainerForm()
		{
			InitializeComponent();
			Icon = ImageKeeper.GetIcon("forensic_container");
			Text = ResourceManager.GetHeader("CreateNewForensicContainer.Title");

			buttonOK.Text = ResourceManager.GetHeader("OK");
			buttonCancel.Text = ResourceManager.GetHeader("Cancel");
			btnBrowse.Text = ResourceManager.GetHeader("Browse");

			filePathLabel.Text = ResourceManager.GetHeader("FilePath");
			passLabel.Text = ResourceManager.GetHeader("Password");
			repeatPassLabel.Text = ResourceManager.GetHeader("RepeatPassword");

			// Stays disabled until repeatPassTextBox_TextChanged sees matching, non-blank
			// passwords.
			buttonOK.Enabled = false;

			#region Create default path name
			try
			{
				// Example: a CasesFolder of C:\Cases\ becomes C:\Cases, which is created if
				// missing, and the default becomes C:\Cases\new_container\new_container.p2d. If
				// any exception occurs, filePath keeps whatever value it had reached.
				filePath = Config.CasesFolder;
				if (filePath.EndsWith("\\"))
					filePath = filePath.Remove(filePath.Length - 1);
				else if (filePath.EndsWith(".p2c"))
				{
					int i = filePath.LastIndexOf("\\");
					if (i != 1)
						filePath = filePath.Remove(i);
				}
				saveFileDialog.InitialDirectory = filePath;
				if (!Directory.Exists(filePath))
					Directory.CreateDirectory(filePath);
				filePath += "\\new_container\\new_container.p2d";
			}
			catch (Exception exc)
			{										//No reason to hang up program for this
			}
			#endregion
			filePathTextBox.Text = filePath;

		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// A change in either box runs the same check, so the result does not depend on which box
		/// was edited last.
		/// </summary>
		private void passTextBox_TextChanged(object sender, EventArgs e)
		{
			repeatPassTextBox_TextChanged(sender, e);
		}

		private void repeatPassTextBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				string passString = passTextBox.Text;
				string passStringRepeat = repeatPassTextBox.Text;

				// path returns the filePath field, not the text box, so typing in the path box
				// does not affect this check. A password of only whitespace disables OK.
				if (passString != passStringRepeat || path == string.Empty || passString.Trim().Length == 0)
					buttonOK.Enabled = false;
				else
				{
					buttonOK.Enabled = true;
					pass = passString;
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				saveFileDialog.FileName = Path.GetFileName(filePathTextBox.Text);
				saveFileDialog.Filter = "Forensic storage (*.p2d)|*.p2d";

				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string fn = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
					string fileName = Path.GetFileName(saveFileDialog.FileName);
					string dirPath = Path.GetDirectoryName(saveFileDialog.FileName);
					
					// Each container gets its own folder named after the file. Example: choosing
					// D:\x\case.p2d produces D:\x\case\case.p2d.
					filePathTextBox.Text = string.Format("{0}\\{1}\\{2}", dirPath, fn, fileName);
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// The text box is read only here, so a typed path takes effect on OK.
				// IsPathCorrect may rewrite filePath, and whenever it returns false the dialog
				// stays open.
				filePath = filePathTextBox.Text;
				if (!IsPathCorrect(filePath))
					return;

				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		private bool IsPathCorrect(string filePath)
		{
			if (filePath == string.Empty)
			{
                MessageBox.Show(Common.Model.ResourceManager.GetMessage("PathNotCorrectWarningForensicContainer"),
                    ResourceManager.GetHeader("Warning"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			string ex = ".p2d";
			// Any typed extension is replaced. Example: D:\x\case\case.txt becomes
			// D:\x\case\case.p2d.
			string fileName = Path.GetFileNameWithoutExtension(filePath);
			string directoryPath = Path.GetDirectoryName(filePath);

			this.filePath = NameChecker.PathCombine(directoryPath, fileName + ex);
			if (Path.GetExtension(this.filePath) != ex)
				this.filePath = NameChecker.PathCombine(directoryPath, fileName + ex);

			// After the user confirms and the file is found available, every file in the folder
			// whose lower-case name starts with the container's file name is deleted. For "a",
			// this includes "a.p2d" and "a.p2d.*" but not "a.log" or "ab.log".
			if (File.Exists(this.filePath))
			{
				if (DialogResult.Yes != MessageBox.Show(
                    string.Format(Common.Model.ResourceManager.GetMessage("FileAlreadyExistWarningForensicContainer"), Path.GetFileName(path)),
					ResourceManager.GetHeader("Warning"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
					return false;

				// At this point path returns the normalized filePath set above.
				bool available = ForensicContainerProcessor.CheckIsFileAvailable(path);
				if(!available)
				{
					MessageBox.Show(ResourceManager.GetMessage("RecursiveForm.FileAvailable"),
						ResourceManager.GetHeader("Warning"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// The prefix is lower-cased here because RemoveFilesInDirectory compares it with
				// lower-cased file names.
				RemoveFilesInDirectory(directoryPath, fileName.ToLower() + ex);
			}

			// Write access is tested by creating and then deleting a directory at the target path,
			// which leaves nothing behind; a folder with content already there is kept and
			// reported as a wrong path.
			try
			{
				//check for write rights
				DirectoryInfo di = Directory.CreateDirectory(this.filePath);
				// Directory.CreateDirectory also creates any missing parent folders, such as the
				// per-container folder, but only the leaf is deleted, so those parent folders
				// remain.
				di.Delete();
			}
			catch (UnauthorizedAccessException)
			{
                MessageBox.Show(Common.Model.ResourceManager.GetMessage("PermissionsWarningForensicContainer"),
                    ResourceManager.GetHeader("Warning"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			catch (Exception)
			{
                MessageBox.Show(Common.Model.ResourceManager.GetMessage("PathNotCorrectWarningForensicContainer"),
                    ResourceManager.GetHeader("Warning"), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Removes the files in directory whose names start with the given name
		/// </summary>
		/// <param name="dirPath">Path to directory</param>
		/// <param name="fileName">Lower-case file name prefix</param>
		private void RemoveFilesInDirectory(string dirPath, string fileName)
		{
			DirectoryInfo di = new DirectoryInfo(dirPath);
			
			foreach (FileInfo fi in di.GetFiles())
			{
				if(fi.Name.ToLower().StartsWith(fileName))
					fi.Delete();
			}
		}

		/// <summary>
		/// Holds the validated path after OK; before that it returns the default path.
		/// </summary>
		public string path
		{
			get { return filePath; }
		}

		public string password
		{
			get { return pass; }
		}
	}
}
