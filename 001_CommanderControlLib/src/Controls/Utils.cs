/*
 * Provides WinForms helpers: separator visibility and whether a context menu opens both depend on
 * which items carry a non-null Tag, and an OCR language combo box is filled from the local
 * connection's find processor. Each language is shown by its localized header and keeps its id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.TreeControls;

namespace CommanderControlLib.Controls
{
    public class Utils
    {
        public class OCRLanguageInfo
        {
            public string LangName;
            public string LangId;

            /// <summary>
            /// The combo box displays LangName through this override, while LangId keeps the
            /// language code.
            /// </summary>
            public override string ToString()
            {
                return LangName;
            }

            public OCRLanguageInfo(string langName, string langId)
            {
                LangName = langName;
                LangId = langId;
            }
        }

        public static void SetSeparatorsVisibilityWithTags(ToolStripItemCollection col)
        {
            // Tracks whether a tagged item appeared since the last separator. For example,
            // [tagged, sep, untagged, sep] shows the first separator and hides the second.
            bool visible = false;
            for (int i = 0; i < col.Count; i++)
            {
                ToolStripItem item = col[i];
                ToolStripSeparator seporator = item as ToolStripSeparator;
                if (seporator != null)
                {
                    // A separator in the last position is always hidden.
                    seporator.Visible = visible && i < col.Count - 1;
                    visible = false;
                }
                else
                {
                    if (item.Tag != null)
                        visible = true;
                }
            }
        }

        public static void ChechContextMenuStripOpeningWithTags(ContextMenuStrip contextMenu, CancelEventArgs e)
        {
            bool showMenu = false;
            foreach (ToolStripItem item in contextMenu.Items)
            {
                if (item.Tag != null)
                {
                    showMenu = true;
                    break;
                }
            }

            // Opening is cancelled unless at least one item has a Tag.
            e.Cancel = !showMenu;
        }

        public static void FillComboBoxLanguageOCR(ComboBox comboBoxLanguage, string defaultLanguage)
        {
           
             List<string> langList = Common.Model.ConnectionManager.LocalConnection.FindProcessor.GetAvailableLanguages();
            int lastIndex = 0;
            int index;
            foreach (string lang in langList)
            {
                index = comboBoxLanguage.Items.Add(new OCRLanguageInfo(Common.ResourceManager.GetHeader("OCRLanguage." + lang), lang));
                if (lang == defaultLanguage)
                    lastIndex = index;

            }

            // Selects the default language, or index 0 if it is absent. Nothing is selected when
            // the list is empty.
            if (comboBoxLanguage.Items.Count != 0)
                comboBoxLanguage.SelectedIndex = lastIndex;

        }
    }


}
