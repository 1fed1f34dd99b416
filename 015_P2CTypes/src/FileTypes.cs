using System;
using System.Collections.Generic;

namespace P2CTypes
{
    /// <summary>
    /// Типы файлов
    /// </summary>
    public class FileTypes
    {
        /// <summary>
        /// Идентификатор RTF-файла детектед
        /// </summary>
        public const int RtfDetectID = 1426;

        /// <summary>
        /// Идентификатор файла MS Word детектед
        /// </summary>
        public const int MsWordDetectID = 1691;

        /// <summary>
        /// Идентификатор файла MS Excel детектед
        /// </summary>
        public const int MsExcelDetectID = 1693;

        /// <summary>
        /// Идентификатор pdf - детектед
        /// </summary>
        public const int PdfDetectID = 1351;

        /// <summary>
        /// Идентикатор MsWord2007doc
        /// </summary>
        public const int MsWordXmlDetectID = 1840;

        /// <summary>
        /// Идентификатор MsExcel2007XLSX
        /// </summary>
        public const int MsExcelXmlDetectID = 1839;

        /// <summary>
        /// Идентификатор OpenOfficeOdt
        /// </summary>
        public const int OOOdtDetectID = 1704;

        /// <summary>
        /// Идентификатор MSI установочный файл
        /// </summary>
        public const int MSIDetectID = 1793;

        /// <summary>
        /// Идентификатор Microsoft Cabinet
        /// </summary>
        public const int CABDetectID = 1219;

        /// <summary>
        /// Идентификатор Microsoft Windows Help File
        /// </summary>
        public const int CHMDetectID = 1217;

        // IDX numbers of selected plugins

        /// <summary>
        /// NTFS
        /// </summary>
        public const int NTFS_Plagin = 1778;

        /// <summary>
        /// FAT12
        /// </summary>
        public const int FAT_12_Plagin = 1779;

        /// <summary>
        /// FAT16
        /// </summary>
        public const int FAT_16_Plagin = 1780;

        /// <summary>
        /// FAT32
        /// </summary>
        public const int FAT_32_Plagin = 1781;

        /// <summary>
        /// FATX
        /// </summary>
        public const int FATX_Plugin = 1791;

        /// <summary>
        /// STFS file system - Xenon
        /// </summary>
        public const int STFS_Plugin = 1801;

        /// <summary>
        /// EXT 2/3 0
        /// </summary>
        public const int EXT_0_Plagin = 1807;

        /// <summary>
        /// EXT 2/3 1
        /// </summary>
        public const int EXT_1_Plagin = 1808;

        /// <summary>
        /// HFS
        /// </summary>
        public const int HFS_Plagin = 1039;

        /// <summary>
        /// HFSX
        /// </summary>
        public const int HFSX_Plagin = 1831;



        /// <summary>
        /// Коллекция типов файлов
        /// </summary>
        static List<FileType> collection = new List<FileType>();

        /// <summary>
        /// Все интервалы, составленные из различных типов
        /// </summary>
        static List<FileInterval> intervals = new List<FileInterval>();
        /// <summary>
        /// Stays null until SetNewIndexes runs, so ConvertToOld fails before that call.
        /// </summary>
        static List<FileInterval> intervalsNew = null;

        /// <summary>
        /// Запрещенные типы
        /// </summary>
        static int[] forbiddenTypes = new int[] { 1690, 1222 };

        /// <summary>
        /// Типы файлов с графическими объекта изображений
        /// </summary>
        static int[] images_types = new int[] { 895, 877, 966, 967, 968, 875, 874, 873, 1226, 1189, 1745, 922, 923, 1770, 1393, 859, 860, 861, 1832 };

        /// <summary>
        /// Типы файлов с HTML
        /// </summary>
        static int[] html_type = new int[] { 1461, 1456 };


        #region Dictionaries

        public static readonly Dictionary<int, object> ForbiddenTypesMap;

        public static readonly Dictionary<int, object> ImagesTypesMap;

        public static readonly Dictionary<int, object> HtmlTypesMap;
         
        /// <summary>
        /// типы со вложенными файлами, которые не нужно индексировать, чтобы не затупить изза большого числа мелких файлов (напр .dll, .lib, .ocx и т.д.)
        /// </summary>
        public static readonly Dictionary<Int32, String> SkippedInIndexTypes;

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        static FileTypes()
        {
            #region Forbidden types, images_types, html_type

            // map of forbidden types
            ForbiddenTypesMap = new Dictionary<int, object>();
            // Dictionary.Add throws on a repeated key, so each list must hold no duplicate codes.
            foreach(int type in forbiddenTypes)
            {
                ForbiddenTypesMap.Add(type, null);
            }

            // map of images types
            ImagesTypesMap = new Dictionary<int, object>();
            foreach (int type in images_types)
            {
                ImagesTypesMap.Add(type, null);
            }

            // map of html type
            HtmlTypesMap = new Dictionary<int, object>();
            foreach (int type in html_type)
            {
                HtmlTypesMap.Add(type, null);
            }
            #endregion

            #region SkippedInIndexTypes

            // список исключений для индексации контента виртуальной файловой системы по причине отказа от 
            // поиска файлов типов, от которых не ожидается подключения в виде вложения
            SkippedInIndexTypes = new Dictionary<Int32, String>();
            // Keyed by the detect codes above; the values are the file extensions for those types.
            SkippedInIndexTypes.Add(MSIDetectID, ".msi");
            SkippedInIndexTypes.Add(CABDetectID, ".cab");
            SkippedInIndexTypes.Add(CHMDetectID, ".chm");
            #endregion
        }

