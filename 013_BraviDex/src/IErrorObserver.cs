using System;

namespace BraviDex
{
	/// <summary>
	/// Takes the errors the controls catch, with the control that caught them.
	/// </summary>
	public interface IErrorObserver
	{
		void onError(object sender, Exception e);
	}
}
