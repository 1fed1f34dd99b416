/*
 * Reports wrapped native resources whose reference counts were still held, and builds the whole
 * report text once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace P2CModel.NativeWrappers
{
	public class RefCounterCheckerException : Exception
	{
		public RefCounterCheckerException(List<KeyValuePair<ResourceWrapper, StackTrace>> resources)
		{
			// base.ToString() is taken before any throw, so the cached text has the type and
			// message but not this exception's own stack trace.
			StringBuilder stringBuilder = new StringBuilder(base.ToString());

			// Example: two leaked resources give a header with "(2)" followed by two counter
			// lines.
			stringBuilder.Append(String.Format("\r\nResources licks ({0}):\r\n", resources.Count));
			foreach (KeyValuePair<ResourceWrapper, StackTrace> e in resources)
			{
				stringBuilder.Append(String.Format("\t{0}\tcounter = {1}\r\n", e.Key.ToString(), e.Key.RefCounter));
				// Resources recorded without a stack trace get only their counter line.
				if (e.Value != null)
					foreach (StackFrame frame in e.Value.GetFrames())
					{
						stringBuilder.Append("\t\t");
						stringBuilder.Append(frame.ToString());
					}
			}

			exString = stringBuilder.ToString();
		}

		public override string ToString()
		{
			return exString;
		}

		#region PrivateMembers
		private string exString = null;
		#endregion
	}
}
