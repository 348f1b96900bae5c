using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using DTE.Tools;
using Widgets;

namespace SELTEZA.VisualSmarterPro
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </summary>
    /// <remarks>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [Guid(GuidList.guidVisualSmarterProPkgString)]
    [ProvideEditorExtension(typeof(EditorFactory), ".vsmarter", 50, DefaultName = "VisualSmarterPro", NameResourceID = 105, ProjectGuid = VSConstants.CLSID.MiscellaneousFilesProject_string, TemplateDir = @"Templates")]
    [ProvideEditorLogicalView(typeof(EditorFactory), VSConstants.LOGVIEWID.TextView_string)]
	
	[InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideToolWindow(typeof(MyToolWindow))]
	
    [ProvideMenuResource("Menus.ctmenu", 1)]
	
    [ProvideKeyBindingTable(GuidList.guidVisualSmarterProEditorFactoryString, 102)]
	
	
    public sealed class VisualSmarterProPackage : Package
    {
        ////////////////////////////////////////
		private Items.PackageCommands packageCommands = new Items.PackageCommands();
		
        ////////////////////////////////////////
        /// <summary>
		/// Shows the tool window.
        /// </summary>
        internal void ShowToolWindow(object sender, EventArgs e)
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            ToolWindowPane window = this.FindToolWindow(typeof(MyToolWindow), 0, true);
            // FindToolWindow can return null, or a pane with no frame, even with create set to
            // true, and there is nothing to show then.
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            // Show returns an HRESULT; a failure comes back as a code, so it is turned into an
            // exception here.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }
	
        ////////////////////////////////////////
        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// - Adds a Tool Menu Item
        /// </summary>
        protected override void Initialize()
		{
			// This makes resource lookups ignore case. It is set before anything else in the
			// package reads Resources.
			Resources.ResourceManager.IgnoreCase = true;
			base.Initialize();
			RegisterEditorFactory(new EditorFactory());
			
            DTEGlobal.SetCurrentPackage(this);
			
            /* Notes:
            - the DTE2 service is only available to main thread - not working thread of a smarter file
            - this is why initial DTE2 singleton object is being set here in initialize() */
            
			
            DTE2 dte2 = (DTE2)GetService(typeof(SDTE));
            // If the SDTE service does not give a DTE2, the IVsExtensibility globals object is
            // tried instead.
            if (null == dte2)
            {
                IVsExtensibility vse = (IVsExtensibility)GetService(typeof(IVsExtensibility));
                dte2 = vse.GetGlobalsObject(null).DTE as DTE2;
            }

			// This receives whichever object the two lookups produced. It is handed over here, on
			// the main thread, because of the note above.
			Entry.SetDte2(dte2);
			
			// Add our command handlers for menu (commands must exist in the .vsct file)
			OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // If the command service is unavailable, no commands are added and initialization
            // still finishes without error.
            if ( null != mcs )
			{
                // The GUID and ID must match a command declared in the .vsct file, or the handler
                // is never called.
                CommandID mcm = new CommandID(GuidList.guidVisualSmarterProCmdSet, (int)PkgCmdIDList.cmdMenuTVC);
                // The handler lives on the packageCommands field, so it stays alive as long as the package
                // does.
                MenuCommand cmd = new MenuCommand(new EventHandler(this.packageCommands.SampleScriptCallback), mcm);
                mcs.AddCommand(cmd);
				packageCommands.AddNewScriptCommand(mcs, GuidList.guidVisualSmarterProCmdSet);
				packageCommands.AddToolWindowCommand(mcs, GuidList.guidVisualSmarterProCmdSet);
			}
        }
    }
}
