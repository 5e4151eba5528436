// Stand-in for the Windows virtual-desktop library that VDSwitcher calls: the desktops are the
// EWMH desktops of the X window manager (_NET_NUMBER_OF_DESKTOPS, _NET_CURRENT_DESKTOP).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WindowsDesktop
{
	public class VirtualDesktopDestroyEventArgs : EventArgs
	{
		public VirtualDesktop Destroyed { get; }

		public VirtualDesktopDestroyEventArgs(VirtualDesktop destroyed)
		{
			Destroyed = destroyed;
		}
	}

	public class VirtualDesktopChangedEventArgs : EventArgs
	{
		public VirtualDesktop OldDesktop { get; }
		public VirtualDesktop NewDesktop { get; }

		public VirtualDesktopChangedEventArgs(VirtualDesktop oldDesktop, VirtualDesktop newDesktop)
		{
			OldDesktop = oldDesktop;
			NewDesktop = newDesktop;
		}
	}

	public class VirtualDesktop
	{
		private static bool pinned;

		public static event EventHandler<VirtualDesktop> Created;
		public static event EventHandler<VirtualDesktopDestroyEventArgs> Destroyed;
		public static event EventHandler<VirtualDesktopChangedEventArgs> CurrentChanged;

		/// <summary>
		/// The number of the desktop in the window manager, from 0.
		/// </summary>
		public int Number { get; }

		private VirtualDesktop(int number)
		{
			Number = number;
		}

		static VirtualDesktop()
		{
			// Watches the root window's properties, whoever changes them.
			new Thread(Watch) { IsBackground = true }.Start();
		}

		public static VirtualDesktop[] GetDesktops()
		{
			return Enumerable.Range(0, Read("_NET_NUMBER_OF_DESKTOPS")).Select(i => new VirtualDesktop(i)).ToArray();
		}

		public static VirtualDesktop Current => new VirtualDesktop(Read("_NET_CURRENT_DESKTOP"));

		public void Switch()
		{
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			X11.SendToRoot(display, X11.XDefaultRootWindow(display), "_NET_CURRENT_DESKTOP", Number, 0);
			X11.XCloseDisplay(display);
		}

		/// <summary>
		/// From now on the program's own top-level windows are shown on every desktop.
		/// </summary>
		public static void PinApplication(string appId)
		{
			// appId is ignored in this stub, unlike the library, which pins the application with
			// that id.
			pinned = true;
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			Pin(display);
			X11.XCloseDisplay(display);
		}

		internal static void Move(IntPtr display, IntPtr window, long number)
		{
			// Mono's control handle is the client window inside the top-level window that the
			// window manager manages.
			X11.XQueryTree(display, window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
			if (children != IntPtr.Zero)
			{
				X11.XFree(children);
			}
			X11.SendToRoot(display, parent, "_NET_WM_DESKTOP", number, 2);
		}

		private static void Pin(IntPtr display)
		{
			Form[] forms;
			try
			{
				forms = Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToArray();
			}
			catch (InvalidOperationException)
			{
				// The list changed meanwhile: the window manager's next list change comes back here.
				return;
			}
			foreach (Form form in forms)
			{
				Move(display, form.Handle, 0xFFFFFFFF);
			}
		}

		private static int Read(string name)
		{
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			int value = Read(display, name);
			X11.XCloseDisplay(display);
			return value;
		}

		private static int Read(IntPtr display, string name)
		{
			long[] value = X11.GetProperty(display, X11.XDefaultRootWindow(display), name);
			return value.Length == 0 ? 0 : (int)value[0];
		}

		private static void Watch()
		{
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			IntPtr root = X11.XDefaultRootWindow(display);
			IntPtr countAtom = X11.XInternAtom(display, "_NET_NUMBER_OF_DESKTOPS", false);
			IntPtr currentAtom = X11.XInternAtom(display, "_NET_CURRENT_DESKTOP", false);
			IntPtr clientsAtom = X11.XInternAtom(display, "_NET_CLIENT_LIST", false);
			int count = Read(display, "_NET_NUMBER_OF_DESKTOPS");
			int current = Read(display, "_NET_CURRENT_DESKTOP");
			X11.XSelectInput(display, root, (IntPtr)0x400000);              // PropertyChangeMask
			IntPtr ev = Marshal.AllocHGlobal(X11.EventSize);
			while (X11.NextEvent(display, ev, () => true))
			{
				IntPtr atom = Marshal.ReadIntPtr(ev, 40);
				if (Marshal.ReadInt32(ev, 0) != 28)  // PropertyNotify
				{
					continue;
				}
				if (atom == countAtom)
				{
					int now = Read(display, "_NET_NUMBER_OF_DESKTOPS");
					for (; count < now; count++)
					{
						Created?.Invoke(null, new VirtualDesktop(count));
					}
					for (; now < count; count--)
					{
						Destroyed?.Invoke(null, new VirtualDesktopDestroyEventArgs(new VirtualDesktop(count - 1)));
					}
				}
				else if (atom == currentAtom)
				{
					int now = Read(display, "_NET_CURRENT_DESKTOP");
					if (now != current)
					{
						VirtualDesktop old = new VirtualDesktop(current);
						current = now;
						CurrentChanged?.Invoke(null, new VirtualDesktopChangedEventArgs(old, new VirtualDesktop(now)));
					}
				}
				else if (atom == clientsAtom && pinned)
				{
					Pin(display);
				}
			}
		}

		public override bool Equals(object obj)
		{
			return obj is VirtualDesktop desktop && desktop.Number == Number;
		}

		public override int GetHashCode()
		{
			return Number;
		}
	}

	public static class VirtualDesktopHelper
	{
		public static void MoveToDesktop(IntPtr hWnd, VirtualDesktop desktop)
		{
			IntPtr display = X11.XOpenDisplay(IntPtr.Zero);
			VirtualDesktop.Move(display, hWnd, desktop.Number);
			X11.XCloseDisplay(display);
		}
	}
}
