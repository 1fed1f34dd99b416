using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search
{
    /// <summary>
    /// Each search tab reports one of these types through ISearchTab.TabType.
    /// </summary>
    public enum SearchTabType 
    { 
        Common,
        SearchArea,
        FileSystem,
        EmailDatabases,
        Chats,
        BrowserData,
        RegistryData,
    }

    /// <summary>
    /// Notify that a param has changed on the tab
    /// </summary>
    /// <param name="caller">The tab calling the event</param>
    /// <param name="e">Not much yet but will enable row controls to reflect changes made elsewhere</param>
    public delegate void ParamChangedDelegate( object caller, OnParamChangedEventArgs e );

    /// <summary>
    /// An Enter key was pressed
    /// </summary>
    public delegate void EnterPressedDelegate();

    /// <summary>
    /// A search tab reads and writes its part of a shared SearchInfo.
    /// </summary>
    public interface ISearchTab
    {
        event ParamChangedDelegate ParamChanged;
        event EnterPressedDelegate EnterPressed;

        string TabName { get; }
        SearchTabType TabType { get; }
        /// <summary>
        /// When supressWarnings is true the check runs without warning the user.
        /// </summary>
        bool IsDataValid( bool supressWarnings );

        void Setup( ISearchProcessor si );
        
        /// <summary>
        /// Passed by ref so the tab can fill in the caller's object or replace it.
        /// </summary>
        void GetData( ref SearchInfo si );
        void SetData( SearchInfo si );
        
        bool HasChanges();
        /// <summary>
        /// This overload compares against the given info, and since it is ref it can also change
        /// it.
        /// </summary>
        bool HasChanges( ref SearchInfo si );

        System.Type SearchParamType { get; }
    }
}
