using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace SELTEZA.VisualSmarterPro
{
	/// <summary>
	/// This class implements the tool window exposed by this package and hosts a user control.
	///
	/// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
	/// usually implemented by the package implementer.
	///
	/// This class derives from the ToolWindowPane class provided from the MPF in order to use its
	/// implementation of the IVsWindowPane interface.
	/// </summary>
	[Guid(GuidList.guidToolWindowPersistanceString)]
	public class MyToolWindow : ToolWindowPane
	{
		/// <summary>
		/// Standard constructor for the tool window.
		/// </summary>
		public MyToolWindow() :
			base(null)
		{
			// Set the window title reading it from the resources.
			this.Caption = Resources.ToolWindowTitle;
			// Set the image that will appear on the tab of the window frame
			// when docked with an other window
			// The resource ID correspond to the one defined in the resx file
			// while the Index is the offset in the bitmap strip. Each image in
			// the strip being 16x16.
			this.BitmapResourceID = 301;
			// Index 1 is the second 16x16 image in strip 301, starting at pixel offset 16.
			this.BitmapIndex = 1;

            // The package only asks for instance 0, so a single control is created and kept for
            // the window's lifetime.
            this.Content = new MyControl();
        }
	}
}
