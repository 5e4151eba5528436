/*
 * Switches the desktop by sending synthetic key events: Ctrl and Win go down, then the given key
 * goes down and up, then Win and Ctrl come up.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VDSwitcher
{
	/// <summary>
	/// Switches the virtual desktop with the shell's shortcut, Ctrl+Win+Left or Ctrl+Win+Right.
	/// </summary>
	public static class KeySimulate
	{
		private const int KEYEVENTF_KEYUP = 0x2;

		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

		public static void ChangeDesktop(int key)
		{
			// The modifiers are pressed first and released last, so the shell sees one chord.
			keybd_event((byte)Keys.ControlKey, 0, 0, 0);
			keybd_event((byte)Keys.LWin, 0, 0, 0);
			keybd_event((byte)key, 0, 0, 0);
			keybd_event((byte)key, 0, KEYEVENTF_KEYUP, 0);
			keybd_event((byte)Keys.LWin, 0, KEYEVENTF_KEYUP, 0);
			keybd_event((byte)Keys.ControlKey, 0, KEYEVENTF_KEYUP, 0);
		}
	}
}
