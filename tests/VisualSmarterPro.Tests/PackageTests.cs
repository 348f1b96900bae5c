/*
 * Runs the package inside the VsHost host and checks what its initialization and menu commands
 * leave behind: the DTE2 and package it shares, the registered editor factory, its command ids and
 * the windows that open. Each test builds its own Host, whose constructor runs the package's
 * Initialize. The first test expects that to point the static Entry.dte2 and
 * DTEGlobal.CurrentPackage at the new host's objects, so tests sharing those statics must not run
 * in parallel. Type feeds characters through the window procedure, so edits count as
 * modifications.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DTE.Tools;
using Microsoft.VisualStudio.Shell;
using SELTEZA.VisualSmarterPro;
using VsHost;
using Widgets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualSmarterPro.Tests
{
	/// <summary>
	/// The package's jobs, run as Visual Studio runs them: through the stand-in host's services and menu clicks.
	/// </summary>
	public class PackageTests
	{
		[Fact]
		public void InitializeJoinsDteEditorFactoryAndCommands()
		{
			Host host = new Host();
			Assert.Same(host.Dte, Entry.dte2);
			Assert.Same(host.Package, DTEGlobal.CurrentPackage);
			Assert.IsType<EditorFactory>(host.Editors[GuidList.guidVisualSmarterProEditorFactory]);
			OleMenuCommandService mcs = (OleMenuCommandService)((IServiceProvider)host.Package).GetService(typeof(IMenuCommandService));
			foreach (uint id in new[] { PkgCmdIDList.cmdMenuTVC, PkgCmdIDList.cmdMenuNew, PkgCmdIDList.cmdMenuWindow })
			{
				Assert.NotNull(mcs.FindCommand(new CommandID(GuidList.guidVisualSmarterProCmdSet, (int)id)));
			}
		}

		[Fact]
		public void TvcOpensTheSampleScript()
		{
			Host host = new Host();
			// "TVC" becomes PkgCmdIDList.cmdMenuTVC and is executed as a menu click; the window
			// title is the bare file name because the factory's caption is empty.
			host.Run("TVC");
			Assert.Equal("Sample.vsmarter", host.Windows[0].Text);
			Assert.Equal(Resources.SampleScript, host.Windows[0].Controls[0].Text);
		}

		[Fact]
		public void NewOpensAnEmptyScriptUnderTheNextFreeName()
		{
			Host host = new Host();
			host.Run("New");
			// The second run finds the first file already there, so NewScriptCallback's loop moves
			// on to the next number. Files left over from earlier runs may shift the numbers,
			// hence the pattern instead of exact names.
			host.Run("New");
			try
			{
				Assert.Equal(2, host.Windows.Count);
				Assert.NotEqual(host.Windows[0].Text, host.Windows[1].Text);
				foreach (var window in host.Windows)
				{
					Assert.Matches(@"^VisualSmarterPro\d+\.vsmarter$", window.Text);
					Assert.Equal("", window.Controls[0].Text);
				}
			}
			finally
			{
				// A title is the bare file name, so joining it to the temp path gives back the
				// file to delete.
				host.Windows.ForEach(w => File.Delete(Path.Combine(Path.GetTempPath(), w.Text)));
			}
		}

		[Fact]
		public void OpenedFileIsShownAndSavedWhenItsWindowCloses()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vsmarter");
			File.WriteAllText(path, "var a = 1;");
			try
			{
				Host host = new Host();
				host.Run(path);
				Control box = host.Windows[0].Controls[0];
				Assert.Equal("var a = 1;", box.Text);
				Type(box, " // typed");
				// Close raises FormClosing, where the host saves dirty data, so the typed text is
				// on disk as soon as Close returns.
				host.Windows[0].Close();
				Assert.Equal("var a = 1; // typed", File.ReadAllText(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void MissingFileFailsToOpen()
		{
			Host host = new Host();
			// LoadDocData's File.ReadAllText throws before any form is made, and Run is not
			// wrapped in Program.Try here, so the exception reaches the test and Windows stays
			// empty.
			Assert.Throws<FileNotFoundException>(() => host.Run(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vsmarter")));
			Assert.Empty(host.Windows);
		}

		/// <summary>
		/// Types at the end of the box, one WM_CHAR a character, as the keyboard does: Mono marks a box
		/// modified only for keyboard input.
		/// </summary>
		internal static void Type(Control box, string text)
		{
			((TextBoxBase)box).SelectionStart = box.Text.Length;
			// WndProc is protected, so it is reached through reflection; reading box.Handle also
			// makes sure the native window exists.
			MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (char c in text)
			{
				wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) });
			}
		}
	}
}
