using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

// The programs share one display, its desktops and its pointer.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives the programs on the display that stubs/shell.sh prepared, as a person would.
	/// </summary>
	static class Host
	{
		public static readonly Rectangle Screen = new Rectangle(0, 0, 1024, 768);

		public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

		public static string Run(string file, string args, string dir = null)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir ?? Root };
			using (Process p = Process.Start(info))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output.Trim();
			}
		}

		public static string X(string args) => Run("xdotool", args);

		public static int Desktop => int.Parse(X("get_desktop"));

		public static int ExitCodeAfterExit(this Process p)
		{
			p.WaitForExit();
			return p.ExitCode;
		}

		public static Process Settings(string source, string target, string dir) =>
			Process.Start(new ProcessStartInfo("mono", $"\"{Root}/Settings/bin/Debug/net48/Settings.exe\" {source} {target}") { UseShellExecute = false, WorkingDirectory = dir });

		/// <summary>
		/// Answers the message box titled title with its OK button.
		/// </summary>
		public static void CloseBox(string title)
		{
			Assert.True(Until(() => X("getactivewindow getwindowname") == title));
			Thread.Sleep(500);
			X("key Return");
		}

		public static bool Until(Func<bool> done, int ms = 10000)
		{
			for (int i = 0; i < ms / 100 && !done(); i++)
			{
				Thread.Sleep(100);
			}
			return done();
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "vds-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Get(string config, string name)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(config);
			return doc.SelectSingleNode($"//setting[@name='{name}']/value")?.InnerText;
		}

		/// <summary>
		/// Sets "Name=Value" settings in the file; "-Name" removes one.
		/// </summary>
		public static void Set(string config, params string[] settings)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(config);
			foreach (string setting in settings)
			{
				string[] pair = setting.TrimStart('-').Split('=');
				XmlNode node = doc.SelectSingleNode($"//setting[@name='{pair[0]}']");
				if (setting.StartsWith("-"))
					node.ParentNode.RemoveChild(node);
				else
					node.SelectSingleNode("value").InnerText = pair[1];
			}
			doc.Save(config);
		}

		/// <summary>
		/// Counts the pixels of the colour in the area of the screen, every other pixel of every other row.
		/// </summary>
		public static int Pixels(Color color, Rectangle area)
		{
			string shot = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			Run("import", $"-window root {shot}");
			int count = 0;
			using (Bitmap bitmap = new Bitmap(shot))
			{
				for (int y = area.Top; y < area.Bottom; y += 2)
					for (int x = area.Left; x < area.Right; x += 2)
						count += bitmap.GetPixel(x, y).ToArgb() == color.ToArgb() ? 1 : 0;
			}
			File.Delete(shot);
			return count;
		}
	}
}
