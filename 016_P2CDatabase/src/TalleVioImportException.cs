/*
 * Exception thrown when an Access hash database cannot be imported.
 */
using System;

namespace P2CDatabase
{
	public class TalleVioImportException : Exception
	{
		public TalleVioImportException()
		{

		}

		public TalleVioImportException(string mes)
			: base(mes)
		{

        }
    }
}
