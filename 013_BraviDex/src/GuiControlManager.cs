using System;
using dorlafen.Interfaces.Gui;

namespace BraviDex
{
	/// <summary>
	/// The controls' manager over the program's GUI manager: texts come from its resource
	/// manager and caught errors go to its ProcessException. The program hands one to
	/// Common.SetControlManager at start.
	/// </summary>
	public class GuiControlManager : IResourceManager, IErrorObserver
	{
		private readonly IGuiManager guiManager;

		public GuiControlManager(IGuiManager guiManager)
		{
			this.guiManager = guiManager;
		}

		public dorlafen.Interfaces.Gui.IResourceManager LanguareManager
		{
			get { return guiManager.ResourceManager; }
		}

		public IErrorObserver ErrorObserver
		{
			get { return this; }
		}

		public void onError(object sender, Exception e)
		{
			guiManager.ProcessException(e);
		}
	}
}
