/*
 * Holds one resource manager shared by the whole process. SetControlManager must be called before
 * ControlManager is read, or the read throws.
 */
namespace BraviDex
{
	/// <summary>
	/// Summary description for Common.
	/// </summary>
	public class Common
	{
		private static IResourceManager iResourceManager;
		internal static IResourceManager ControlManager 
		{
			get 
			{
				if(iResourceManager == null)
				{
					throw new System.Exception("Not initialize manager");
				}

				return iResourceManager;
			}
		}
		public static void SetControlManager(IResourceManager iResManager)
		{
			iResourceManager = iResManager;
		}
		public Common()
		{
		}
	}
}
