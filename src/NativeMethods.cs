/*
 * Declares Win32 mouse message numbers and a user32 SendMessage import whose lParam is marshaled
 * out as a COM object.
 */
using System;
using System.Runtime.InteropServices;

namespace SELTEZA.VisualSmarterPro
{
	internal class NativeMethods
	{
		/// <summary>
		/// The private constructor prevents instances; every member is static or constant.
		/// </summary>
		private NativeMethods()
		{
		}

		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_MBUTTONDOWN = 0x0207;

		[DllImportAttribute("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hwnd, int Msg, IntPtr wParam, [MarshalAs(UnmanagedType.IUnknown)] out object lParam);


	}
}
