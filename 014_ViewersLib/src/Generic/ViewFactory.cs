/*
 * Chooses a viewer control for a document, in two steps. GetDetectedViewerType maps an integer
 * detection ID to a ViewerType through detectMap. CreateView then builds the control for that
 * ViewerType. The static constructor fills both lookup tables before either method runs.
 */
using System;
using System.Collections.Generic;
using ViewersLib.Controls.ImageCtl;
using ViewersLib.Controls.PdfCtl;
using ViewersLib.Controls.RtfModernCtl;
using ViewersLib.Controls.DocCtl;
using ViewersLib.Controls.HtmlCtl;
using ViewersLib.Controls.Spreadsheet;

namespace ViewersLib.Generic
{
    public static class ViewFactory
    {
        public const int RtfDetectID = 1426;
        public const int MsWordDetectID = 1691;
        public const int MsWord97DetectID = 1692;
        public const int MsExcelDetectID = 1693;
        public const int PdfDetectID = 1351;
        public const int MsWordXmlDetectID = 1840;
        public const int MsExcelXmlDetectID = 1839;
        public const int OOOdtDetectID = 1704;

        /// <summary>
        /// Detection IDs that all map to ViewerType.Image.
        /// </summary>
        private static int[] images_types = new int[] { 895, 877, 966, 1832, 967, 875, 873, 874, 1226, 1189 };

        private static int[] html_type = new int[] { 1461, 1456 };

        private static Dictionary<ViewerType, Type> viewersTypeMap = new Dictionary<ViewerType,Type>();
        private static Dictionary<int, ViewerType> detectMap = new Dictionary<int,ViewerType>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every detection ID across the constants and
        /// the two arrays must be distinct, or type initialisation fails.
        /// </summary>
        static ViewFactory()
        {
            viewersTypeMap.Add(ViewerType.Pdf, typeof(PdfControl));
            viewersTypeMap.Add(ViewerType.Image, typeof(ImageViewControl));
            viewersTypeMap.Add(ViewerType.Html, typeof(HTMLControl));
            viewersTypeMap.Add(ViewerType.Rtf, typeof(ModernRichTextBox));
            viewersTypeMap.Add(ViewerType.MsWord, typeof(DocControl));
            viewersTypeMap.Add(ViewerType.MsWordXml, typeof(DocxControl));
            viewersTypeMap.Add(ViewerType.OOOdt, typeof(OdtControl));
            detectMap.Add(RtfDetectID, ViewerType.Rtf);
            detectMap.Add(MsWordDetectID, ViewerType.MsWord);
            detectMap.Add(MsWord97DetectID, ViewerType.MsWord);
            detectMap.Add(MsExcelDetectID, ViewerType.MsExcel);
            detectMap.Add(PdfDetectID, ViewerType.Pdf);
            detectMap.Add(MsWordXmlDetectID, ViewerType.MsWordXml);
            detectMap.Add(MsExcelXmlDetectID, ViewerType.MsExcelXml);
            detectMap.Add(OOOdtDetectID, ViewerType.OOOdt);
            foreach (int val in images_types)
            {
                detectMap.Add(val, ViewerType.Image);
            }
            foreach (int val in html_type)
            {
                detectMap.Add(val, ViewerType.Html);
            }
        }

        public static IViewer CreateView(ViewerType viewType)
        {
            IViewer viewer = null;

            switch (viewType)
            {
                // Spreadsheet types are built directly because SpreadsheetControl takes the viewer
                // type as a constructor argument; the other types are created through
                // viewersTypeMap with a parameterless constructor.
                case ViewerType.MsExcel:
                case ViewerType.MsExcelXml:
                    viewer = new SpreadsheetControl(viewType);
                    break;
                default:
                    {
                        Type type = null;
                        if (!viewersTypeMap.TryGetValue(viewType, out type))
                        {
                            // ViewerTypes that are neither spreadsheet types nor in
                            // viewersTypeMap, such as MsExcel's absent neighbours or None, end up
                            // here.
                            throw new NotImplementedException("Unknown viewer type " + viewType.ToString());
                        }
                        // The mapped type must implement IViewer, or the cast throws
                        // InvalidCastException.
                        viewer = (IViewer)Activator.CreateInstance(type);
                    }
                    break;
            }

            return viewer;
        }

        public static ViewerType GetDetectedViewerType(int type)
        {
            ViewerType result = ViewerType.None;
            // When the ID is not in detectMap, TryGetValue writes default(ViewerType) into result,
            // so that zero value is what the method returns.
            detectMap.TryGetValue(type, out result);
            return result;
        }
    }
}
