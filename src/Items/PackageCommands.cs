using System;
using System.ComponentModel.Design;
using System.IO;
using Microsoft.VisualStudio.Shell;
using DTE.Tools;
using Widgets;

namespace SELTEZA.VisualSmarterPro.Items
{
	/// <summary>
	/// The package's menu commands: the sample script, a new script and the tool window.
	/// </summary>
	class PackageCommands
	{
		/// <summary>
		/// Opens the sample script (resource SampleScript) as a .vsmarter document.
		/// </summary>
		public void SampleScriptCallback(object sender, EventArgs e)
		{
			string path = Path.Combine(Path.GetTempPath(), "Sample.vsmarter");
			File.WriteAllText(path, Resources.SampleScript);
			OpenDocument(path);
		}

		/// <summary>
		/// Adds the command that opens a new, empty script.
		/// </summary>
		public void AddNewScriptCommand(OleMenuCommandService mcs, Guid cmdSet)
		{
			mcs.AddCommand(new MenuCommand(new EventHandler(this.NewScriptCallback), new CommandID(cmdSet, (int)PkgCmdIDList.cmdMenuNew)));
		}

		/// <summary>
		/// Adds the command that shows the tool window.
		/// </summary>
		public void AddToolWindowCommand(OleMenuCommandService mcs, Guid cmdSet)
		{
			VisualSmarterProPackage package = (VisualSmarterProPackage)DTEGlobal.CurrentPackage;
			mcs.AddCommand(new MenuCommand(new EventHandler(package.ShowToolWindow), new CommandID(cmdSet, (int)PkgCmdIDList.cmdMenuWindow)));
		}

		/// <summary>
		/// Opens an empty script under the first free name after the editor's DefaultName.
		/// </summary>
		private void NewScriptCallback(object sender, EventArgs e)
		{
			string path;
			for (int i = 1; File.Exists(path = Path.Combine(Path.GetTempPath(), "VisualSmarterPro" + i + ".vsmarter")); i++)
			{
			}
			File.WriteAllText(path, "");
			OpenDocument(path);
		}

		/// <summary>
		/// Asks Visual Studio to open the file in its text view, which is this package's editor for .vsmarter.
		/// </summary>
		private static void OpenDocument(string path)
		{
			Entry.dte2.ItemOperations.OpenFile(path, EnvDTE.Constants.vsViewKindTextView);
		}
	}
}
