using System;

namespace RennoVia.Controls.PropertyTree
{
    /// <summary>
    /// A property page with settings: each page says what OK, Cancel and Apply do to them.
    /// </summary>
    public abstract class PropertyPage : PropertyPageBase
    {
        protected PropertyPage(String Name, String ParentPath)
            : base(Name, ParentPath)
        {
        }

        public abstract void OnOKClick();

        public abstract void OnCancelClick();

        public abstract void OnApplyClick();
    }
}
