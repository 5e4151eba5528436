/*
 * Drives VDSwitcher with xdotool button clicks and pointer moves, then reads back the desktop.
 * Button 2 is the middle button, 4 and 5 are wheel up and down, and 6 and 7 are tilt left and
 * right, as in the hook's mapping. The tests cover edges, corners, wheel direction, toggling, side
 * modes, the switch method, wrap-around, the repeat limit and tablet mode.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using Xunit;
using static Tests.Host;

namespace Tests
{
	/// <summary>
	/// Where and when the mouse switches the desktop, on VDSwitcher as started.
	/// </summary>
	public class RulesTests
	{
		[Fact]
		public void WheelAtAnEdgeAndTiltAnywhereSwitch()
		{
			using (Switcher s = new Switcher())
			{
				// Wheel down at the right edge goes forward and wheel up goes back; the tilts also
				// work in the middle of the screen.
				Assert.Equal(1, s.Click(1020, 384, 5));
				Assert.Equal(0, s.Click(1020, 384, 4));
				Assert.Equal(1, s.Click(512, 384, 7));
				Assert.Equal(0, s.Click(512, 384, 6));
				// Not away from the edges, nor within NoChangeCorner of a corner.
				Assert.Equal(0, s.Click(512, 384, 5));
				// y=700 lies within 100 px of the bottom and x=1020 within 100 px of the right, so
				// this point is a corner.
				Assert.Equal(0, s.Click(1020, 700, 5));

				// With Wheel=Reverse, wheel up goes forward; only the left edge counts, and tilts
				// are ignored.
				s.Reload("Wheel=Reverse", "Tilt=False", "Edge=Left");
				Assert.Equal(1, s.Click(3, 384, 4));
				Assert.Equal(0, s.Click(3, 384, 5));
				// x=1020 is on the right edge, which Edge=Left no longer names.
				Assert.Equal(0, s.Click(1020, 384, 4));
				Assert.Equal(0, s.Click(512, 384, 7));
			}
		}

		[Fact]
		public void MiddleClickAndTheMenuTurnSwitchingOffAndOn()
		{
			Rectangle check = new Rectangle(874, 36, 20, 20);
			Color mark = Color.FromArgb(133, 146, 181);
			using (Switcher s = new Switcher())
			{
				// A middle click toggles switching; the first click turns it off and the second
				// turns it back on.
				s.Click(1020, 384, 2);
				Assert.Equal(0, s.Click(1020, 384, 5));
				s.Click(1020, 384, 2);
				Assert.Equal(1, s.Click(1020, 384, 5));

				s.Menu(1);
				Assert.Equal(1, s.Click(1020, 384, 5));
				s.Menu();
				// No pixels of the mark colour inside the check box means the menu item shows no
				// check.
				Assert.Equal(0, Pixels(mark, check));
				s.Menu(1);
				Assert.Equal(2, s.Click(1020, 384, 5));
				s.Menu();
				Assert.True(Until(() => Pixels(mark, check) != 0));
				X("key Escape");
			}
		}

		[Fact]
		public void PushingThePointerToASideSwitchesInNoWheelAndTabletMode()
		{
			using (Switcher s = new Switcher("SideMode=NoWheel"))
			{
				// Again and again while it stays there.
				X("mousemove 1020 384");
				// Held at the right edge, the pointer climbs to the last desktop, 3; held at the
				// left edge, it comes back down to 1.
				Assert.True(Until(() => Desktop == 3));
				X("mousemove 3 384");
				Assert.True(Until(() => Desktop == 1));
				X("mousemove 512 384");

				s.Reload("SideMode=Tablet");
				X("mousemove 1020 384");
				// After 3 s of holding still at the edge in Tablet mode, only one more switch has
				// happened.
				Thread.Sleep(3000);
				Assert.Equal(2, Desktop);
				// Again only after the pointer has moved away.
				X("mousemove 512 384");
				Thread.Sleep(300);
				X("mousemove 1020 384");
				Assert.True(Until(() => Desktop == 3));
			}
		}

		[Fact]
		public void UseApiChoosesTheShellsKeysOrTheApi()
		{
			using (Switcher s = new Switcher())
			{
				// While Alt is held the shell's Ctrl+Win+Right does not match: only the API switches.
				X("keydown Alt_L");
				// The finally block releases Alt even when an assert fails, so later tests do not
				// run with Alt held.
				try
				{
					Assert.Equal(0, s.Click(1020, 384, 5));
					s.Reload("UseApi=True");
					Assert.Equal(1, s.Click(1020, 384, 5));
				}
				finally
				{
					X("keyup Alt_L");
				}
			}
		}

		[Fact]
		public void WrapAroundAndRepeatLimit()
		{
			using (Switcher s = new Switcher())
			{
				// With wrap-around, going back from desktop 0 lands on the last desktop, 3, and
				// going forward from 3 wraps to 0.
				Assert.Equal(3, s.Click(1020, 384, 4));
				Assert.Equal(0, s.Click(1020, 384, 5));
				// The second switch within RepeatLimit ms is refused.
				X("click --repeat 2 --delay 100 5");
				Thread.Sleep(700);
				Assert.Equal(1, Desktop);

				s.Reload("WrapAround=False");
				X("set_desktop 0");
				// Without wrap-around, the first desktop stays put when going back, and the last
				// stays put when going forward.
				Assert.Equal(0, s.Click(1020, 384, 4));
				X("set_desktop 3");
				Assert.Equal(3, s.Click(1020, 384, 5));
			}
		}

		[Fact]
		public void NothingSwitchesInTabletMode()
		{
			using (Switcher s = new Switcher())
			{
				// Writes TabletMode=1 into Mono's file-based registry layout under s.Dir, at the
				// key that VDSHelper.IsDesktopMode reads.
				string key = Path.Combine(s.Dir, ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/immersiveshell");
				Directory.CreateDirectory(key);
				File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"TabletMode\" type=\"int\">1</value></values>");
				// In tablet mode neither the wheel at an edge nor a tilt switches the desktop.
				Assert.Equal(0, s.Click(1020, 384, 5));
				Assert.Equal(0, s.Click(512, 384, 7));
			}
		}
	}
}
