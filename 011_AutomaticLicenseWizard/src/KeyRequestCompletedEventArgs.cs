/*
 * Immutable event data for a finished key request: the request status, the returned key and two
 * flags, all set once in the constructor and exposed through read-only properties.
 */
using System;

namespace AutomaticLicenseWizard
{
	public class KeyRequestCompletedEventArgs : EventArgs
	{
		private KeyRequestStatus status;
		/// <summary>
		/// Stored as given, with no null or format check.
		/// </summary>
		private string key;
		private bool isPermanent;
		private bool hasAccount;

		public KeyRequestCompletedEventArgs( KeyRequestStatus status, string key, bool isPermanent, bool hasAccount )
		{
			this.status = status;
			this.key = key;
			this.isPermanent = isPermanent;
			this.hasAccount = hasAccount;
		}

		public KeyRequestStatus Status
		{
			get
			{
				return this.status;
			}
		}

		public string Key
		{
			get
			{
				return this.key;
			}
		}

		public bool IsPermanent
		{
			get
			{
				return this.isPermanent;
			}
		}

		public bool HasAccount
		{
			get
			{
				return this.hasAccount;
			}
		}
	}
}
