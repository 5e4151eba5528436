using System.IO;
using System.Threading;
using Xunit;
using static Tests.Host;

namespace Tests
{
	/// <summary>
	/// VDSwitcher's start, tray menu, restart, and desktops changed by others.
	/// </summary>
	public class SwitcherTests
	{
		[Fact]
		public void StartsInTheTrayAndTheMenuShowsAndCloses()
		{
			using (Switcher s = new Switcher())
			{
				s.Menu(0);
				Assert.True(Until(() => s.AboutShown));
				// The About box's Close button hides it.
				X("search --onlyvisible --name ^VDSwitcher$ windowactivate --sync key space");
				Assert.True(Until(() => !s.AboutShown));
				s.Menu(3);
				Assert.True(s.Process.WaitForExit(10000));
			}
		}

		[Fact]
		public void ReloadRestartsWithTheChangedSettings()
		{
			using (Switcher s = new Switcher())
			{
				// Pushing the pointer to a side switches in NoWheel mode only.
				X("mousemove 1020 384");
				Thread.Sleep(2500);
				Assert.Equal(0, Desktop);
				X("mousemove 512 384");
				Assert.Equal(0, Settings("2", s.Config, s.Dir).ExitCodeAfterExit());
				s.Menu(2);
				Assert.True(Until(() => !s.AboutShown));
				X("mousemove 1020 384");
				Assert.True(Until(() => Desktop > 0));
				X("mousemove 512 384");

				s.Reload("SideMode=False");
				int desktop = Desktop;
				X("mousemove 1020 384");
				Thread.Sleep(2500);
				Assert.Equal(desktop, Desktop);
				Assert.False(s.Process.HasExited);
			}
		}

		[Fact]
		public void FollowsDesktopsChangedElsewhere()
		{
			using (Switcher s = new Switcher())
			{
				X("set_desktop 2");
				Thread.Sleep(1000);
				Assert.Equal(3, s.Click(1020, 384, 5));
				X("set_num_desktops 6");
				Thread.Sleep(1000);
				Assert.Equal(4, s.Click(1020, 384, 5));
				Assert.Equal(5, s.Click(1020, 384, 5));
				X("set_num_desktops 3");
				Thread.Sleep(1000);
				Assert.Equal(2, Desktop);
				// WrapAround: the last of three goes to the first.
				Assert.Equal(0, s.Click(1020, 384, 5));
			}
		}
	}
}
