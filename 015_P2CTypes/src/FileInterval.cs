/*
 * Holds a closed integer range [start; end] that belongs to a FileType, together with a second
 * range of the same length placed by SetNew, so values can be moved between the two ranges by a
 * fixed offset. The constructor rejects a start above the end. The new range is -1 to -1 until
 * SetNew is called, so SetNew has to run before the New members or the conversions give useful
 * results.
 */
using System;

namespace P2CTypes
{
    /// <summary>
    /// Интервал целочисленных значений
    /// </summary>
    public class FileInterval
    {
        /// <summary>
        /// Описываемый тип файла
        /// </summary>
        private FileType fileType;

        /// <summary>
        /// Начало интервала
        /// </summary>
        private int start;

        /// <summary>
        /// END - Конец интервала
        /// </summary>
        private int end;

        /// <summary>
        /// Начало нового индекса
        /// </summary>
        private int startNew = -1;

        /// <summary>
        /// Конец нового индекса
        /// </summary>
        private int endNew = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fileType">Описываемый тип файла</param>
        /// <param name="start">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        public FileInterval(FileType fileType, int start, int end)
        {
            this.fileType = fileType;
            this.start = start;
            this.end = end;

            // Equal borders are allowed, so [5;5] is a one-value interval of Size 1.
            if (this.start > this.end)
            {
                throw new Exception(string.Format("Wrong interval borders : {0} and {1}", start, end));
            }
        }

        /// <summary>
        /// Определяет, содержит ли интервал значение type
        /// </summary>
        /// <param name="type">Проверяемое значение</param>
        public bool Contains(int type)
        {
            return (start <= type) && (type <= end);
        }

        public bool ContainsNew(int type)
        {
            // Before SetNew both new borders are -1, so only -1 matches.
            return (startNew <= type) && (type <= endNew);
        }

        public int Size
        {
            // Both borders are inclusive, so [10;14] has a size of 5.
            get { return (end - start + 1); }
        }

        public FileType FileType
        {
            get { return fileType; }
        }

        public int Start
        {
            get { return start; }
        }

        public int End
        {
            get { return end; }
        }

        public int StartNew
        {
            get { return startNew; }
        }

        public int EndNew
        {
            get { return endNew; }
        }

        public void SetNew(int startNew)
        {
            this.startNew = startNew;
            // The new interval keeps the old length: old [10;14] with SetNew(100) gives [100;104].
            this.endNew = startNew + (end - start);
        }

        public int ConvertToNew(int type)
        {
            if (!Contains(type))
            {
                throw new Exception(string.Format("Wrong interval {0} for type {1}", this.ToString(), type));
            }

            // Shifts by the offset between the two starts: with [10;14] mapped to [100;104], type
            // 12 becomes 100 + 12 - 10 = 102.
            return (startNew + type - start);
        }

        public int ConvertToOld(int type)
        {
            if (!ContainsNew(type))
            {
                throw new Exception(string.Format("Wrong interval {0} for type {1}", this.ToStringNew(), type));
            }

            // Inverse of ConvertToNew: with the same interval, 102 becomes 10 + 102 - 100 = 12.
            return (start + type - startNew);
        }

        public override string ToString()
        {
            return string.Format("[{0};{1}]", this.start, this.end);
        }

        public string ToStringOld()
        {
            return string.Format("[{0};{1}]", this.start, this.end);
        }

        public string ToStringNew()
        {
            return string.Format("[{0};{1}]", this.startNew, this.endNew);
        }
    }
}
