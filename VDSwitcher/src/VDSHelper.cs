using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VDSwitcher
{
	/// <summary>
	/// The rules of where and when the mouse switches the desktop, read from VDCSettings.
	/// </summary>
	public static class VDSHelper
	{
		/// <summary>
		/// Whether the Edge setting names the edge (left, right, top, bottom).
		/// </summary>
		public static bool IsSettingEdge(string name)
		{
			return VDCSettings.Default.Edge.Split(',').Any(x => x.Trim().ToLower() == name.ToLower());
		}

		/// <summary>
		/// Whether the cursor lies within NoChangeCorner px of a corner of the screen.
		/// </summary>
		public static bool IsCorner(Rectangle screenArea)
		{
			return IsCorner(screenArea, Cursor.Position);
		}

		private static bool IsCorner(Rectangle screenArea, Point p)
		{
			int corner = VDCSettings.Default.NoChangeCorner;
			return (p.X < screenArea.Left + corner || screenArea.Right - corner < p.X)
				&& (p.Y < screenArea.Top + corner || screenArea.Bottom - corner < p.Y);
		}

		/// <summary>
		/// Whether the point lies on an edge that Edge names, outside the corners.
		/// </summary>
		private static bool IsEdge(Rectangle screenArea, Point p)
		{
			int width = VDCSettings.Default.EdgeWidth;
			return !IsCorner(screenArea, p)
				&& ((IsSettingEdge("left") && p.X < screenArea.Left + width)
				|| (IsSettingEdge("right") && screenArea.Right - width < p.X)
				|| (IsSettingEdge("top") && p.Y < screenArea.Top + width)
				|| (IsSettingEdge("bottom") && screenArea.Bottom - width < p.Y));
		}

		/// <summary>
		/// Whether the mouse event may switch the desktop: at an edge, or a tilt while Tilt is on.
		/// </summary>
		public static bool IsConditionChange(Rectangle screenArea, MouseHook.GlobalMouseHook.StateMouse s)
		{
			bool tilt = s.Stroke == MouseHook.GlobalMouseHook.Stroke.TILT_LEFT || s.Stroke == MouseHook.GlobalMouseHook.Stroke.TILT_RIGHT;
			return (tilt && VDCSettings.Default.Tilt) || IsEdge(screenArea, new Point(s.X, s.Y));
		}

		/// <summary>
		/// Whether the cursor has just come to an edge from prev.
		/// </summary>
		public static bool IsConditionShow(Rectangle screenArea, Point prev)
		{
			return IsEdge(screenArea, Cursor.Position) && !IsEdge(screenArea, prev);
		}

		/// <summary>
		/// False while Windows' tablet mode is on.
		/// </summary>
		public static bool IsDesktopMode()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\ImmersiveShell"))
			{
				return !(key?.GetValue("TabletMode") is int mode && mode == 1);
			}
		}
	}
}
