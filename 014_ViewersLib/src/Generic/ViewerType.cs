namespace ViewersLib.Generic
{
    /// <summary>
    /// Viewer kinds. None is zero, the value GetDetectedViewerType gives on a miss; MsExcel (5)
    /// and MsExcelXml (8) are passed on as the native workbook type codes.
    /// </summary>
    public enum ViewerType
    {
        None = 0,
        Pdf = 1,
        Image = 2,
        Html = 3,
        Rtf = 4,
        MsExcel = 5,
        MsWord = 6,
        MsWordXml = 7,
        MsExcelXml = 8,
        OOOdt = 9
    }
}
