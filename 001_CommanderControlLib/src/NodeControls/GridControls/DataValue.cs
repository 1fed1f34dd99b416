/*
 * Wraps a grid cell value together with the grid item it belongs to, so viewers and handlers can
 * reach the row's node from a cell. The constructors and the Data setter reject null. Equality,
 * hashing and sorting all act on the wrapped value. The IConvertible members cast the wrapped
 * object directly, so they succeed only when it already has the requested type. DateTimeValue
 * narrows equality and hashing to the calendar day.
 */
using System;
using System.Windows.Forms;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// DataValue is data wrapper for Data value
    /// </summary>
    public class DataValue : IComparable, ICloneable, IConvertible, IDisposable
    {
        /// <summary>
        /// Lets content viewers and click handlers reach the row's node through GridItem.Node.
        /// </summary>
        protected BaseGridItem gridItem;
        protected object data;


        /// <summary>
        /// String values use this overload. If an equal string is already interned, that shared
        /// instance is stored instead of the new one.
        /// </summary>
        public DataValue(BaseGridItem gridItem, string data)
        {
            this.gridItem = gridItem;
            if (data == null)
                throw new Exception("Data can not be null");
            this.data = string.IsInterned(data) ?? data;
        }

        /// <summary>
        /// Chosen by static type, so a string passed as object, as Clone does, is stored without
        /// interning.
        /// </summary>
        public DataValue(BaseGridItem gridItem, object data)
        {
            this.gridItem = gridItem;
            this.data = data;
            if (data == null)
                throw new Exception("Data can not be null");
        }

        public BaseGridItem GridItem
        {
            get { return gridItem; }
        }

        public object Data
        {
            get { return data; }
            set
            {
                if (value == null )
                    throw new Exception("Data can not be null");
                data = value;
            }
        }

        /// <summary>
        /// The text is capped at 1000 characters; a 1500-character value returns its first 1000.
        /// </summary>
        public override string ToString()
        {
            String str = data.ToString();
            if (str.Length <= 1000)
                return str;
            return str.Substring(0, 1000);
        }

        #region Equals, GetHashCode and Clone
        public override bool Equals(Object obj)
        {
            DataValue p = obj as DataValue;
            if (p == null)
            {
                return false;
            }
            // Equality follows the wrapped values, so two wrappers from different rows holding
            // equal data are equal.
            return (data.Equals(p.Data));
        }

        public override int GetHashCode()
        {
            return data.GetHashCode();
        }

        /// <summary>
        /// Values of the same type that implement IComparable use their own ordering. Mixed types
        /// fall back to comparing their text, so int 5 against string "10" compares "5" with "10"
        /// and sorts after it.
        /// </summary>
        public virtual int CompareTo(Object obj)
        {
            DataValue other = obj as DataValue;
            // A non-DataValue argument throws rather than ordering it first or last.
            if (other == null || other.Data == null)
                throw new ArgumentException();

            IComparable compObject = data as IComparable;
            if (compObject != null && data.GetType() == other.Data.GetType())
                return compObject.CompareTo(other.Data);

            return string.Compare(data.ToString(), other.Data.ToString());
        }

        public virtual Object Clone()
        {
            return new DataValue(gridItem, data);
        }


        #endregion

        #region IConvertible Members

        public TypeCode GetTypeCode()
        {
            return Type.GetTypeCode(data.GetType());
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return (bool)Data;
        }

        public byte ToByte(IFormatProvider provider)
        {
            return (byte)Data;
        }

        public char ToChar(IFormatProvider provider)
        {
            return (char)Data;
        }

        /// <summary>
        /// DateTimeCaster values are converted through their explicit DateTime cast; any other
        /// value must already be a DateTime.
        /// </summary>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            if (Data is P2CModel.NativeWrappers.DateTimeCaster)
                return (DateTime)((P2CModel.NativeWrappers.DateTimeCaster)Data);
            return (DateTime)Data;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return (decimal)Data;
        }

        public double ToDouble(IFormatProvider provider)
        {
            return (double)Data;
        }

        public short ToInt16(IFormatProvider provider)
        {
            return (short)Data;
        }

        public int ToInt32(IFormatProvider provider)
        {
            return (int)Data;
        }

        public long ToInt64(IFormatProvider provider)
        {
            return (long)Data;
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return (sbyte)Data;
        }

        public float ToSingle(IFormatProvider provider)
        {
            return (float)Data;
        }

        public string ToString(IFormatProvider provider)
        {
            // Unlike the other conversions this one formats through Convert.ToString, so it
            // accepts any wrapped type.
            return Convert.ToString(Data, provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return (Type)Data;
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return (ushort)Data;
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return (uint)Data;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return (ulong)Data;
        }

        #endregion

        #region IDisposable 
        /// <summary>
        /// Drops both references; the Data getter returns null afterwards, and ToString, Equals and
        /// the conversions will then fail.
        /// </summary>
        public void Dispose()
        {
            gridItem = null;
            data = null;
        }
        #endregion
    }

    /// <summary>
    /// A date value that equals and hashes by day only, so two values at 09:00 and 17:30 on the
    /// same day are equal.
    /// </summary>
    public class DateTimeValue : DataValue
    {
        public DateTimeValue(BaseGridItem gridItem, object data)
            : base(gridItem, data)
        {
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            DateTimeValue p = obj as DateTimeValue;
            // Comparing with a non-null object of another type throws instead of returning false.
            if (p == null)
                throw new ArgumentException();

            if (data is DateTime && p.data is DateTime)
            {
                DateTime dT = ((DateTime)data).Date;
                return dT.Equals(((DateTime)p.data).Date);
            }
            else if (data is P2CModel.NativeWrappers.DateTimeCaster && p.data is P2CModel.NativeWrappers.DateTimeCaster)
            {
                DateTime dT = ((P2CModel.NativeWrappers.DateTimeCaster)data).Value.Date;
                return dT.Equals(((P2CModel.NativeWrappers.DateTimeCaster)p.data).Value.Date);
            }
            // Mixed or other types fall back to comparing their text.
            return data.ToString().Equals(p.data.ToString());
        }

        /// <summary>
        /// Hashes the same day-only key that Equals uses, so values equal by date share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (data is DateTime)
                return ((DateTime)data).Date.GetHashCode();
            if (data is P2CModel.NativeWrappers.DateTimeCaster)
                return ((P2CModel.NativeWrappers.DateTimeCaster)data).Value.Date.GetHashCode();
            return data.ToString().GetHashCode();
        }

        public override object Clone()
        {
            return new DateTimeValue(gridItem, data);
        }
    }



}
