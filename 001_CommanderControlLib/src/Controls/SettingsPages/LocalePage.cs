/*
 * Splits locales between two list views: the configured selection goes on the right in saved
 * order, every other locale from the resource manager on the left. Default locales are marked not
 * movable. ApplyChanges saves the right list's texts back to the config in display order.
 */
using System;
using System.Collections.Generic;

namespace CommanderControlLib.Controls.SettingsPages {
	public class LocalePage : BaseListsPage {
		private System.ComponentModel.IContainer components;

		public LocalePage() {
			this.InitializeComponent();
			
			List<string> availableLocales = new List<string>(Common.ResourceManager.GetLocales());
			List<string> defaultLocales = new List<string>(Common.ResourceManager.GetDefaultLocales());
			DataListViewItem item;

			foreach (string locale in Common.Config.SelectedLocales) {
				// Removing each selected locale here keeps it out of the left list; a selected
				// locale missing from the available list is still shown on the right.
				availableLocales.Remove(locale);
				item = new DataListViewItem(locale);
				if (defaultLocales.Contains(locale)) {
					item.Movable = false;
				}
				this.listViewRigth.Items.Add(item);
			}

			foreach (string locale in availableLocales) {
				this.listViewLeft.Items.Add(new DataListViewItem(locale));
			}
		}

		public override string Title { get { return Common.ResourceManager.GetHeader("LocalePage.Title"); } }
		public override string IconName { get { return "Options.codelocal"; } }

		public override void ApplyChanges() {
			List<string> locales = new List<string>();
			foreach (DataListViewItem item in this.listViewRigth.Items) {
				locales.Add(item.Text);
			}
			// The right list's order becomes the saved order, and an empty right list saves an
			// empty array.
			Common.Config.SelectedLocales = locales.ToArray();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
