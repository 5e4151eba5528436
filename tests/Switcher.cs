using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Tests.Host;

namespace Tests
{
	/// <summary>
	/// VDSwitcher run as its start command runs it, from a copy of the build output with its own
	/// settings, home (registry, and an ALSA device that writes what is played to out.raw, one
	/// file for each player: out.raw.0001 and so on) and
	/// working folder, on desktop 0 of 4.
	/// </summary>
	sealed class Switcher : IDisposable
	{
		public readonly string Dir = TempDir();
		public readonly Process Process;

		public string Config => Path.Combine(Dir, "VDSwitcher.exe.config");
		/// <summary>
		/// The samples played so far. Each switch starts two players, each writing a file of its
		/// own: in one shared file the later opening could truncate what the other had written.
		/// </summary>
		public byte[] Played => SoundFiles.OrderBy(f => f).SelectMany(File.ReadAllBytes).ToArray();

		public string[] SoundFiles => Directory.GetFiles(Dir, "out.raw*");

		public Switcher(params string[] settings)
		{
			X("set_num_desktops 4");
			X("set_desktop 0");
			X("mousemove 512 384");
			foreach (string file in Directory.GetFiles(Path.Combine(Root, "VDSwitcher/bin/Debug/net48")))
				File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
			File.WriteAllText(Path.Combine(Dir, ".asoundrc"), "pcm.!default { type file; slave.pcm \"null\"; file \"out.raw\"; format \"raw\"; truncate false }\n");
			Set(Config, settings);
			ProcessStartInfo info = new ProcessStartInfo("mono", "VDSwitcher.exe") { UseShellExecute = false, WorkingDirectory = Dir };
			info.EnvironmentVariables["HOME"] = Dir;
			Process = Process.Start(info);
			// The About box shows as a splash, then hides.
			Assert.True(Until(() => AboutShown));
			Assert.True(Until(() => !AboutShown));
		}

		public bool AboutShown => X("search --onlyvisible --name ^VDSwitcher$") != "";

		/// <summary>
		/// Clicks the item (About, Enable, Reload, Close) of the tray icon's menu, or leaves it open.
		/// </summary>
		public void Menu(int item = -1)
		{
			// The number shown over the screen takes the clicks while it lasts.
			Until(() => Pixels(Color.Lime, Screen) == 0);
			Thread.Sleep(300);
			X("mousemove 1010 12 click 3");
			Thread.Sleep(700);
			if (item >= 0)
				X($"mousemove 940 {24 + 22 * item} click 1");
			Thread.Sleep(300);
		}

		/// <summary>
		/// Rewrites the settings, then restarts through a *.newcfg file, which takes them afresh.
		/// </summary>
		public void Reload(params string[] settings)
		{
			Set(Config, settings);
			File.AppendAllText(Path.Combine(Dir, "settings.newcfg"), "x");
			Thread.Sleep(3000);
		}

		/// <summary>
		/// Moves the pointer there and presses the X button, then waits out RepeatLimit.
		/// </summary>
		public int Click(int x, int y, int button)
		{
			X($"mousemove {x} {y}");
			Thread.Sleep(200);
			X($"click {button}");
			Thread.Sleep(700);
			return Desktop;
		}

		public void Dispose()
		{
			if (!Process.HasExited)
				Process.Kill();
			Process.WaitForExit();
			Directory.Delete(Dir, true);
		}
	}
}
