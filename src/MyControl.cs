using System.Windows;
using System.Windows.Controls;

namespace SELTEZA.VisualSmarterPro
{
	/// <summary>
	/// The tool window's content: a multi-line, wrapping text box holding resource ToolWindowText.
	/// </summary>
	public class MyControl : UserControl
	{
		public MyControl()
		{
			TextBox box = new TextBox();
			box.Text = SELTEZA.VisualSmarterPro.Resources.ToolWindowText;
			box.AcceptsReturn = true;
			box.TextWrapping = TextWrapping.Wrap;
			box.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			this.Content = box;
		}
	}
}
