// Stand-in for Visual Studio: not Visual Studio, but the little of its shell that VisualSmarterProPackage
// uses, so that the package's own code runs under Mono. It serves SDTE and SVsRegisterEditors, calls
// Initialize where Visual Studio's IVsPackage.SetSite would, runs menu commands through the package's
// IOleCommandTarget, and opens files in the editor that the package registered for their extension.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELTEZA.VisualSmarterPro;

namespace VsHost
{
	public class Host
	{
		public readonly VisualSmarterProPackage Package = new VisualSmarterProPackage();
		public readonly DTE2 Dte;
		public readonly Dictionary<Guid, IVsEditorFactory> Editors = new Dictionary<Guid, IVsEditorFactory>();
		/// <summary>The document windows in the order they opened, each titled with its file name.</summary>
		public readonly List<Form> Windows = new List<Form>();
		private int openWindows;

		public Host()
		{
			Dte = (DTE2)new ComStandIn(typeof(DTE2), this).GetTransparentProxy();
			IServiceContainer services = Package;
			services.AddService(typeof(SDTE), Dte);
			services.AddService(typeof(SVsRegisterEditors), new RegisterEditors(this));
			// IVsPackage.SetSite needs Visual Studio's own UI thread helper, which does not load under Mono.
			typeof(Package).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Package, null);
		}

		/// <summary>
		/// A command name (a PkgCmdIDList id without its cmdMenu prefix) is clicked; anything else is a file to open.
		/// </summary>
		public void Run(string arg)
		{
			FieldInfo command = typeof(PkgCmdIDList).GetField("cmdMenu" + arg);
			if (command == null)
			{
				Open(Path.GetFullPath(arg), VSConstants.LOGVIEWID_Primary.ToString("B"));
				return;
			}
			Guid cmdSet = GuidList.guidVisualSmarterProCmdSet;
			ErrorHandler.ThrowOnFailure(((IOleCommandTarget)Package).Exec(ref cmdSet, (uint)command.GetValue(null), 0, IntPtr.Zero, IntPtr.Zero));
		}

		/// <summary>
		/// Opens the file in the editor that the package's ProvideEditorExtension attribute names for its extension.
		/// </summary>
		public void Open(string path, string viewKind)
		{
			IVsEditorFactory factory = null;
			foreach (CustomAttributeData a in CustomAttributeData.GetCustomAttributes(Package.GetType()))
			{
				if (a.AttributeType == typeof(ProvideEditorExtensionAttribute) && string.Equals((string)a.ConstructorArguments[1].Value, Path.GetExtension(path), StringComparison.OrdinalIgnoreCase))
				{
					factory = Editors[((Type)a.ConstructorArguments[0].Value).GUID];
				}
			}
			if (factory == null)
			{
				throw new NotSupportedException("no editor is registered for " + path);
			}
			Guid logicalView = new Guid(viewKind);
			string physicalView, caption;
			IntPtr view, data;
			Guid cmdUI;
			int flags;
			ErrorHandler.ThrowOnFailure(factory.MapLogicalView(ref logicalView, out physicalView));
			ErrorHandler.ThrowOnFailure(factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, path, physicalView, null, 0, IntPtr.Zero, out view, out data, out caption, out cmdUI, out flags));
			WindowPane pane = (WindowPane)Marshal.GetObjectForIUnknown(view);
			IVsPersistDocData docData = (IVsPersistDocData)Marshal.GetObjectForIUnknown(data);
			Marshal.Release(view);
			Marshal.Release(data);
			ErrorHandler.ThrowOnFailure(docData.LoadDocData(path));

			Form form = new Form();
			form.Text = Path.GetFileName(path) + caption;
			Control control = (Control)pane.Window;
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			// Visual Studio asks whether to save a changed document; the answer here is always yes.
			form.FormClosing += delegate { Program.Try(() => Save(docData)); };
			form.FormClosed += delegate { if (--openWindows == 0) Application.ExitThread(); };
			openWindows++;
			Windows.Add(form);
			form.Show();
			Console.WriteLine("opened " + path);
		}

		private static void Save(IVsPersistDocData docData)
		{
			int dirty, canceled;
			string name;
			ErrorHandler.ThrowOnFailure(docData.IsDocDataDirty(out dirty));
			if (dirty != 0)
			{
				ErrorHandler.ThrowOnFailure(docData.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out name, out canceled));
				Console.WriteLine("saved " + name);
			}
		}

		public bool HasOpenWindows
		{
			get { return openWindows > 0; }
		}

		/// <summary>
		/// The SVsRegisterEditors service: keeps each factory under its guid, sited as Visual Studio sites it.
		/// </summary>
		private class RegisterEditors : IVsRegisterEditors
		{
			private Host host;

			public RegisterEditors(Host host)
			{
				this.host = host;
			}

			public int RegisterEditor(ref Guid rguidEditor, IVsEditorFactory pVsPF, out uint pdwCookie)
			{
				host.Editors[rguidEditor] = pVsPF;
				pdwCookie = (uint)host.Editors.Count;
				return pVsPF.SetSite((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)host.Package);
			}

			public int UnregisterEditor(uint dwCookie)
			{
				return VSConstants.E_NOTIMPL;
			}
		}

		/// <summary>
		/// DTE2 and its ItemOperations: only ItemOperations.OpenFile is answered, by opening the file here.
		/// </summary>
		private class ComStandIn : RealProxy
		{
			private Host host;

			public ComStandIn(Type type, Host host) : base(type)
			{
				this.host = host;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object result = null;
				switch (call.MethodName)
				{
					case "get_ItemOperations":
						result = new ComStandIn(typeof(EnvDTE.ItemOperations), host).GetTransparentProxy();
						break;
					case "OpenFile":
						host.Open((string)call.Args[0], (string)call.Args[1]);
						break;
					default:
						return new ReturnMessage(new NotImplementedException(call.MethodName), call);
				}
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}
	}
}
