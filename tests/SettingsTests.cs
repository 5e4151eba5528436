/*
 * Tests the settings tool run as its own process with a source (a profile number or a config file
 * path) and a target config file, checking the keys written to the target and the exit code. Each
 * test instance gets a fresh temporary folder. Run starts the tool through Host.Settings in that
 * folder, optionally closes a message box by its title, waits up to 20 seconds and returns the
 * exit code.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Tests.Host;

namespace Tests
{
	/// <summary>
	/// Settings.exe SOURCE TARGET.
	/// </summary>
	public class SettingsTests
	{
		private readonly string dir = TempDir();

		/// <summary>
		/// The box is the title of a message box the tool shows; it is closed before the wait so
		/// the process can reach its exit.
		/// </summary>
		private int Run(string source, string target, string box = null)
		{
			using (var p = Settings(source, target, dir))
			{
				if (box != null)
					CloseBox(box);
				Assert.True(p.WaitForExit(20000));
				return p.ExitCode;
			}
		}

		[Theory]
		[InlineData(1, "Left,Top,Bottom,Right", "10", "False", "100", "Lime", "100", "True")]
		[InlineData(2, "Left,Top,Bottom,Right", "10", "NoWheel", "200", "Lime", "600", "True")]
		[InlineData(3, "Left,Top,Bottom,Right", "100", "Tablet", "0", "Lime", "600", "True")]
		[InlineData(4, "Left,Top,Bottom,Right", "10", "False", "200", "MediumSpringGreen", "100", "True")]
		[InlineData(5, "none", "10", "False", "200", "Lime", "600", "False")]
		public void ProfileWritesANewSettingsFile(int profile, string edge, string edgeWidth, string sideMode, string corner, string color, string fontSize, string tilt)
		{
			string target = Path.Combine(dir, "VDSwitcher.exe.config");
			Assert.Equal(0, Run(profile.ToString(), target));
			// Only profile 4 expects Number False and DispDuration 800. SoundVolume 50 and UseApi
			// False are expected for every profile.
			Assert.Equal(new[] { edge, edgeWidth, sideMode, corner, color, fontSize, tilt, profile == 4 ? "False" : "True", profile == 4 ? "800" : "1000", "50", "False" },
				new[] { "Edge", "EdgeWidth", "SideMode", "NoChangeCorner", "FontColor", "FontSize", "Tilt", "Number", "DispDuration", "SoundVolume", "UseApi" }.Select(n => Get(target, n)));
		}

		[Fact]
		public void FileIsCopiedIntoAnotherKeepingItsOtherContent()
		{
			string a = Path.Combine(dir, "a.config"), b = Path.Combine(dir, "b.config");
			Assert.Equal(0, Run("4", a));
			// The source lacks the optional keys.
			Set(a, "Wheel=Reverse", "SoundFile=", "-DateTime", "-DateTimeFormat", "-SoundVolume", "-UseApi");
			Assert.Equal(0, Run("2", b));
			// Adds an entry the source lacks, so the last check can show that copying leaves the
			// target's own content in place.
			File.WriteAllText(b, File.ReadAllText(b).Replace("</configuration>", "<appSettings><add key=\"kept\" value=\"1\" /></appSettings></configuration>"));

			Assert.Equal(0, Run(a, b));
			foreach (string name in new[] { "Edge", "SideMode", "NoChangeCorner", "Number", "FontColor", "DispDuration", "FontSize", "Wheel", "SoundFile" })
				Assert.Equal(Get(a, name), Get(b, name));
			// These are the values expected in the target for the keys dropped from the source.
			Assert.Equal(new[] { "False", "MM/dd HH:mm", "50", "False" }, new[] { "DateTime", "DateTimeFormat", "SoundVolume", "UseApi" }.Select(n => Get(b, n)));
			Assert.Contains("kept", File.ReadAllText(b));
		}

		[Fact]
		public void ErrorsEndWithTheirCodes()
		{
			string good = Path.Combine(dir, "good.config"), noEdge = Path.Combine(dir, "noedge.config"), noGroup = Path.Combine(dir, "nogroup.config");
			Assert.Equal(0, Run("1", good));
			File.Copy(good, noEdge);
			Set(noEdge, "-Edge");
			File.WriteAllText(noGroup, "<?xml version=\"1.0\"?><configuration><appSettings /></configuration>");

			// A missing source file ends with 1 after a warning box, and a source without Edge or
			// with an empty appSettings ends with 2 after an error box.
			Assert.Equal(1, Run(Path.Combine(dir, "missing.config"), Path.Combine(dir, "t1.config"), "ワーニング"));
			Assert.Equal(2, Run(noEdge, Path.Combine(dir, "t2.config"), "エラー"));
			Assert.Equal(2, Run(noGroup, Path.Combine(dir, "t3.config"), "エラー"));
			// Profiles 0 and 6 fall outside 1 to 5, so the tool exits with 1, shows no box and
			// writes no target. A target in a folder that does not exist gives 255.
			Assert.Equal(1, Run("0", Path.Combine(dir, "t4.config")));
			Assert.Equal(1, Run("6", Path.Combine(dir, "t5.config")));
			Assert.False(File.Exists(Path.Combine(dir, "t5.config")));
			Assert.Equal(255, Run("1", Path.Combine(dir, "nofolder", "t6.config")));
		}
	}
}
