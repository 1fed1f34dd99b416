namespace P2CModel.Utils
{
    /// <summary>
    /// Formats field values for the property grid.
    /// </summary>
    public static class FieldUtil
    {
        public static string FormatBool(bool value)
        {
            return P2CModel.Model.Model.MainModel.ResourceManager.GetHeader(value ? "Yes" : "No");
        }
    }
}
