using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace SELTEZA.VisualSmarterPro
{
	/// <summary>
	/// The editor factory of .vsmarter files: each document gets an EditorPane, which is both its view
	/// and its data.
	/// </summary>
	[Guid(GuidList.guidVisualSmarterProEditorFactoryString)]
	public sealed class EditorFactory : IVsEditorFactory
	{
		private IOleServiceProvider vsServiceProvider;

		public int SetSite(IOleServiceProvider psp)
		{
			vsServiceProvider = psp;
			return VSConstants.S_OK;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// The primary view and the text view are both this editor's single view.
		/// </summary>
		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			if (VSConstants.LOGVIEWID_Primary == rguidLogicalView || VSConstants.LOGVIEWID_TextView == rguidLogicalView)
			{
				return VSConstants.S_OK;
			}
			return VSConstants.E_NOTIMPL;
		}

		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = IntPtr.Zero;
			ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = null;
			pguidCmdUI = GuidList.guidVisualSmarterProEditorFactory;
			pgrfCDW = 0;
			if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
			{
				return VSConstants.E_INVALIDARG;
			}
			// The pane keeps its own text, so it cannot show document data that another editor holds.
			if (punkDocDataExisting != IntPtr.Zero)
			{
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}
			EditorPane pane = new EditorPane();
			ppunkDocView = Marshal.GetIUnknownForObject(pane);
			ppunkDocData = Marshal.GetIUnknownForObject(pane);
			pbstrEditorCaption = "";
			return VSConstants.S_OK;
		}
	}
}
