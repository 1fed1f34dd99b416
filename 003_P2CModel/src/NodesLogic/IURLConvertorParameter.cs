namespace P2CModel.NodesLogic
{
    /// <summary>
    /// A parameter handed to the URL convertors; they tell the kinds apart by type.
    /// </summary>
    public interface IURLConvertorParameter
    {
    }
}