        /// <summary>
        /// Выделяет указанные типы файлов. Все непопавшие под заданный тип  типизируются как неопределенные файлы
        /// </summary>
        public static void SetUnknownFileType(String name, int startSearch, int endSearch)
        {
            // Reads intervals[0], so at least one type must already be registered and checked; an
            // empty list throws here.
            if (intervals[0].Start < startSearch)
            { throw new Exception("Bad begining search"); }
            // The search range must cover every known interval, or the gaps below would fall
            // outside it.
            if (intervals[intervals.Count - 1].End > endSearch)
            { throw new Exception("Bad ending search"); }

            // Collects the gaps between the sorted known intervals as flat start/end pairs in
            // FileType's format.
            List<int> borders = new List<int>();

            if (intervals[0].Start > startSearch)
            {
                borders.Add(startSearch);
                borders.Add((intervals[0].Start - 1));
            }

            for (int i = 0; i < intervals.Count - 1; i++)
            {
                // Adjacent intervals such as [10;12] and [13;15] leave no gap and add nothing.
                if (intervals[i].End + 1 < intervals[i + 1].Start)
                {
                    borders.Add(intervals[i].End + 1);
                    borders.Add(intervals[i + 1].Start - 1);
                }
            }

            if (intervals[intervals.Count-1].End < endSearch)
            {
                borders.Add((intervals[intervals.Count - 1].End + 1));
                borders.Add(endSearch);
            }

            // If there are no gaps the new type has no intervals and size 0.
            collection.Add(new FileType(name, borders.ToArray()));

            // Rebuilds and re-sorts the global list so it includes the new unknown intervals.
            CheckIntesection();
        }

        public static int CompareFileIntervals(FileInterval fi1, FileInterval fi2)
        {
            // Subtraction is used as the comparison; it relies on starts being far enough apart
            // not to overflow.
            return fi1.Start - fi2.Start;
        }

        public static int CompareFileIntervalsNew(FileInterval fi1, FileInterval fi2)
        {
            // Sorting by new index is only meaningful once every interval has been assigned one.
            if (fi1.StartNew == -1 || fi2.StartNew == -1)
            {
                throw new Exception("Some intervals not defined");
            }

            return fi1.StartNew - fi2.StartNew;
        }

        private static void CheckIntesection()
        {
            // The list is rebuilt from all types each time, so repeated calls do not accumulate
            // entries.
            intervals.Clear();
            foreach(FileType tmpFileType in collection)
            {
                intervals.AddRange(tmpFileType.FileIntervals);
            }

            foreach (FileInterval tmpInterval1 in intervals)
            {
                foreach (FileInterval tmpInterval2 in intervals)
                {
                    if (tmpInterval1 != tmpInterval2)
                    {
                        // Checking both ends of each interval against the other, in both orders of
                        // the pair, catches partial overlap and one interval inside another.
                        if (tmpInterval1.Contains(tmpInterval2.Start) || tmpInterval1.Contains(tmpInterval2.End))
                        {
                            throw new Exception(string.Format("Intervals {0} and {1} are intersecting !", tmpInterval1, tmpInterval2));
                        }
                    }
                }
            }

            // Later code relies on this order: it reads the first and last entries as the lowest
            // and highest borders.
            intervals.Sort(CompareFileIntervals);
        }

        /// <summary>
        ///  Устанавливаем новые индексы для всех типов файлов
        /// </summary>
        public static void SetNewIndexes(int startIndex)
        {
            int tmpStart = startIndex;
            // Types are packed in registration order, so with startIndex 0 a type of size 5 takes
            // 0..4 and the next starts at 5.
            foreach(FileType type in collection)
            {
                type.SetNew(tmpStart);
                tmpStart += type.Size;
            }

            // A copy, so sorting by new index leaves the old-order list untouched.
            intervalsNew = new List<FileInterval>(intervals);
            intervalsNew.Sort(CompareFileIntervalsNew);
        }

        public static int ConvertToNew(int type)
        { 
            // Only codes below the lowest border throw; codes in gaps or above the last interval
            // return -1.
            if (intervals[0].Start>type)
            {throw new Exception("Type is beyong interval: "+type);}

            foreach (FileInterval tmpInterval in intervals)
            {
                if (tmpInterval.Contains(type))
                {
                    return tmpInterval.ConvertToNew(type);
                }
            }

            return -1;
        }


        /// <summary>
        ///  конвертируем
        /// </summary>
        public static int ConvertToOld(int type)
        {
            // As in ConvertToNew, only values below the first new index throw; others not found
            // return -1.
            if (intervalsNew[0].StartNew > type)
            { throw new Exception("Type is beyong interval: " + type); }

            foreach (FileInterval tmpInterval in intervalsNew)
            {
                if (tmpInterval.ContainsNew(type))
                {
                    return tmpInterval.ConvertToOld(type);
                }
            }

            return -1;
        }
    }
}
