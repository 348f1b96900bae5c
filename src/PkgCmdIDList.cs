namespace SELTEZA.VisualSmarterPro
{
	/// <summary>
	/// The command ids of the package; the same numbers stand in the .vsct file.
	/// </summary>
	static class PkgCmdIDList
	{
		public const uint cmdMenuTVC = 0x100;
		public const uint cmdMenuNew = 0x101;
		public const uint cmdMenuWindow = 0x102;
	};
}
