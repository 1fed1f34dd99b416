/*
 * Wraps arbitrary data in a sort key that places EXT folder nodes ahead of other node types and
 * orders keys of the same node type by their values. The creator holds one node type and stamps it
 * on every key it creates. Values of the same node type compare natively when both have the same
 * runtime type, and by their string forms otherwise. Equality ignores node type and treats two
 * dates as equal when they fall on the same calendar day.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.EXT {
	public class EXTSortingValueCreator : ISortingValueCreator {
		private Type nodeType;

		public EXTSortingValueCreator(Type nodeType) {
			this.nodeType = nodeType;
		}

		public IComparable CreateSortingValue(object data) {
			 return new EXTSortingValue(nodeType, data);
		}

		public class EXTSortingValue : IComparable, IValueKeeper {
			private Type nodeType;
			private object value;

			internal EXTSortingValue(Type nodeType, object value) {
				this.nodeType = nodeType;
				this.value = value;
				// Null data becomes an empty string, so Value, ToString and GetHashCode never see
				// null on keys built here.
				if (this.value == null) {
					this.value = "";
				}
			}

			public int CompareTo(object obj) {
				var other = obj as EXTSortingValue;
				if (other == null)
					throw new ArgumentException();
				if (nodeType == other.NodeType) {
					if (value == null || other.value == null) {
						throw new ArgumentException();
					}

					IComparable valComparable = value as IComparable;
					// Native comparison needs identical runtime types; int 10 against long 9
					// compares "10" with "9" as strings, and since '1' sorts before '9', 10 ends
					// up first.
					if (valComparable != null && valComparable.GetType() == other.value.GetType()) {
						return valComparable.CompareTo(other.value);
					}
					return value.ToString().CompareTo(other.value.ToString());
				} else if(nodeType == typeof(EXTFolderNode)) {
					if (other.NodeType == typeof(EXTFolderNode)) {
						return 0;
					}
					return -1;
				} else {
					if (other.NodeType == typeof(EXTFolderNode)) {
						return 1;
					}
					return 0;
				}
			}

			public override bool Equals(object obj) {
				if (obj == null) {
					return false;
				}
				// A null argument gives false, but any other non-key argument throws instead of
				// returning false.
				var other = obj as EXTSortingValue;
				if (other == null) {
					throw new ArgumentException();
				}

				// Only the date part counts, so 10:00 and 23:59 on the same day are equal; the
				// check after this applies the same rule to DateTimeCaster values.
				if (value is DateTime && other.value is DateTime) {
					var t1 = (DateTime)value;
					var dt1 = t1.Date;
					var t2 = (DateTime)other.value;
					var dt2 = t2.Date;

					return dt1.Equals(dt2);
				}
				if (value is DateTimeCaster && other.value is DateTimeCaster) {
					var t1 = ((DateTimeCaster)value).Value;
					var dt1 = t1.Date;
					return dt1.Equals(((DateTimeCaster)other.value).Value.Date);
				}
				return value.Equals(other.value);
			}

			public override int GetHashCode() {
				return value.GetHashCode();
			}

			public override string ToString() {
				return value.ToString();
			}

			#region IValueKeeper Members

			public Type NodeType { get { return nodeType; } }

			public object Value { get { return value; } }

			#endregion
		}
	}
}
