using System;
using System.Collections.Generic;

namespace P2CTypes
{
    /// <summary>
    /// Тип файла
    /// </summary>
    public class FileType
    {
        /// <summary>
        /// Имя типа файла
        /// </summary>
        private string name;

        /// <summary>
        /// Список интервалов описывающих тип
        /// </summary>
        private int[] intervals;

        /// <summary>
        /// Общий размер всех интервалов
        /// </summary>
        private int size = 0;

        /// <summary>
        /// Начальный индекс нового номера
        /// </summary>
        private int startNew;

        /// <summary>
        /// Список объектов FileInterval, описывающих интервалы
        /// </summary>
        private List<FileInterval> fileIntervals = new List<FileInterval>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя типа</param>
        /// <param name="intervals">Список интервалов</param>
        public FileType(string name, int[] intervals)
        {
            this.name = name;
            this.intervals = intervals;

            // Intervals come as flat start/end pairs, so an odd length leaves one border without
            // its partner.
            if ((this.intervals.Length % 2) != 0)
            {
                throw new Exception("Wrong intervals array size");
            }

            for (int i = 0; i < intervals.Length; i+= 2)
            {
                // Each pair is checked by FileInterval, which throws if start is greater than end.
                FileInterval tmpFileInterval = new FileInterval(this, intervals[i], intervals[i + 1]);
                this.fileIntervals.Add(tmpFileInterval);

                this.size += tmpFileInterval.Size;
            }
        }

        /// <summary>
        /// Начальный индекс нового типа файла
        /// </summary>
        public void SetNew(int startNew)
        {
            // Intervals are numbered in the order they were given, not sorted by start, and are
            // packed end to end from startNew.
            this.startNew = startNew;

            int startNewTmp = startNew;
            foreach (FileInterval tmpInterval in fileIntervals)
            {
                tmpInterval.SetNew(startNewTmp);
                // Two intervals [10;12] and [20;21] with startNew 100 become [100;102] and
                // [103;104].
                startNewTmp += tmpInterval.Size;
            }
        }

        /// <summary>
        /// Имя типа
        /// </summary>
        public String Name
        {
            get { return name; }
        }

        /// <summary>
        /// Массив интервалов
        /// </summary>
        public int[] Intervals
        {
            get { return intervals; }
        }

        /// <summary>
        /// Интервалы как массив элементов FileInterval
        /// </summary>
        public List<FileInterval> FileIntervals
        {
            get { return fileIntervals; }
        }

        /// <summary>
        /// Размер
        /// </summary>
        public int Size
        {
            get { return size; }
        }

        public int StartNew
        {
            get { return startNew; }
        }

        public int EndNew
        {
            // Inclusive end of the packed range; with startNew 100 and size 5 this is 104.
            get { return (startNew + size - 1); }
        }
    }
}
