// Stand-in for SourceGrid.Cells (SourceGrid grid library): a virtual cell gives the view that draws
// it; a view (Views.Cell) prepares itself for a position and draws background, text and border;
// Controllers.Resizable lets the user drag header edges to size rows and columns.
using System.Collections.Generic;
using System.Drawing;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace SourceGrid.Cells
{
    public interface ICellVirtual
    {
        Views.IView View { get; }
    }
}

namespace SourceGrid.Cells.Virtual
{
    public abstract class CellVirtual : ICellVirtual
    {
        public abstract Views.IView View { get; }
    }
}

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        void DrawCell(CellContext context, GraphicsCache graphics, RectangleF area);
    }

    public class Cell : IView
    {
        public IVisualElement Background { get; set; }
        public IBorder Border { get; set; }
        public TextGDI ElementText { get; } = new TextGDI();

        public Font Font
        {
            get { return ElementText.Font; }
            set { ElementText.Font = value; }
        }

        public TrimmingMode TrimmingMode
        {
            get { return ElementText.StringFormat.Trimming == StringTrimming.None ? TrimmingMode.None : ElementText.StringFormat.Trimming == StringTrimming.Character ? TrimmingMode.Char : TrimmingMode.Word; }
            set { ElementText.StringFormat.Trimming = value == TrimmingMode.Char ? StringTrimming.Character : value == TrimmingMode.Word ? StringTrimming.Word : StringTrimming.None; }
        }

        public void DrawCell(CellContext context, GraphicsCache graphics, RectangleF area)
        {
            PrepareView(context);
            OnDraw(graphics, area);
        }

        protected virtual void PrepareView(CellContext context) { }

        protected virtual void OnDraw(GraphicsCache graphics, RectangleF area)
        {
            if (Background != null)
                Background.Draw(graphics, area);
            OnDrawContent(graphics, area);
            if (Border != null)
                Border.Draw(graphics, area);
        }

        protected virtual void OnDrawContent(GraphicsCache graphics, RectangleF area)
        {
            ElementText.Draw(graphics, area);
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    public class Resizable
    {
        public Resizable(CellResizeMode resizeMode) { ResizeMode = resizeMode; }
        public CellResizeMode ResizeMode { get; private set; }
    }

    public class ControllerContainer
    {
        internal readonly List<Resizable> Resizers = new List<Resizable>();
        public void AddController(Resizable controller) { Resizers.Add(controller); }
    }
}
