using Microsoft.VisualStudio.Shell;

namespace DTE.Tools
{
	/// <summary>
	/// Keeps the package that Visual Studio loaded, for code outside it.
	/// </summary>
	public static class DTEGlobal
	{
		/// <summary>
		/// The package, set by its Initialize.
		/// </summary>
		public static Package CurrentPackage { get; private set; }

		public static void SetCurrentPackage(Package package)
		{
			CurrentPackage = package;
		}
	}
}
