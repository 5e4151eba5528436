// Stand-in for the Windows global (low-level) mouse hook: it reads the X server's raw pointer
// events (XInput2, on the root window), which report every button and motion on the display.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace MouseHook
{
	public static class GlobalMouseHook
	{
		public enum Stroke
		{
			MOVE,
			MIDDLE_DOWN,
			WHEEL_UP,
			WHEEL_DOWN,
			TILT_LEFT,
			TILT_RIGHT,
		}

		public struct StateMouse
		{
			public int X;
			public int Y;
			public Stroke Stroke;
		}

		public delegate void MouseHookEvent(ref StateMouse s);

		private const string LibXi = "libXi.so.6";
		private const int GenericEvent = 35;
		private const int XI_RawButtonPress = 15;
		private const int XI_RawMotion = 17;

		[StructLayout(LayoutKind.Sequential)]
		private struct XIEventMask
		{
			public int deviceid;
			public int mask_len;
			public IntPtr mask;
		}

		[DllImport(LibXi)] private static extern int XIQueryVersion(IntPtr display, ref int major, ref int minor);
		[DllImport(LibXi)] private static extern int XISelectEvents(IntPtr display, IntPtr window, ref XIEventMask mask, int count);
		[DllImport("libX11.so.6")] private static extern bool XQueryExtension(IntPtr display, string name, out int opcode, out int ev, out int error);
		[DllImport("libX11.so.6")] private static extern bool XGetEventData(IntPtr display, IntPtr cookie);
		[DllImport("libX11.so.6")] private static extern void XFreeEventData(IntPtr display, IntPtr cookie);

		private static event MouseHookEvent Events;
		private static Thread reader;

		public static bool IsHooking { get; private set; }

		public static void AddEvent(MouseHookEvent e)
		{
			Events += e;
		}

		/// <summary>
		/// Starts the hook. The events run on the thread that calls this, as a low-level hook's do.
		/// </summary>
		public static void Start()
		{
			SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
			IsHooking = true;
			reader = new Thread(() => Read(context)) { IsBackground = true };
			reader.Start();
		}

		/// <summary>
		/// Stops the hook. The events added so far are removed with it.
		/// </summary>
		public static void Stop()
		{
			IsHooking = false;
			Events = null;
			reader?.Join();
			reader = null;
		}

		private static void Read(SynchronizationContext context)
		{
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			IntPtr root = X11.XDefaultRootWindow(display);
			int major = 2, minor = 2;
			XIQueryVersion(display, ref major, ref minor);
			XQueryExtension(display, "XInputExtension", out int opcode, out int ev, out int error);
			IntPtr bits = Marshal.AllocHGlobal(4);
			Marshal.WriteInt32(bits, (1 << XI_RawButtonPress) | (1 << XI_RawMotion));
			XIEventMask mask = new XIEventMask { deviceid = 1, mask_len = 4, mask = bits };   // XIAllMasterDevices
			XISelectEvents(display, root, ref mask, 1);
			X11.XFlush(display);

			IntPtr cookie = Marshal.AllocHGlobal(X11.EventSize);
			while (X11.NextEvent(display, cookie, () => IsHooking))
			{
				if (Marshal.ReadInt32(cookie, 0) != GenericEvent || Marshal.ReadInt32(cookie, 32) != opcode || !XGetEventData(display, cookie))
				{
					continue;
				}
				int type = Marshal.ReadInt32(cookie, 36);
				int detail = Marshal.ReadInt32(Marshal.ReadIntPtr(cookie, 48), 56);
				XFreeEventData(display, cookie);

				StateMouse s = new StateMouse();
				switch (type == XI_RawMotion ? 0 : detail)
				{
					case 0: s.Stroke = Stroke.MOVE; break;
					case 2: s.Stroke = Stroke.MIDDLE_DOWN; break;
					case 4: s.Stroke = Stroke.WHEEL_UP; break;
					case 5: s.Stroke = Stroke.WHEEL_DOWN; break;
					case 6: s.Stroke = Stroke.TILT_LEFT; break;
					case 7: s.Stroke = Stroke.TILT_RIGHT; break;
					default: continue;
				}
				X11.XQueryPointer(display, root, out IntPtr r, out IntPtr child, out s.X, out s.Y, out int wx, out int wy, out int m);
				context.Post(_ =>
				{
					if (IsHooking)
					{
						Events?.Invoke(ref s);
					}
				}, null);
			}
			Marshal.FreeHGlobal(cookie);
			Marshal.FreeHGlobal(bits);
			X11.XCloseDisplay(display);
		}
	}
}
