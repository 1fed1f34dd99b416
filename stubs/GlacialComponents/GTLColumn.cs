// Stand-in for the GlacialTreeList column (GlacialTreeList): whether the tree's column shows check boxes,
// and of which kind.
namespace GlacialComponents.Controls.GlacialTreeList
{
    public class GTLColumn
    {
        public bool CheckBoxes { get; set; }
        public GTLCheckBoxTypes CheckBoxStyle { get; set; }
    }
}
