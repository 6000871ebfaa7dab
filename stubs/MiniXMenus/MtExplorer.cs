// Stand-in for MiniXMenus.dll, the base library that Windows Explorer loads for the menu
// extensions. It is not served, and there is no Windows Explorer here to restart.
namespace MiniTools.UI.Explorer
{
	public static class MtExplorer
	{
		/// <summary>Restarts Windows Explorer; here there is none, so it does nothing.</summary>
		public static void Restart()
		{
		}
	}
}
