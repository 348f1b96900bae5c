/*
 * Holds one .vsmarter document in a WinForms text box that is both the pane's window and its
 * document data. LoadDocData reads the whole file into the box and remembers its path, and
 * SaveDocData writes the box back to that same path. The box's Modified flag is the dirty state:
 * loading and saving clear it, so only edits after them set it. ReloadDocData calls LoadDocData
 * again with the remembered path, so it relies on an earlier load.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELTEZA.VisualSmarterPro
{
	/// <summary>
	/// The view and the data of one .vsmarter document: a multi-line text box that loads and saves the file.
	/// </summary>
	public sealed class EditorPane : WindowPane, IVsPersistDocData
	{
		private TextBox textBox = new TextBox();
		private string fileName;

		public EditorPane()
		{
			textBox.Multiline = true;
			textBox.ScrollBars = ScrollBars.Both;
		}

		public override IWin32Window Window
		{
			get { return textBox; }
		}

		public int GetGuidEditorType(out Guid pClassID)
		{
			pClassID = GuidList.guidVisualSmarterProEditorFactory;
			return VSConstants.S_OK;
		}

		public int IsDocDataDirty(out int pfDirty)
		{
			pfDirty = textBox.Modified ? 1 : 0;
			return VSConstants.S_OK;
		}

		public int SetUntitledDocPath(string pszDocDataPath)
		{
			return VSConstants.S_OK;
		}

		public int LoadDocData(string pszMkDocument)
		{
			fileName = pszMkDocument;
			textBox.Text = File.ReadAllText(fileName);
			// Cleared after Text is set, so freshly loaded content does not count as an edit.
			textBox.Modified = false;
			return VSConstants.S_OK;
		}

		public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			pbstrMkDocumentNew = null;
			pfSaveCanceled = 0;
			// Only plain and silent saves write; Save As and other save kinds return E_NOTIMPL
			// before touching the file, so the document's path never changes here.
			if (dwSave != VSSAVEFLAGS.VSSAVE_Save && dwSave != VSSAVEFLAGS.VSSAVE_SilentSave)
			{
				return VSConstants.E_NOTIMPL;
			}
			File.WriteAllText(fileName, textBox.Text);
			textBox.Modified = false;
			pbstrMkDocumentNew = fileName;
			return VSConstants.S_OK;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			return VSConstants.S_OK;
		}

		public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			return VSConstants.S_OK;
		}

		public int IsDocDataReloadable(out int pfReloadable)
		{
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		public int ReloadDocData(uint grfFlags)
		{
			return LoadDocData(fileName);
		}
	}
}
