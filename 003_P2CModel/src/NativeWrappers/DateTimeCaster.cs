/*
 * Holds a UTC timestamp together with a converted value produced by MainModel.TimeConvertor.
 * Comparison, ToString and the implicit DateTime conversion all use the converted value, never the
 * UTC one.
 */
namespace P2CModel.NativeWrappers
{
    using System;
    using P2CModel.Model;
    using UtilsLib;

    public class DateTimeCaster : IComparable
    {
        private DateTime val;
        private DateTime valUtc;

        /// <summary>
        /// The converted value is derived here, so MainModel.TimeConvertor must already be set up
        /// before this constructor runs.
        /// </summary>
        public DateTimeCaster(DateTime valUtc)
        {
            this.val = Model.MainModel.TimeConvertor.Convert(valUtc);
            this.valUtc = valUtc;
        }

        /// <summary>
        /// Both values are stored as given, with no check that they match.
        /// </summary>
        public DateTimeCaster(DateTime val, DateTime valUtc)
        {
            this.val = val;
            this.valUtc = valUtc;
        }

        public DateTime Value
        {
            get
            {
                return val;
            }
        }

        public DateTime ValueUtc
        {
            get
            {
                return valUtc;
            }
        }

        public static implicit operator DateTime(DateTimeCaster obj)
        {
            return obj.val;
        }

        public override string ToString()
        {
            return val.ToString(Model.MainModel.Config.DateTimeFormat);
        }

        /// <summary>
        /// Orders by the converted value. The argument is expected to be another DateTimeCaster.
        /// </summary>
        public int CompareTo(object obj)
        {
            DateTimeCaster obj2 = obj as DateTimeCaster;
            return this.val.CompareTo(obj2.val);
        }
    }
}
