/*
 * Describes the checked and visible states of viewer tool buttons; file viewer, email and
 * thumbnail checked states are read-only here.
 */
namespace CommanderControlLib.EventProcessors
{
    public interface IToolButtonValues
    {
        bool HexChecked { get; set; }
        bool TextChecked { get; set; }
        bool FileViewerChecked { get; }
        bool FileViewerVisible { get; set; }
        bool EmailChecked { get; }
        bool ThumbnailsChecked { get; }
        bool ThumbnailsVisible { get; set; }
    }
}
