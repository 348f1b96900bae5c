// Stand-in for Visual Studio (see Host.cs): VsHost.exe [TVC|New|Window|file]...
using System;
using System.Windows.Forms;

namespace VsHost
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Host host = new Host();
			Console.WriteLine("loaded " + host.Package.GetType().FullName);
			foreach (string arg in args)
			{
				Try(() => host.Run(arg));
			}
			if (host.HasOpenWindows)
			{
				Application.Run();
			}
		}

		public static void Try(Action step)
		{
			try
			{
				step();
			}
			catch (Exception e)
			{
				e = e.GetBaseException();
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
