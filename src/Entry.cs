using EnvDTE80;

namespace Widgets
{
	/// <summary>
	/// Keeps the DTE2 singleton; the DTE2 service is only available to the main thread, so the package
	/// hands it over here from Initialize.
	/// </summary>
	public static class Entry
	{
		public static DTE2 dte2 { get; private set; }

		public static void SetDte2(DTE2 dte)
		{
			dte2 = dte;
		}
	}
}
