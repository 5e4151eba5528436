// Stand-in support: the few Xlib calls that the WindowsDesktop and MouseHook stand-ins make
// (libX11, 64-bit layouts of the X event structures).
using System;
using System.Runtime.InteropServices;
using System.Threading;

static class X11
{
	const string Lib = "libX11.so.6";
	public const int EventSize = 192;

	[DllImport(Lib)] public static extern IntPtr XOpenDisplay(IntPtr name);
	[DllImport(Lib)] public static extern int XCloseDisplay(IntPtr display);
	[DllImport(Lib)] public static extern IntPtr XDefaultRootWindow(IntPtr display);
	[DllImport(Lib)] public static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
	[DllImport(Lib)] public static extern int XFree(IntPtr data);
	[DllImport(Lib)] public static extern int XFlush(IntPtr display);
	[DllImport(Lib)] public static extern int XPending(IntPtr display);
	[DllImport(Lib)] public static extern int XNextEvent(IntPtr display, IntPtr ev);
	[DllImport(Lib)] public static extern int XSelectInput(IntPtr display, IntPtr window, IntPtr mask);
	[DllImport(Lib)] public static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, IntPtr ev);
	[DllImport(Lib)] public static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
	[DllImport(Lib)] public static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int winX, out int winY, out int mask);
	[DllImport(Lib)] static extern int XGetWindowProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr offset, IntPtr length, bool delete, IntPtr type, out IntPtr actualType, out int format, out IntPtr count, out IntPtr after, out IntPtr data);

	/// <summary>
	/// Waits for the next event while running says so. It polls rather than blocks in Xlib, so
	/// that the thread ends with the program.
	/// </summary>
	public static bool NextEvent(IntPtr display, IntPtr ev, Func<bool> running)
	{
		while (running())
		{
			if (XPending(display) > 0)
			{
				XNextEvent(display, ev);
				return true;
			}
			Thread.Sleep(5);
		}
		return false;
	}

	/// <summary>
	/// The values of a 32-bit property of the window (CARDINAL, WINDOW, ...), or none.
	/// </summary>
	public static long[] GetProperty(IntPtr display, IntPtr window, string name)
	{
		XGetWindowProperty(display, window, XInternAtom(display, name, false), IntPtr.Zero, (IntPtr)1024, false, IntPtr.Zero,
			out IntPtr type, out int format, out IntPtr count, out IntPtr after, out IntPtr data);
		long[] values = new long[data == IntPtr.Zero ? 0 : (long)count];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = Marshal.ReadInt64(data, i * 8);
		}
		if (data != IntPtr.Zero)
		{
			XFree(data);
		}
		return values;
	}

	/// <summary>
	/// Sends a format 32 ClientMessage about window to the root window, as a pager does.
	/// </summary>
	public static void SendToRoot(IntPtr display, IntPtr window, string type, params long[] data)
	{
		IntPtr ev = Marshal.AllocHGlobal(EventSize);
		for (int i = 0; i < EventSize; i += 8)
		{
			Marshal.WriteInt64(ev, i, 0);
		}
		Marshal.WriteInt32(ev, 0, 33);                                  // ClientMessage
		Marshal.WriteIntPtr(ev, 32, window);
		Marshal.WriteIntPtr(ev, 40, XInternAtom(display, type, false));
		Marshal.WriteInt32(ev, 48, 32);
		for (int i = 0; i < data.Length; i++)
		{
			Marshal.WriteInt64(ev, 56 + i * 8, data[i]);
		}
		// SubstructureRedirectMask | SubstructureNotifyMask
		XSendEvent(display, XDefaultRootWindow(display), false, (IntPtr)0x180000, ev);
		XFlush(display);
		Marshal.FreeHGlobal(ev);
	}
}
