// Stand-in for GlacialComponents.Controls.GlacialTreeList.GTLCheckBoxTypes (GlacialTreeList): the kind of
// check box a column shows.
namespace GlacialComponents.Controls.GlacialTreeList
{
    public enum GTLCheckBoxTypes { TriStateCheckBoxes }
}
