/*
 * Names the viewer control that raised a focus, selection or text-change notification, as passed
 * to the ViewerFocusChange, ViewerItemSelected and ViewerTextChange delegates.
 */
namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public enum SelectViewerMenu
    {
        Hex,
        Text,
        EmailControl,
        EmailRichBox,
        LogControl,
        BookmarkControl,
        HashControl,
        HashTableControl,
        SearchResultsControl,
        GridViewControl,
        PropertiesControl,
        ChatRichBox,
        IERichBox,
        FileViewerRichBox,
        RegistryRichBox,
        OLEPropertyViewControl,
        ExtractedText,
    }
}
