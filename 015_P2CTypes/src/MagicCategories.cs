using System;
using System.Collections.Generic;

namespace P2CTypes
{
    /// <summary>
    /// Определяем типы категорий root-папок
    /// </summary>
    public enum DetectCategoryType
    {
        // НЕ МЕНЯТЬ НИЖЕ ЧТО-НИБУДЬ установленным порядком !!!!!

        /// <summary>
        /// неопределенная категория корневых папок
        /// </summary>
        mgc_Unknown,
        /// <summary>
        /// сжатые файлы
        /// </summary>
        mgc_Compressed,
        /// <summary>
        /// БД
        /// </summary>
        mgc_Databases,
        /// <summary>
        /// документы
        /// </summary>
        mgc_Documents,
        /// <summary>
        /// Эл. почта
        /// </summary>
        mgc_Email,
        /// <summary>
        /// Экзешники
        /// </summary>
        mgc_Executable,
        /// <summary>
        /// графика
        /// </summary>
        mgc_Graphics,
        /// <summary>
        /// Мультимедиа
        /// </summary>
        mgc_Multimedia,
        /// <summary>
        /// электронные таблицы
        /// </summary>
        mgc_Spreadsheets,
        /// <summary>
        /// плоский текст
        /// </summary>
        mgc_Text,
        /// <summary>
        /// XML
        /// </summary>
        mgc_XML,
        /// <summary>
        /// Чаты
        /// </summary>
        mgc_Chats,
        /// <summary>
        /// Зашифрованные  данные
        /// </summary>
        mgc_Encrypted,
        /// <summary>
        /// чистые файлы
        /// </summary>
        mgc_Clean,
        /// <summary>
        /// подозрительные файлы (активные компоненты из сети, с флэшек)
        /// </summary>
        mgc_Suspected,
        /// <summary>
        /// Подозрительные файлы  (активные компоненты исполняемых файлов)
        /// </summary>
        mgc_VerySuspected,
        /// <summary>
        /// финансовые папки (папки 1с)
        /// </summary>
        mgc_FinancialFiles,
        /// <summary>
        /// игровые консоли (последняя категория, НЕ ПЕРЕКРЫВАТЬ кодами иных категорий)
        /// </summary>
        mgc_GameConsoleFiles,
        /// <summary>
        /// каталоги результатов индексации - НЕ ПЕРЕКРЫВАТЬ кодами иных категорий
        /// </summary>
        mgc_IaResults = 1000,
        /// <summary>
        /// Неразмеченные области, например, неопознанная FAT, отрезанная верхушка NTFS
        /// </summary>
        mgc_Unallocated,

        // The names the reports, the search area and the report wizard use for the same categories,
        // and the categories they add.
        Unknown = mgc_Unknown, Other = mgc_Unknown,
        Archive = mgc_Compressed, Archives = mgc_Compressed,
        Database = mgc_Databases, Databases = mgc_Databases,
        Office = mgc_Documents,
        Email = mgc_Email, Mail = mgc_Email,
        Program = mgc_Executable, Applications = mgc_Executable,
        Image = mgc_Graphics, Images = mgc_Graphics, Graphics = mgc_Graphics,
        Audio = mgc_Multimedia, Sounds = mgc_Multimedia,
        Text = mgc_Text, TextString = mgc_Text,
        Chat = mgc_Chats,
        Specific = mgc_GameConsoleFiles, Games = mgc_GameConsoleFiles,
        Unallocated = mgc_Unallocated,
        Video = 1100, EDrivers, Libraries, WebPages, Registry, Regedit = Registry, Internet, Flash,
        Accessibility, OperatingSystems, Outlook, SQLiteDB, PhysicalStore, EDiscovery, Storage, NTFS_System_Files,

    };

    /// <summary>
    /// Maps each sorting category to its resource key.
    /// </summary>
    public class MagicCategories
    {
        /// <summary>
        /// Matches the 18 consecutive members from mgc_Unknown through mgc_GameConsoleFiles; the
        /// values from 1000 up are not counted.
        /// </summary>
        private const int maxNativeCategories = 18;

        private static Dictionary<DetectCategoryType, String> categories;

        static MagicCategories()
        {
            // Every member below 1000 gets a key here; mgc_IaResults and mgc_Unallocated get none.
            categories = new Dictionary<DetectCategoryType,string>();

            // засовываем все категории
            categories.Add(DetectCategoryType.mgc_Documents,    "SortedFiles.documents");
            categories.Add(DetectCategoryType.mgc_Email,        "SortedFiles.email");
            categories.Add(DetectCategoryType.mgc_Chats,        "SortedFiles.chats");
            categories.Add(DetectCategoryType.mgc_Spreadsheets, "SortedFiles.spreadsheets");
            categories.Add(DetectCategoryType.mgc_Graphics,     "SortedFiles.graphics");
            categories.Add(DetectCategoryType.mgc_Databases,    "SortedFiles.databases");
            categories.Add(DetectCategoryType.mgc_Executable,   "SortedFiles.executable");
            categories.Add(DetectCategoryType.mgc_Compressed,   "SortedFiles.compressed");
            categories.Add(DetectCategoryType.mgc_Multimedia,   "SortedFiles.multimedia");
            categories.Add(DetectCategoryType.mgc_Text,         "SortedFiles.text");
            categories.Add(DetectCategoryType.mgc_XML,          "SortedFiles.xml");
            categories.Add(DetectCategoryType.mgc_Clean,        "SortedFiles.low-suspect");
            categories.Add(DetectCategoryType.mgc_Suspected,    "SortedFiles.suspect");
            categories.Add(DetectCategoryType.mgc_VerySuspected,"SortedFiles.highly-suspect");
            categories.Add(DetectCategoryType.mgc_Encrypted,    "SortedFiles.encrypted");
            categories.Add(DetectCategoryType.mgc_FinancialFiles,"SortedFiles.financial");
            categories.Add(DetectCategoryType.mgc_GameConsoleFiles,"SortedFiles.console-data");
            categories.Add(DetectCategoryType.mgc_Unknown,      "SortedFiles.unknown");
           
        }

        public static IEnumerable<KeyValuePair<DetectCategoryType, String>> Categories
        {
            // Exposed as a sequence so callers cannot change the map; the order of entries is not
            // promised.
            get { return categories; }
        }

        public static int MaxNativeCategories
        {
            get { return MagicCategories.maxNativeCategories; }
        }
    }
}
