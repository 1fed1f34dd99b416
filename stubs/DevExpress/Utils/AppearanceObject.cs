// Stand-in for DevExpress.Utils.AppearanceObject (DevExpress WinForms): a plain holder of the colours, font,
// image and text options of a control; the owning control is told of each change and applies it.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private readonly Action changed;
        private Color backColor, backColor2, borderColor, foreColor;
        private Font font;
        private Image image;

        internal AppearanceObject(Action changed)
        {
            this.changed = changed;
            Options = new AppearanceOptions(changed);
            TextOptions = new TextOptions(changed);
        }

        public Color BackColor { get { return backColor; } set { backColor = value; changed?.Invoke(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; changed?.Invoke(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; changed?.Invoke(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; changed?.Invoke(); } }
        public Font Font { get { return font; } set { font = value; changed?.Invoke(); } }
        public Image Image { get { return image; } set { image = value; changed?.Invoke(); } }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
    }

    /// <summary>Which of the appearance's values are applied (a colour set in the designer also sets its flag).</summary>
    public class AppearanceOptions
    {
        private readonly Action changed;
        private bool useBackColor, useBorderColor, useForeColor;

        internal AppearanceOptions(Action changed) { this.changed = changed; }

        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; changed?.Invoke(); } }
        public bool UseBorderColor { get { return useBorderColor; } set { useBorderColor = value; changed?.Invoke(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; changed?.Invoke(); } }
    }

    public class TextOptions
    {
        private readonly Action changed;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal TextOptions(Action changed) { this.changed = changed; }

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; changed?.Invoke(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; changed?.Invoke(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; changed?.Invoke(); } }

        /// <summary>The WinForms alignment for these options (Default is top-left).</summary>
        internal ContentAlignment ToContentAlignment()
        {
            int col = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int row = vAlignment == VertAlignment.Center ? 1 : vAlignment == VertAlignment.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }
}
