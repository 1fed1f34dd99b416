/*
 * Wizard page where the user picks how browser history records enter a report and which property
 * columns to export. The constructor builds four localized header lists: common, IE, Firefox and
 * Chrome. LoadSettings fills the checked list with the common headers plus those of each browser
 * the wizard enables. It then either restores the selected template's choices or checks
 * everything. ValidatePage requires at least one checked header, and FillData splits the checked
 * headers back into per-browser lists, so the list must be loaded before FillData has anything to
 * read.
 */
using System;
using System.Collections.Generic;
#region usings

using P2CModel.Reports;
using System.Windows.Forms;

#endregion

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
  public partial class IEPage : ReportBasePage
  {
    #region Fields (8) 

    //Common properties
    private List<string> commonProp = new List<string>();
    //Chrome specific properties
    private List<string> ChromProp = new List<string>();
    /// <summary>
    /// Output of FillData: every checked Chrome-specific header plus every checked common header.
    /// </summary>
    public List<string> ChromePropertiesToAdd = new List<string>();
    private string checkAllProperties;
    //FireFox specific properties
    private List<string> firefoxProp = new List<string>();
    public List<string> FirefoxPropertiesToAdd = new List<string>();
    /// <summary>
    /// Set by FillData from whichever of the three radio buttons is selected.
    /// </summary>
    public Including IncludeIE;
    //IE Specific properties
    private List<string> ieProp = new List<string>();
    public List<string> IEPropertiesToAdd = new List<string>();
    /// <summary>
    /// Copied from the images check box by FillData.
    /// </summary>
    public bool IncludeIEPics;


    private string uncheckAllProperties;

    #endregion Fields 

    #region Constructors (1) 

    public IEPage()
    {
      // Must run first, because the lines below set text on controls that InitializeComponent
      // creates.
      InitializeComponent();
      HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.IEPage.HeaderTitle");
      HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.IEPage.HeaderText");
      ListViewItemText = Common.ResourceManager.GetHeader("ReportsWizard.IEPage.HeaderTitle");

      Common.GetHeaderFromResources("ReportsWizard.IEPage.", new Control[] { labelIE, radioButtonIEChecked, radioButtonIEDontInclude, radioButtonIEIncludeAll, labelProp, checkBoxIEImages });

      //Common properties
      commonProp.AddRange(new[] {Common.ResourceManager.GetHeader("Properties.IECacheRecord.Type"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.URL"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Title"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Size"),
                Common.ResourceManager.GetHeader("Properties.Firefox.visit_date")
                });

      //IE specific properties
      ieProp.AddRange(new[] {Common.ResourceManager.GetHeader("Properties.IECacheRecord.Header"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Filename"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Dir"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Modified"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.Access"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.User"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.HitCount"),
                Common.ResourceManager.GetHeader("Properties.IECacheRecord.ContentType")

        });

      //FireFox specific properties
      firefoxProp.AddRange(new[] {Common.ResourceManager.GetHeader("Properties.Registry.Name"),
                Common.ResourceManager.GetHeader("Properties.Firefox.content_type"),
                Common.ResourceManager.GetHeader("Properties.Firefox.fetch_count"),
                Common.ResourceManager.GetHeader("Properties.Firefox.visit_count"),
                Common.ResourceManager.GetHeader("Properties.Firefox.server_name"),        
                Common.ResourceManager.GetHeader("Properties.Firefox.server_response"),
                Common.ResourceManager.GetHeader("Properties.Firefox.server_time"),
                Common.ResourceManager.GetHeader("Properties.Firefox.content_encoding"),
                Common.ResourceManager.GetHeader("Properties.Firefox.cache_control"),
                Common.ResourceManager.GetHeader("Properties.Firefox.etag")
        });

      //Chrome specific properties
      ChromProp.AddRange(new[] {Common.ResourceManager.GetHeader("Properties.Chrome.called_from"),
                Common.ResourceManager.GetHeader("Properties.Chrome.term"),
                Common.ResourceManager.GetHeader("Properties.Chrome.search_engine_short_name"),
                Common.ResourceManager.GetHeader("Properties.Chrome.encoding"),
                Common.ResourceManager.GetHeader("Properties.Chrome.action_url"),
                Common.ResourceManager.GetHeader("Properties.Chrome.created_time"),
                Common.ResourceManager.GetHeader("Properties.Chrome.origin_url"),
                Common.ResourceManager.GetHeader("Properties.Chrome.username_element"),
                Common.ResourceManager.GetHeader("Properties.Chrome.username_value"),
                Common.ResourceManager.GetHeader("Properties.Chrome.password_element"),
                Common.ResourceManager.GetHeader("Properties.Chrome.password_value"),
                Common.ResourceManager.GetHeader("Properties.Chrome.submit_element"),
                Common.ResourceManager.GetHeader("Properties.Chrome.value"),
                Common.ResourceManager.GetHeader("Properties.Chrome.expire_date"),
                Common.ResourceManager.GetHeader("Properties.Chrome.host_key"),
                Common.ResourceManager.GetHeader("Properties.Chrome.access_time"),
                Common.ResourceManager.GetHeader("Properties.Chrome.name"),      
                Common.ResourceManager.GetHeader("Properties.Chrome.path")
        });

      // Localized captions for the two bulk-selection buttons, applied right below.
      checkAllProperties = Common.ResourceManager.GetHeader("CheckAll");
      uncheckAllProperties = Common.ResourceManager.GetHeader("UncheckAll");

      btnCheckAll.Text = checkAllProperties;
      btnUnChekAll.Text = uncheckAllProperties;

      // These handlers are attached here, not in InitializeComponent, so they appear only in this
      // file.
      btnUnChekAll.Click += new EventHandler(btnUnChekAll_Click);
      btnCheckAll.Click += new EventHandler(btnCheckAll_Click);
    }

    #endregion Constructors 

    #region Methods (8) 

    // Public Methods (5) 

    public override bool ValidatePage()
    {
      // An error icon is shown beside labelProp and navigation is refused when nothing is checked.
      if (checkedListBoxProp.CheckedItems.Count == 0)
      {
        errorProviderPropertiesNotChecked.SetError(labelProp, Common.ResourceManager.GetHeader("Bookmark.PropertiesNotChecked"));
        return false;
      }
      return true;
    }

    private void btnCheckAll_Click(object sender, EventArgs e)
    {
      // Checks every header currently in the list, whichever browser group it came from.
      for (int i = 0; i < checkedListBoxProp.Items.Count; i++)
      {
        checkedListBoxProp.SetItemChecked(i, true);
      }
    }

    private void btnUnChekAll_Click(object sender, EventArgs e)
    {
      // Unchecks every header, which makes ValidatePage fail until something is checked again.
      for (int i = 0; i < checkedListBoxProp.Items.Count; i++)
      {
        checkedListBoxProp.SetItemChecked(i, false);
      }
    }
    public override void LoadSettings()
    {
      //fill properties
      checkedListBoxProp.Items.AddRange(commonProp.ToArray());
      // Item order is common headers first, then IE, Firefox and Chrome, each group only when its
      // wizard flag is set.
      if (reportWizard.showIE)
        checkedListBoxProp.Items.AddRange(ieProp.ToArray());
      if (reportWizard.showFF)
        checkedListBoxProp.Items.AddRange(firefoxProp.ToArray());
      if (reportWizard.showChrome)
        checkedListBoxProp.Items.AddRange(ChromProp.ToArray());

      // With no template, every listed header is checked, and the radio buttons and images box
      // keep their designer defaults: the first radio button selected and images on.
      if (reportWizard.ReportSettings == null) //no template was selected
      {
        for (int i = 0; i < checkedListBoxProp.Items.Count; i++)
        {
          checkedListBoxProp.SetItemChecked(i, true);
        }
        return;
      }

      //set properties for selected template and browser
      if (reportWizard.ReportSettings.IncludeIE == Including.All)
      {
        // Including.Checked needs no branch, since radioButtonIEChecked is already selected by the
        // designer. Setting Checked here raises CheckedChanged, which updates the enabled state of
        // the list and the images box.
        radioButtonIEIncludeAll.Checked = true;
      }
      else if (reportWizard.ReportSettings.IncludeIE == Including.No)
      {
        radioButtonIEDontInclude.Checked = true;
      }

      for (int i = 0; i < checkedListBoxProp.Items.Count; i++)
      {
        string item = checkedListBoxProp.Items[i].ToString();
        // A header is re-checked if it appears in any of the template's three lists. A common
        // header saved for only one browser is therefore still restored.
        if (reportWizard.ReportSettings.IEPropertiesToAdd.Contains(item) || reportWizard.ReportSettings.FirefoxPropertiesToAdd.Contains(item) || reportWizard.ReportSettings.ChromePropertiesToAdd.Contains(item))
          checkedListBoxProp.SetItemChecked(i, true);
      }
      checkBoxIEImages.Checked = reportWizard.ReportSettings.IncludeIEPics;
    }
    public override void FillData()
    {
      // Falls through to Including.All when neither of the other two buttons is selected.
      if (radioButtonIEDontInclude.Checked)
        IncludeIE = Including.No;
      else if (radioButtonIEChecked.Checked)
        IncludeIE = Including.Checked;
      else
        IncludeIE = Including.All;

      for (int i = 0; i < checkedListBoxProp.CheckedItems.Count; i++)
      {
        string item = checkedListBoxProp.CheckedItems[i].ToString();
        // Headers are matched by their localized display text. For example, a checked common URL
        // header goes into all three lists, while an IE-only header goes only into
        // IEPropertiesToAdd.
        if (ieProp.Contains(item) || commonProp.Contains(item))
          IEPropertiesToAdd.Add(item);
        if (firefoxProp.Contains(item) || commonProp.Contains(item))
          FirefoxPropertiesToAdd.Add(item);
        if (ChromProp.Contains(item) || commonProp.Contains(item))
          ChromePropertiesToAdd.Add(item);
      }
      // The value is read even when the box is disabled, so it keeps whatever state it last had.
      IncludeIEPics = checkBoxIEImages.Checked;
    }

    // Private Methods (3) 

    private void radioButtonIEIncludeAll_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // All three radio buttons share this handler. The list is disabled when records are
        // excluded, and the images box additionally requires an HTML report. Any exception, for
        // example from reading reportWizard, goes to the common exception handler instead of
        // escaping the event.
        checkedListBoxProp.Enabled = !radioButtonIEDontInclude.Checked;
        checkBoxIEImages.Enabled = !radioButtonIEDontInclude.Checked && reportWizard.ReportType == ReportTypes.HTML;
      }
      catch (Exception exception)
      {
        Common.ExplorerManager.OnProcessException(exception);
      }
    }

    public override void SetOptions()
    {
      // Applies the same rule as the radio-button handler, so the images box tracks the report
      // type even when no radio button changes.
      checkBoxIEImages.Enabled = reportWizard.ReportType == ReportTypes.HTML && !radioButtonIEDontInclude.Checked;
    }

    #endregion Methods 
  }
}
