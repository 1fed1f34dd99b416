/*
 * Parameterless void callback signature for a global hotkey handler.
 */
namespace CommanderControlLib
{
	public delegate void GlobalHotkeyDelegate();
}
