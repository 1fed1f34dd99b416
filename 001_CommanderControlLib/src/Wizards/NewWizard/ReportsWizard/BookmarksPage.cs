using System.Collections.Generic;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>Report page of bookmarks: which to include, their properties, thumbnails, links to exported files.</summary>
    public class BookmarksPage : ReportIncludePage
    {
        private readonly CheckBox checkBoxAddProperties;
        private readonly CheckBox checkBoxExportFilesAddLinksToBookmarks;
        private readonly CheckBox checkBoxInsertThumbnails;

        public BookmarksPage()
            : base("ReportsWizard.BookmarksPage.",
                new[] { "labelBookmarksToInclude", "radioButtonAll", "radioButtonChecked", "radioButtonDontInclude" },
                "labelBookmarksProperties",
                new[] { "Bookmark.Name", "Bookmark.URL", "Bookmark.Source", "Bookmark.Description", "Bookmark.Data",
                        "Bookmark.Created", "Bookmark.Modified", "Bookmark.FileProperties" })
        {
            checkBoxAddProperties = AddCheckBox("checkBoxAddProperties");
            checkBoxExportFilesAddLinksToBookmarks = AddCheckBox("checkBoxExportFilesAddLinksToBookmarks");
            checkBoxInsertThumbnails = AddCheckBox("checkBoxInsertThumbnails");
        }

        public bool AddProperties { get { return checkBoxAddProperties.Checked; } }
        public bool AllToExternal { get { return checkBoxExportFilesAddLinksToBookmarks.Checked; } }
        public bool InsertThumbnails { get { return checkBoxInsertThumbnails.Checked; } }
        public List<string> BookmarksPropertiesToAdd { get { return CheckedProperties(); } }

        public override void LoadSettings()
        {
            if (reportWizard.ReportSettings == null)
                return;
            LoadInclude(reportWizard.ReportSettings.IncludeBookmarks, reportWizard.ReportSettings.BookmarksPropertiesToAdd);
            checkBoxAddProperties.Checked = reportWizard.ReportSettings.AddProperties;
            checkBoxExportFilesAddLinksToBookmarks.Checked = reportWizard.ReportSettings.BookmarksAllToExternal;
            checkBoxInsertThumbnails.Checked = reportWizard.ReportSettings.BookmarksInsertThumbnails;
        }
    }
}
