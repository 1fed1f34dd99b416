/*
 * Holds a list of forbidden plugins that native code fills through a callback, and answers lookups
 * against it. The callback delegate is built once in the constructor and handed out through a
 * property. Each callback decodes two UTF-16 pointers into a PluginInfo and appends it to the
 * list.
 */
using System;
using System.Collections.Generic;
using P2CModel.Model;
using System.Runtime.InteropServices;
using dorlafen.Interfaces;


namespace P2CModel.NativeWrappers
{
  public class TrialManager : ITrialManager
  {
	  AddForbiddenPluginDelegate addForbiddenPluginCallback;
	  public TrialManager()
	  {
		  this.addForbiddenPluginCallback = new AddForbiddenPluginDelegate(OnAddForbiddenPlugin);
	  }

	  /// <summary>
	  /// Exceptions go to the main model's handler instead of propagating back to the native
	  /// caller.
	  /// </summary>
	  private void OnAddForbiddenPlugin(IntPtr pluginNamePtr, IntPtr pluginDesciptionPtr)
	  {
		  try{
			  string pluginName = Marshal.PtrToStringUni(pluginNamePtr);
			  string pluginDesciption = Marshal.PtrToStringUni(pluginDesciptionPtr);
			  var fbdPlg = new PluginInfo(pluginName, pluginDesciption, "", 0, 0, false);
			  this.forbiddenPlugins.Add(fbdPlg);
		  }catch(Exception ex){
			  P2CModel.Model.Model.MainModel.OnProcessException(ex);
		  }
	  }

    #region ITrialManager Members
	  private List<PluginInfo> forbiddenPlugins = new List<PluginInfo>();
	  public List<PluginInfo> GetForbiddenPlugins
    {
		  get{
			  return forbiddenPlugins;
		  }
    }
    /// <summary>
    /// Does an exact, case-sensitive match against each entry's Name, so an empty list returns
    /// false.
    /// </summary>
    public bool IsForbiddenPlugin(string pluginId)
    {
		  foreach(var plg in this.forbiddenPlugins){
			  if(plg.Name == pluginId)
				  return true;
		  }
		  return false;
    }
	  public AddForbiddenPluginDelegate GetAddForbiddenPluginCallback
	  {
		  get{
			  return addForbiddenPluginCallback;
		  }
	  }

    #endregion
  }
}
