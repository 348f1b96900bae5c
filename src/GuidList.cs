/*
 * Keeps the package, command set, tool window and editor factory identifiers as string constants,
 * and parses two of them into Guid values when the type is initialized.
 */
using System;

namespace SELTEZA.VisualSmarterPro
{


	/// <summary>
	/// Helper class that exposes all GUIDs used across VS Package.
	/// </summary>
	static class GuidList
	{
		/// <summary>
		/// These are constants rather than readonly fields because attribute arguments such as Guid
		/// and ProvideKeyBindingTable accept only constants.
		/// </summary>
		public const string guidVisualSmarterProPkgString = "a8f955f3-2daa-41c7-b25d-b2ed78c6be68";
		public const string guidVisualSmarterProCmdSetString = "d5148f3f-1734-4066-9138-742e0921ca97";
		public const string guidToolWindowPersistanceString = "af2751f1-32ad-4e55-8774-1ee7d0779032";
		public const string guidVisualSmarterProEditorFactoryString = "fa5895d2-867c-4967-8544-66ff55bd4c35";

        public static readonly Guid guidVisualSmarterProCmdSet = new Guid(guidVisualSmarterProCmdSetString);
		public static readonly Guid guidVisualSmarterProEditorFactory = new Guid(guidVisualSmarterProEditorFactoryString);
	};
}
