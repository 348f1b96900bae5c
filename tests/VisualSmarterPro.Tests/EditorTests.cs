/*
 * Drives EditorFactory as Visual Studio does and checks what the editor does: which logical views
 * it maps, that it refuses existing document data, and how an EditorPane reports dirtiness and
 * saves. Create wraps CreateEditorInstance with the open-file flag, varying only the existing-data
 * pointer and returning the doc data pointer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using SELTEZA.VisualSmarterPro;
using Xunit;

namespace VisualSmarterPro.Tests
{
	/// <summary>
	/// The editor's rules, through EditorFactory as Visual Studio calls it.
	/// </summary>
	public class EditorTests
	{
		private readonly EditorFactory factory = new EditorFactory();

		private int Create(IntPtr existing, out IntPtr docData)
		{
			IntPtr view;
			string caption;
			Guid cmdUI;
			int flags;
			// The factory does not read the document name, so "a.vsmarter" need not exist; the
			// file comes in later through LoadDocData.
			return factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, "a.vsmarter", null, null, 0, existing, out view, out docData, out caption, out cmdUI, out flags);
		}

		[Fact]
		public void TextAndPrimaryViewsMapToTheEditorAndOthersDoNot()
		{
			string physical;
			Guid view = VSConstants.LOGVIEWID_TextView;
			Assert.Equal(VSConstants.S_OK, factory.MapLogicalView(ref view, out physical));
			view = VSConstants.LOGVIEWID_Primary;
			Assert.Equal(VSConstants.S_OK, factory.MapLogicalView(ref view, out physical));
			view = VSConstants.LOGVIEWID_Designer;
			Assert.Equal(VSConstants.E_NOTIMPL, factory.MapLogicalView(ref view, out physical));
		}

		[Fact]
		public void ExistingDocDataIsRefused()
		{
			IntPtr first, second;
			Assert.Equal(VSConstants.S_OK, Create(IntPtr.Zero, out first));
			// The first pane's pointer, passed back as existing data, must be refused, and the out
			// pointer stays zero because the factory zeroes it before that check.
			Assert.Equal(VSConstants.VS_E_INCOMPATIBLEDOCDATA, Create(first, out second));
			Assert.Equal(IntPtr.Zero, second);
		}

		[Fact]
		public void EditMakesDirtyAndSaveWritesAndClears()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "a");
			try
			{
				IntPtr data;
				Create(IntPtr.Zero, out data);
				EditorPane pane = (EditorPane)Marshal.GetObjectForIUnknown(data);
				IVsPersistDocData doc = pane;
				int dirty, canceled;
				string name;
				doc.LoadDocData(path);
				doc.IsDocDataDirty(out dirty);
				Assert.Equal(0, dirty);
				PackageTests.Type((Control)pane.Window, "b");
				doc.IsDocDataDirty(out dirty);
				Assert.Equal(1, dirty);
				// Save As is refused without writing, so the plain save below is the only write:
				// the loaded "a" plus the typed "b" gives "ab".
				Assert.Equal(VSConstants.E_NOTIMPL, doc.SaveDocData(VSSAVEFLAGS.VSSAVE_SaveAs, out name, out canceled));
				Assert.Equal(VSConstants.S_OK, doc.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out name, out canceled));
				Assert.Equal(path, name);
				Assert.Equal("ab", File.ReadAllText(path));
				doc.IsDocDataDirty(out dirty);
				Assert.Equal(0, dirty);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
