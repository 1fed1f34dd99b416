/*
 * A property page that only adds a stored selected-page index to PropertyPageBase. Only the
 * parameterless constructor runs InitializeComponent, which sets the designer name and the 400×361
 * size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.PropertyTree
{
    public class PropertyFolder : PropertyPageBase
	{
    private int selectedPropertyPage;

    public PropertyFolder()
        : base()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The named constructors skip InitializeComponent, so they keep whatever name and size the
    /// base constructor gives.
    /// </summary>
    public PropertyFolder(String Name)
      : base(Name)
    {
    }

    public PropertyFolder(String Name, String ParentPath)
      : base(Name, ParentPath)
    {
      
    }

    private void InitializeComponent()
    {
            this.Name = "PropertyFolder";
            this.Size = new System.Drawing.Size(400, 361);
    }
     
    public int SelectedPropertyPage
    {
      get { return selectedPropertyPage; }
      set { selectedPropertyPage = value; }
    }
  }
}
