/*
 * Lets the user edit, in a grid, the colors of item states and viewer texts, pick a font size, and
 * save both to Common.Config. The constructor builds one ColorFontSettingsElement per Elements
 * value that is not in notP2cSkipList and binds that list to gridView. When a color changes, the
 * element raises Update, and grid_Update records its Elements value in changeList. A font size
 * choice sets fontSizeChanged. ApplyChanges writes only the recorded colors and the font size,
 * then raises the Config change notifications. The Default button rebuilds the list from
 * hard-coded colors and marks every shown element changed, but nothing reaches Config until
 * ApplyChanges runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elegant.Grid;
using P2CModel.Model;


namespace CommanderControlLib.Controls.SettingsPages
{
    public partial class ColorFontSettingsPage : BaseSettingsPage
    {
        //--------------------------------------------------------------------------
        public class ColorFontSettingsElement
        {
            /// <summary>
            /// Raised by the ElementColor setter only when the new color differs from the stored
            /// one. The page hooks grid_Update here to collect changed element types.
            /// </summary>
            public event EventHandler Update;

            private Elements elementType;
            private string elementName;
            private Color elementColor;
            private static Dictionary<string, FontStyle> stringToFontStyle;

            static ColorFontSettingsElement()
            {
                stringToFontStyle = new Dictionary<string, FontStyle>();
                foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
                {
                    stringToFontStyle.Add(fs.ToString(), fs);
                }
            }

            /// <summary>
            /// isDefault picks between the hard-coded factory color (true, used by the Default
            /// button) and the color currently saved in Common.Config (false, used when the page
            /// opens). Every Elements value has a case, so both fields are always set.
            /// </summary>
            public ColorFontSettingsElement(Elements el,  bool isDefault)
            {
                elementType = el;
                switch (elementType)
                {
                    case Elements.DefaultItem :
                        // The display name is always a localized header looked up by key; only the
                        // color depends on isDefault.
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.DefaultItemName");
                        if (isDefault)
                            elementColor = SystemColors.WindowText;
                        else
                            elementColor = Common.Config.DefaultItemColor;
                        break;
                    case Elements.DefaultBackground:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.DefaultBackgroundName");
                        if (isDefault)
                            elementColor = SystemColors.Window;
                        else
                            elementColor = Common.Config.DefaultBackgroundColor;
                        break;
                    case Elements.IndexedItem :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.IndexedItemName");
                        if (isDefault)
                            elementColor = Color.Blue;
                        else
                            elementColor = Common.Config.IndexedItemColor;
                        break;
                    case Elements.HashedItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.HashedItemName");
                        if (isDefault)
                            elementColor = Color.Purple;
                        else
                            elementColor = Common.Config.HashedItemColor;
                        break;
                    case Elements.DeletedItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.DeletedItemName");
                        if (isDefault)
                            elementColor = Color.DarkGray;
                        else
                            elementColor = Common.Config.DeletedItemColor;
                        break;
                    case Elements.EmbeddedEvidenceItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.EmbeddedEvidenceItemName");
                        if (isDefault)
                            elementColor = Color.Black;
                        else
                            elementColor = Common.Config.EmbeddedEvidenceItemColor;
                        break;
                    case Elements.MissingItem :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.MissingItemName");
                        if (isDefault)
                            elementColor = Color.Red;
                        else
                            elementColor = Common.Config.MissingItemColor;
                        break;
                    case Elements.CompressedItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.CompressedItemName");
                        if (isDefault)
                            elementColor = Color.Green;
                        else
                            elementColor = Common.Config.CompressedItemColor;
                        break;
                    case Elements.AddedAfterIndexingItem :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.AddedAfterIndexingItemName");
                        if (isDefault)
                            elementColor = Color.Brown;
                        else
                            elementColor = Common.Config.AddedAfterIndexingItemColor;
                        break;
                    case Elements.InvalidExtensionItem :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.InvalidExtensionItemName");
                        if (isDefault)
                            elementColor = Color.LavenderBlush;
                        else
                            elementColor = Common.Config.InvalidExtensionItemColor;
                        break;
                    case Elements.TextViewerText :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.TextViewerTextName");
                        if (isDefault)
                            elementColor = Color.Black;
                        else
                            elementColor = Common.Config.TextViewerTextColor;
                        break;
                    case Elements.HexViewerText :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.HexViewerTextName");
                        if (isDefault)
                            elementColor = Color.Black;
                        else
                            elementColor = Common.Config.HexViewerTextColor;
                        break;
                    case Elements.EMailDataViewerText :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.EMailDataViewerTextName");
                        if (isDefault)
                            elementColor = Color.Black;
                        else
                            elementColor = Common.Config.EMailDataViewerTextColor;
                        break;
                    case Elements.RtfDataViewerText :
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.RtfDataViewerTextName");
                        if (isDefault)
                            elementColor = Color.Black;
                        else
                            elementColor = Common.Config.RtfDataViewerTextColor;
                        break;
                    case Elements.NotAvailableItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.NotAvailableItemColorName");
                        if (isDefault)
                            elementColor = Color.DarkGray;
                        else
                            elementColor = Common.Config.NotAvailableItemColor;
                        break;
                    case Elements.NotExistItem:
                        elementName = Common.ResourceManager.GetHeader("ColorFontSettingsPage.NotExistItemColorName");
                        if (isDefault)
                            elementColor = Color.Red;
                        else
                            elementColor = Common.Config.NotExistItemColor;
                        break;
                }
            }

            /// <summary>
            /// ElementColumn binds to this by name. The column has AllowEditing false, so the grid
            /// only reads it.
            /// </summary>
            public String ElementName
            {
                get { return elementName; }
                set { elementName = value; }
            }
            /// <summary>
            /// ColorColumn binds to this by name through its ColorCell editor.
            /// </summary>
            public Color ElementColor
            {
                get { return elementColor; }
                set
                {
                    // Assigning the same color raises nothing, so reselecting the current color
                    // does not mark the element as changed.
                    if (value != elementColor)
                    {
                        // Update fires before the new value is stored. grid_Update only reads
                        // ElementType, so it does not depend on the order.
                        OnUpdate();
                        elementColor = value;
                    }
                }
            }
            public Elements ElementType
            {
                get { return elementType; }
            }

            /// <summary>
            /// Passes null as the EventArgs; handlers must not read it.
            /// </summary>
            void OnUpdate()
            {
                if (this.Update != null)
                    this.Update(this, null);
            }
        }
        //--------------------------------------------------------------------------
        public enum Elements
        {
            /// <summary>
            /// Enum.GetValues returns these in declaration order, so this order is the grid's row
            /// order. A new member also needs a case in the element constructor and in
            /// ApplyChanges, or its name and color stay unset and it is never saved.
            /// </summary>
            DefaultItem
            , DefaultBackground
            , IndexedItem
            , HashedItem
            , DeletedItem
            , MissingItem
            , AddedAfterIndexingItem
            , InvalidExtensionItem
            , TextViewerText
            , HexViewerText
            , EMailDataViewerText
            , RtfDataViewerText
            , EmbeddedEvidenceItem
            , CompressedItem
            , NotAvailableItem
            , NotExistItem
        }
        //--------------------------------------------------------------------------

        private TextCellStyle textCellStyleDisabled;

        /// <summary>
        /// Becomes true when the combo text moves away from the saved size, or when Default is
        /// pressed. It gates the font size write in ApplyChanges.
        /// </summary>
        private bool fontSizeChanged; //eif979

        static List<Elements> notP2cSkipList;
        static List<Elements> chatexSkipList;
        static List<Elements> jtagSkipList;
        static ColorFontSettingsPage()
        {
            chatexSkipList = new List<Elements>();            
            chatexSkipList.Add(Elements.IndexedItem);
            chatexSkipList.Add(Elements.DeletedItem);
            chatexSkipList.Add(Elements.AddedAfterIndexingItem);
            chatexSkipList.Add(Elements.InvalidExtensionItem);
            chatexSkipList.Add(Elements.EMailDataViewerText);
            chatexSkipList.Add(Elements.MissingItem);

            // Elements listed here never get a grid row. That leaves 10 of the 16 rows, and these
            // six Config colors are not touched by edits or by Default.
            notP2cSkipList = new List<Elements>();
            notP2cSkipList.Add(Elements.HashedItem);
            notP2cSkipList.Add(Elements.EmbeddedEvidenceItem);
            notP2cSkipList.Add(Elements.CompressedItem);
            notP2cSkipList.Add(Elements.NotAvailableItem);
            notP2cSkipList.Add(Elements.NotExistItem);
            notP2cSkipList.Add(Elements.RtfDataViewerText);

            jtagSkipList = new List<Elements>();
            jtagSkipList.Add(Elements.EMailDataViewerText);
            jtagSkipList.Add(Elements.EmbeddedEvidenceItem);
            jtagSkipList.Add(Elements.CompressedItem);
            jtagSkipList.Add(Elements.NotAvailableItem);
            jtagSkipList.Add(Elements.NotExistItem);
        }

        /// <summary>
        /// The list instance bound as the grid's DataSource. The Default button clears and refills
        /// this same list instead of replacing it, so the binding stays valid.
        /// </summary>
        List<ColorFontSettingsElement> sourceList = new List<ColorFontSettingsElement>();

        public ColorFontSettingsPage()
        {
            // Must run first because it creates gridView, the columns and the combo box used
            // below.
            this.InitializeComponent();

            // The designer leaves the headers and the label text as placeholders; the localized
            // strings are set here.
            ElementColumn.HeaderText = Common.ResourceManager.GetHeader("ColorFontSettingsPage.ElementHeader");
            ColorColumn.HeaderText = Common.ResourceManager.GetHeader("ColorFontSettingsPage.ColorHeader");
            labelFontSize.Text = Common.ResourceManager.GetHeader("ColorFontSettingsPage.FontSizeHeader");

            // The read-only style with the configured default font keeps the element-name cells
            // from being edited.
            textCellStyleDisabled = new TextCellStyle();
            textCellStyleDisabled.AllowEdit = false;
            textCellStyleDisabled.TextFont = Common.Config.DefaultFont;
            ElementColumn.CellStyles.AddRange(new CellStyle[] {textCellStyleDisabled });

            // Rows take their colors from the current Config values, not from the hard-coded
            // defaults.
            FillSourceList(false);

            foreach (FontSizeType fs in Enum.GetValues(typeof(FontSizeType)))
            {
                // Each combo entry is built by FontSizeToString, and StringToFontSize later parses
                // it back.
                comboBoxFontSize.Items.Add(FontSizeToString(fs));
            }
            // Selects the entry for the saved size. This runs before the TextChanged handler is
            // attached, so it does not set fontSizeChanged.
            comboBoxFontSize.Text = FontSizeToString(Common.Config.FontSize);

            // bind grid to DataSource
            ElementColumn.DataPropertyName = "ElementName";
            // The designer leaves DataPropertyName null, so the columns are bound to the element
            // properties by name here, before the DataSource is set.
            ColorColumn.DataPropertyName = "ElementColor";

            this.gridView.DataSource = sourceList;

            foreach (ColorFontSettingsElement el in this.sourceList)
            {
                // Only the elements created here are subscribed. Elements created later by the
                // Default button have no handler.
                el.Update += new System.EventHandler(this.grid_Update);
            }

            // Opening the editor as soon as a cell gets focus lets a single click start a color
            // edit.
            gridView.FocusedCellChanged += new Elegant.Grid.CellEventHandler(Grid_FocusedCellChanged);
            gridView.CellEditStarted += new Elegant.Grid.CellEventHandler(Grid_CellEditStarted);

            comboBoxFontSize.TextChanged += new System.EventHandler(comboBoxFontSize_TextChanged);
        }

        /// <summary>
        /// Element types whose color changed since the page opened. A type appears at most once
        /// when added by grid_Update; the Default button may add duplicates, which is harmless
        /// because ApplyChanges only tests membership and the count.
        /// </summary>
        List<Elements> changeList = new List<Elements>();

        /// <summary>
        /// Appends to sourceList without clearing it, so a caller that refills the list must clear
        /// it first.
        /// </summary>
        private void FillSourceList(bool isDefault)
        {
            foreach (Elements elEnum in Enum.GetValues(typeof(Elements)))
            {
                if (notP2cSkipList.Contains(elEnum))
                    continue;
                this.sourceList.Add(new ColorFontSettingsElement(elEnum, isDefault));
            }
        }



        //eif979--------------
        void comboBoxFontSize_TextChanged(object sender, System.EventArgs e)
        {
            // Only ever sets the flag and never clears it. Picking another size and then the saved
            // one again still leaves it true, so ApplyChanges writes the size.
            if (comboBoxFontSize.Text != FontSizeToString(Common.Config.FontSize))
                this.fontSizeChanged = true;
        }

        void Grid_FocusedCellChanged(object sender, Elegant.Grid.CellEventArgs e)
        {
            // Starts editing the newly focused cell straight away, so no extra click or key is
            // needed.
            this.gridView.EditFocusedCell();
        }

        void Grid_CellEditStarted(object sender, Elegant.Grid.CellEventArgs e)
        {
            Cell cell = e.Cell;
            // A cell with no bound value cannot be edited, so its edit is cancelled. The
            // combo-button step below still runs.
            if (null == cell.DataValue)
            {
                cell.CancelEdit();
            }
            System.Type ct = cell.GetType();
            // An exact type match; subclasses of ComboBoxCell do not get the pressed-button look.
            if (ct == typeof(ComboBoxCell))
            {
                ComboBoxCell cb = cell as ComboBoxCell;
                cb.RightButton.State = Elegant.Grid.ButtonState.Pressed;
            }
        }
        public override String Title
        {
            get
            {
                // The page caption is a localized header, so it follows the resource language.
                return Common.ResourceManager.GetHeader("ColorFontSettingsPage.Title");
            }
        }
        public override string IconName
        {
            // The key the settings dialog uses to look up this page's icon.
            get{return "Options.colors";}
        }

        private void grid_Update(Object sender, EventArgs e)
        {
            // Senders that are not ColorFontSettingsElement are ignored. IndexOf returns -1 when
            // absent, so each type is recorded once.
            ColorFontSettingsElement cfse = sender as ColorFontSettingsElement;
            if (cfse != null)
            {
                if (0 > this.changeList.IndexOf(cfse.ElementType))
                    this.changeList.Add(cfse.ElementType);
            }
        }

        private string FontSizeToString(FontSizeType val)
        {
            // "G" gives the member name and "d" the number. For a member named X with value 100
            // the result is "X(100%)". A value that is not a defined member shows its number in
            // both places.
            return Enum.Format(typeof(FontSizeType), val, "G") + "(" + Enum.Format(typeof(FontSizeType), val, "d") + "%)";
        }
        private FontSizeType StringToFontSize(string str)
        {
            // The text parsed is comboBoxFontSize.Text. For "X(100%)", pos is 1 and the name part
            // is "X". Text without '(' gives pos -1, and Substring then throws
            // ArgumentOutOfRangeException.
            int pos = comboBoxFontSize.Text.IndexOf('(');
            string convStr = comboBoxFontSize.Text.Substring(0, pos);
            // Enum.Parse also accepts a numeric name part such as "100", so entries formatted for
            // undefined values still parse.
            return (FontSizeType)Enum.Parse(typeof(FontSizeType), convStr);
        }

        public override void ApplyChanges()
        {
            // Walks the rows in the grid, not changeList, so skip-listed elements are never
            // written even if they appear in changeList.
            foreach (ColorFontSettingsElement cfse in this.sourceList)
            {
                // Rows whose type was never recorded keep their current Config value, even if the
                // row shows a different default color.
                if (0 <= this.changeList.IndexOf(cfse.ElementType))
                {
                    switch (cfse.ElementType)
                    {
                        //запись цветов
                        case Elements.DefaultItem:
                            Common.Config.DefaultItemColor = cfse.ElementColor;
                            break;
                        case Elements.DefaultBackground:
                            Common.Config.DefaultBackgroundColor = cfse.ElementColor;
                            break;
                        case Elements.IndexedItem:
                            Common.Config.IndexedItemColor = cfse.ElementColor;
                            break;
                        case Elements.HashedItem:
                            Common.Config.HashedItemColor = cfse.ElementColor;
                            break;
                        case Elements.DeletedItem:
                            Common.Config.DeletedItemColor = cfse.ElementColor;
                            break;
                        case Elements.EmbeddedEvidenceItem:
                            Common.Config.EmbeddedEvidenceItemColor = cfse.ElementColor;
                            break;
                        case Elements.MissingItem:
                            Common.Config.MissingItemColor = cfse.ElementColor;
                            break;
                        case Elements.CompressedItem:
                            Common.Config.CompressedItemColor = cfse.ElementColor;
                            break;
                        case Elements.AddedAfterIndexingItem:
                            Common.Config.AddedAfterIndexingItemColor = cfse.ElementColor;
                            break;
                        case Elements.InvalidExtensionItem:
                            Common.Config.InvalidExtensionItemColor = cfse.ElementColor;
                            break;
                        case Elements.TextViewerText:
                            Common.Config.TextViewerTextColor = cfse.ElementColor;
                            break;
                        case Elements.HexViewerText:
                            Common.Config.HexViewerTextColor = cfse.ElementColor;
                            break;
                        case Elements.EMailDataViewerText:
                            Common.Config.EMailDataViewerTextColor = cfse.ElementColor;
                            break;
                        case Elements.RtfDataViewerText:
                            Common.Config.RtfDataViewerTextColor = cfse.ElementColor;
                            break;
                        case Elements.NotAvailableItem:
                            Common.Config.NotAvailableItemColor = cfse.ElementColor;
                            break;

                        case Elements.NotExistItem:
                            Common.Config.NotExistItemColor = cfse.ElementColor;
                            break;
                    }
                }
            }

            //eif979 портировали
            if (this.fontSizeChanged)
            {
                // The size is stored before OnFontSizeOptionsChanged runs, so listeners see the
                // new value.
                Common.Config.FontSize = this.StringToFontSize(comboBoxFontSize.Text);
                Common.Config.OnFontSizeOptionsChanged();
            }

            // All color writes above finish before this single notification, and it fires only
            // when at least one color was recorded.
            if (this.changeList.Count > 0)
            {
                Common.Config.OnColorOptionsChanged();
            }
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            // Clears and refills the bound list rather than assigning a new one. The grid sees the
            // new rows after ResetBinding below.
            this.sourceList.Clear();
            // The new elements hold hard-coded colors, not Config values, and are not subscribed
            // to Update.
            FillSourceList(true);

            // Marks every shown type as changed. Because of this, later edits to the unsubscribed
            // new elements are still saved by ApplyChanges.
            foreach (ColorFontSettingsElement el in this.sourceList)
            {
                this.changeList.Add(el.ElementType);
            }

            this.fontSizeChanged = true;
            // Casts 100 to FontSizeType, so the text shows that member's name, or "100(100%)" if
            // no member has the value 100. TextChanged may also set fontSizeChanged, which is
            // already true here.
            comboBoxFontSize.Text = FontSizeToString((FontSizeType)100);

            // Forces the grid to reread the refilled list so the default colors appear.
            gridView.ResetBinding();
        }


    }
}
