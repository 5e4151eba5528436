/*
 * Runs a hidden tray form that switches Windows virtual desktops from mouse input. A global mouse
 * hook (wheel and tilt strokes) and a one-second timer (cursor at a screen edge) post private
 * window messages to the form. WndProc handles those messages: it steps the tracked desktop index
 * left or right, either by simulated keys or through the desktop API, then plays a sound and shows
 * a number form on each screen. The hook, the timer and WndProc share the desktop cache, the
 * current index, the prev point and the repeating flag. Writing a *.newcfg file or choosing Reload
 * sets a restart flag and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowsDesktop;
using Microsoft.Win32;

using System.IO;
using System.Threading;

using MouseHook;

namespace VDSwitcher
{
	public class Form1 : Form
	{
		#region Define.

		private const int WM_USER = 0x400;

		/// <summary>
		/// Private messages for this form: step left, step right, and show the current desktop. For
		/// the show message, a wParam of 1 also plays the switch sound.
		/// </summary>
		private const int WM_USER_LEFT = WM_USER + 10;
		private const int WM_USER_RIGHT = WM_USER + 11;
		private const int WM_USER_SHOW = WM_USER + 12;

		#endregion // Define.

		#region Variable.

		// Virtual display number currently displayed.
		private int currentOfDesktopNumber = 0;

		// Whether desktop switching is enabled.
		private bool VDSEnable = true;

		// It is for reloading a file.
		private FileSystemWatcher watcher = null;

		#endregion // Variable.

		#region P/Invoke

		/// <summary>
		/// Queues a message to the window and returns without waiting, so the handling happens
		/// later inside WndProc on the form's message loop.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostMessageA")]
		private static extern int PostMessage(IntPtr hwnd, int msg, int wParam, int lParam);

		[DllImport("kernel32.dll")]
		private static extern bool Beep(uint dwFreq, uint dwDuration);

		[DllImport("User32.Dll")]
		private static extern IntPtr GetDesktopWindow();

		#endregion // P/Invoke

		#region VirtualDesktop operation.

		/// <summary>
		/// Linear search of the cached desktops array. A desktop that is not found gives 0, so an
		/// unknown desktop is treated as the first one.
		/// </summary>
		private int VirtualDesktop_FromDesktop(VirtualDesktop desktop)
		{
			for (int i = 0; i < desktops.Count(); ++i)
			{
				if (desktop.Equals(desktops[i]))
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Indexes the array cached by the last GetDesktops call; callers choose i from
		/// currentOfDesktopNumber and VirtualDesktop_Count.
		/// </summary>
		private VirtualDesktop VirtualDesktop_FromIndex(int i)
		{
			return desktops[i];
		}

		private void VirtualDesktop_MakeVisible(VirtualDesktop desktop)
		{
			// A null desktop is ignored by the null-conditional call.
			desktop?.Switch();
		}

		private void VirtualDesktop_MoveWindow(IntPtr h, VirtualDesktop desktop)
		{
			VirtualDesktopHelper.MoveToDesktop(h, desktop);
		}

		private int VirtualDesktop_Count()
		{
			// Queries the live desktop list, not the cached desktops array.
			return VirtualDesktop.GetDesktops().Count();
		}

		#endregion // VirtualDesktop operation

		#region Temporary variable.
		/// <summary>
		/// Static list of number forms, one per screen; after InitialScreen, entry i matches the
		/// i-th screen in device-name order.
		/// </summary>
		private static List<VDSwitcher> numberForms;
		private SoundPlayer player = null;
		private string soundfile;
		/// <summary>
		/// Wave bytes played on a switch; an empty array means PlaySound returns without sound.
		/// </summary>
		private byte[] soundbinary;

		/// <summary>
		/// Tick counter used by timer1_Tick: the form hides on the tick where the counter equals 2,
		/// and edge handling starts only after that tick.
		/// </summary>
		private int first;

		/// <summary>
		/// Time since the last switch; WndProc refuses a new switch until RepeatLimit milliseconds
		/// have passed.
		/// </summary>
		private Stopwatch sw;

		// The virtual desktop currently being used.
		private VirtualDesktop[] desktops = null;

		/// <summary>
		/// Last cursor point seen by the hook or the timer; it is set to (0,0) after a switch.
		/// </summary>
		private Point prev = new Point(100, 100);
		#endregion // Temporary variable.

		#region Controls.

		private IContainer components;
		private Button button1;
		private LinkLabel linkLabel1;
		private Label label1;
		private Label label2;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.Timer timer1;
		private NotifyIcon notifyIcon1;
		private Label label3;
		private Label label4;
		private LinkLabel linkLabel0;
		private PictureBox pictureBox1;
		private Label label5;
		private ToolStripMenuItem enableToolStripMenuItem;
		private ToolStripMenuItem reloadToolStripMenuItem;

		#endregion // Controls.

		#region Form.

		public Form1()
		{
			this.InitializeComponent();

			this.ShowInTaskbar = false;

			// Necessary for virtual desktop management.
			desktops = VirtualDesktop.GetDesktops();
			// Index of the desktop shown at startup, within the cache just loaded.
			currentOfDesktopNumber = VirtualDesktop_FromDesktop(VirtualDesktop.Current);

			// Generate a form for the character display.
			numberForms = new List<VDSwitcher>();
			// Forms are only created here; their positions and sizes are set by InitialScreen at
			// the end of the constructor.
			foreach (Screen s in Screen.AllScreens)
			{
				numberForms.Add(new VDSwitcher());
			}

			// Read the sound file.
			soundfile = VDCSettings.Default.SoundFile.Trim();
			// While Sound is on, an empty path selects the built-in sound, and a custom file is
			// read when it exists. Otherwise the array is empty and PlaySound stays silent.
			if (VDCSettings.Default.Sound && soundfile == "")
			{
				soundbinary = Properties.Resources.DefaultSound;
			}
			else if (VDCSettings.Default.Sound && File.Exists(soundfile))
			{
				using (FileStream fs = new FileStream(soundfile, FileMode.Open, FileAccess.Read))
				{
					soundbinary = new byte[fs.Length];

					// Reads the whole file into an array sized from the stream length.
					fs.Read(soundbinary, 0, soundbinary.Length);
				}
			}
			else
			{
				soundbinary = new byte[] { };
			}

			// Keyboard operation limitation watch.
			sw = new Stopwatch();
			sw.Start();

			// Since it is necessary, an event is registered.
			VirtualDesktop.Created += VirtualDesktop_Created;
			// Keeps the cache fresh when desktops are added or removed; CurrentChanged also posts
			// a show message, so external switches are displayed too.
			VirtualDesktop.Destroyed += VirtualDesktop_Destroyed;
			VirtualDesktop.CurrentChanged += VirtualDesktop_CurrentChanged;
			SystemEvents.DisplaySettingsChanged += SystemEvent_DisplaySettingChanged;

			// Because and put after the main part ready this on timer.
			timer1.Enabled = true;

			InitialScreen();
		}

		/// <summary>
		/// With splash false, first starts at 2, so the first timer tick (about one second) hides
		/// the form instead of the third.
		/// </summary>
		public Form1(bool splash) : this()
		{
			if (!splash)
			{
				first = 2;
			}
		}

		/// <summary>
		/// Get the screen size.
		/// </summary>
		public void InitialScreen()
		{
			// OrderBy: There is a possibility that the AllScreens order of each environment is random. 
			int i = 0;
			// Screens are sorted by device name so each entry of numberForms keeps to the same
			// monitor across calls. A screen attached after construction gets a form of its own here.
			foreach (var screen in Screen.AllScreens.OrderBy(z => z.DeviceName))
			{
				// Adds a form when there are more screens than forms, so indexing numberForms[i]
				// below stays in range.
				if (numberForms.Count <= i)
				{
					numberForms.Add(new VDSwitcher());
				}
				// Each number form covers the full bounds of its screen.
				numberForms[i].Width = screen.Bounds.Width;
				numberForms[i].Height = screen.Bounds.Height;
				numberForms[i].Left = screen.Bounds.Left;
				numberForms[i].Top = screen.Bounds.Top;
				i++;
			}
		}

		#region SystemEvent
		private void SystemEvent_DisplaySettingChanged(object sender, EventArgs e)
		{
			// When the resolution setting and arrangement color setting of the display are done, the event is issued.
			InitialScreen();
		}

		#endregion // SystemEvent

		#region MouseEvent

		// Perform launch used in VDS from mouse event

		private void hookMouse(ref MouseHook.GlobalMouseHook.StateMouse s)
		{
			// Get the position of the mouse.
			Point cursorPosition = new Point(s.X, s.Y);

			// Whether the mouse belongs to the display.
			Rectangle screenArea = Screen.AllScreens.Where(x => x.Bounds.Contains(cursorPosition)).Select(x => x.Bounds).FirstOrDefault();
			// FirstOrDefault gives an all-zero Rectangle when no screen contains the cursor; that
			// case is ignored.
			if((screenArea.X == 0) && (screenArea.Y == 0) && (screenArea.Bottom == 0) && (screenArea.Right == 0))
			{
				return;
			}
			
			// The movement of the mouse direction.
			bool conditionChange = VDSHelper.IsConditionChange(screenArea, s);
			bool conditionShow = VDSHelper.IsConditionShow(screenArea, prev);

			// 1: A switch was posted.
			int mode = 0;

			if (conditionChange || conditionShow)
			{
				if (conditionChange)
				{
					// By default wheel down steps right and wheel up steps left; a Wheel setting
					// of "reverse" (compared after ToLower) swaps them.
					MouseHook.GlobalMouseHook.Stroke right = MouseHook.GlobalMouseHook.Stroke.WHEEL_DOWN;
					MouseHook.GlobalMouseHook.Stroke left = MouseHook.GlobalMouseHook.Stroke.WHEEL_UP;
					if (VDCSettings.Default.Wheel.ToLower() == "reverse")
					{
						right = MouseHook.GlobalMouseHook.Stroke.WHEEL_UP;
						left = MouseHook.GlobalMouseHook.Stroke.WHEEL_DOWN;
					}

					// A middle click toggles switching on or off, like the Enable menu item, and
					// posts nothing.
					if (s.Stroke == MouseHook.GlobalMouseHook.Stroke.MIDDLE_DOWN)
					{
						VDSEnable = !VDSEnable;
					}
					else if ((s.Stroke == MouseHook.GlobalMouseHook.Stroke.TILT_RIGHT) || (s.Stroke == right))
					{
						PostMessage(this.Handle, WM_USER_RIGHT, 0, 0);
						mode = 1;
					}
					else if ((s.Stroke == MouseHook.GlobalMouseHook.Stroke.TILT_LEFT) || (s.Stroke == left))
					{
						PostMessage(this.Handle, WM_USER_LEFT, 0, 0);
						mode = 1;
					}
				}

				// prev is set to the event point before the show message is posted, so later
				// checks compare against this point.
				prev.X = s.X;
				prev.Y = s.Y;

				// For display only.
				if (conditionShow || (mode == 1))
				{
					// mode goes in wParam, so the sound plays only when a switch was posted.
					PostMessage(this.Handle, WM_USER_SHOW, mode, 0);
				}

				if (mode == 1)
				{
					prev.X = 0;
					prev.Y = 0;
				}
			}
			else
			{
				prev.X = s.X;
				prev.Y = s.Y;
				// Leaving the trigger areas clears repeating, which lets tablet mode switch again.
				repeating = false;
			}
		}

		#endregion // MouseEvent

		/// <summary>
		/// Hide the form.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		private void VirtualDesktop_Created(object sender, VirtualDesktop e)
		{
			// Regenerate when a desktop is added.
			desktops = VirtualDesktop.GetDesktops();
		}

		private void VirtualDesktop_Destroyed(object sender, VirtualDesktopDestroyEventArgs e)
		{
			// Regenerate when the desktop is removed.
			desktops = VirtualDesktop.GetDesktops();
		}

		/// <summary>
		/// Occurs when the displayed desktop is changed.
		/// </summary>
		private void VirtualDesktop_CurrentChanged(object sender, VirtualDesktopChangedEventArgs e)
		{
			PostMessage(this.Handle, WM_USER_SHOW, 1, 0);
		}

		private void button2_Click(object sender, EventArgs e)
		{
		}

		private bool repeating = false;

		private void timer1_Tick(object sender, EventArgs e)
		{
			// With first starting at 0, ticks 1 and 2 only count; tick 3 hides the form and goes
			// on to the edge checks.
			if (first++ == 2)
			{
				// Due to the problem of automatic generation of empty form, hide it and fix it.
				this.Hide();
				// A restarted form, started transparent, is fully opaque from now on.
				Opacity = 1.0;
			}
			if (first <= 2)
			{
				return;
			}

			// Mouse position.
			int mouseX = Cursor.Position.X;
			int mouseY = Cursor.Position.Y;

			// Same off-screen test as in hookMouse.
			Rectangle screenArea = Screen.AllScreens.Where(z => z.Bounds.Contains(Cursor.Position)).Select(z => z.Bounds).FirstOrDefault();
			if((screenArea.X == 0) && (screenArea.Y == 0) && (screenArea.Bottom == 0) && (screenArea.Right == 0))
			{
				return;
			}

			// Processing when the mouse is stationary.
			bool IsConditionShow = VDSHelper.IsConditionShow(screenArea, prev);

			// Squared distance from the previous tick. Moving 3 right and 3 down gives 18, which
			// is under 20, so repeating stays set; moving 4 and 3 gives 25, which clears it.
			int moveDistance = (prev.X - mouseX) * (prev.X - mouseX) + (prev.Y - mouseY) * (prev.Y - mouseY);
			if (repeating)
			{
				repeating = moveDistance < 20;
			}

			int mode = 0;

			// Move switches when the mouse is at coordinates other than the corners of the display.
			if (!VDSHelper.IsCorner(screenArea))
			{
				// Determine if you are using nowheel and tablet mode.
				if (VDCSettings.Default.SideMode.ToLower() == "nowheel" && (mouseX < screenArea.Left + VDCSettings.Default.EdgeWidth))
				{
					// The switch is posted only if the edge is enabled in the settings, but the
					// edge still counts as a show condition.
					if (VDSHelper.IsSettingEdge("left"))
					{
						PostMessage(this.Handle, WM_USER_LEFT, 0, 0);
						mode = 1;
					}
					IsConditionShow = true;
				}
				else if (VDCSettings.Default.SideMode.ToLower() == "tablet" && (mouseX < screenArea.Left + VDCSettings.Default.EdgeWidth) && !repeating)
				{
					if (VDSHelper.IsSettingEdge("left"))
					{
						PostMessage(this.Handle, WM_USER_LEFT, 0, 0);
						mode = 1;
					}
					IsConditionShow = true;
				}
				else if (VDCSettings.Default.SideMode.ToLower() == "nowheel" && (screenArea.Right - VDCSettings.Default.EdgeWidth < mouseX))
				{
					if (VDSHelper.IsSettingEdge("right"))
					{
						PostMessage(this.Handle, WM_USER_RIGHT, 0, 0);
						mode = 1;
					}
					IsConditionShow = true;
				}
				else if (VDCSettings.Default.SideMode.ToLower() == "tablet" && (screenArea.Right - VDCSettings.Default.EdgeWidth < mouseX) && !repeating)
				{
					if (VDSHelper.IsSettingEdge("right"))
					{
						PostMessage(this.Handle, WM_USER_RIGHT, 0, 0);
						mode = 1;
					}
					IsConditionShow = true;
				}
			}

			prev.X = mouseX;
			prev.Y = mouseY;

			if (IsConditionShow)
			{
				// The show message is posted only when at least one edge is enabled.
				if (VDSHelper.IsSettingEdge("left") || VDSHelper.IsSettingEdge("right"))
				{
					PostMessage(this.Handle, WM_USER_SHOW, mode, 0);
				}

				// After a switch, repeating blocks further tablet-mode switches until the cursor
				// moves at least the squared distance of 20.
				repeating = mode == 1;
				if (mode == 1 && VDCSettings.Default.SideMode.ToLower() == "nowheel")
				{
					// In nowheel mode prev is reset to the origin after a switch.
					prev.X = 0;
					prev.Y = 0;
				}
			}

		}

		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Releases the global hook so it does not outlive this form.
			if (MouseHook.GlobalMouseHook.IsHooking)
			{
				MouseHook.GlobalMouseHook.Stop();
			}

			// A restarted form registers its own, so none of this form's handlers runs any more.
			VirtualDesktop.Created -= VirtualDesktop_Created;
			VirtualDesktop.Destroyed -= VirtualDesktop_Destroyed;
			VirtualDesktop.CurrentChanged -= VirtualDesktop_CurrentChanged;
			SystemEvents.DisplaySettingsChanged -= SystemEvent_DisplaySettingChanged;
			watcher?.Dispose();
			// The tray icon goes with the form, so a restart leaves only the new one.
			notifyIcon1.Dispose();
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			// Appeared in all virtual desktops.
			VirtualDesktop.PinApplication("VDSwitcher");

			// If a hook is already running, it is stopped, and this load neither adds the handler
			// nor creates the watcher.
			if (MouseHook.GlobalMouseHook.IsHooking)
			{
				MouseHook.GlobalMouseHook.Stop();
				return;
			}

			MouseHook.GlobalMouseHook.AddEvent(this.hookMouse);
			MouseHook.GlobalMouseHook.Start();

			// Watch for new configuration files.
			if (watcher != null)
			{
				return;
			}
			watcher = new FileSystemWatcher();
			// Watches the executable's folder for *.newcfg files. SynchronizingObject makes the
			// events run on the form's thread, where calling Close is allowed.
			watcher.Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			watcher.NotifyFilter = NotifyFilters.LastWrite
								 | NotifyFilters.FileName
								 | NotifyFilters.CreationTime;
			watcher.Filter = "*.newcfg";
			watcher.SynchronizingObject = this;
			// Created and Deleted use the same handler, but watcher_Changed acts only on Changed.
			watcher.Changed += new FileSystemEventHandler(watcher_Changed);
			watcher.Created += new FileSystemEventHandler(watcher_Changed);
			watcher.Deleted += new FileSystemEventHandler(watcher_Changed);
			watcher.EnableRaisingEvents = true;
		}


		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Show();
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			enableToolStripMenuItem.Checked = VDSEnable;
		}

		private void enableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			VDSEnable = !VDSEnable;
			enableToolStripMenuItem.Checked = VDSEnable;
		}

		/// <summary>
		/// Stops any previous player first, then plays the bytes through a WaveStream scaled by
		/// SoundVolume.
		/// </summary>
		private void PlaySound(byte[] bytes)
		{
			if (bytes.Length == 0) return;

			if (player != null)
			{
				StopSound();
			}

			using (WaveStream stream = new WaveStream(bytes))
			{
				// Can not be heard on a specific environment unless it touches the SoundPlayer at least once...
				stream.Volume = VDCSettings.Default.SoundVolume;
				player = new SoundPlayer(stream);
				player.Play();
			}
		}

		/// <summary>
		/// Stops, disposes and clears the player; calling it twice is harmless.
		/// </summary>
		private void StopSound()
		{
			if (player != null)
			{
				player.Stop();
				player.Dispose();
				player = null;
			}
		}

		/// <summary>
		/// Opens the site shown in the link.
		/// </summary>
		private void linkLabel0_Click(object sender, EventArgs e)
		{
			(sender as LinkLabel).LinkVisited = true;
			Process.Start("http://" + (sender as LinkLabel).Text);
		}

		#region WndProc : Virtual desktop control process (Keyboard)
		/// <summary>
		/// Left and right move only while switching is enabled, desktop mode holds, and more than
		/// RepeatLimit milliseconds have passed since the last switch.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				case WM_USER_LEFT:
					if (VDSEnable && VDSHelper.IsDesktopMode() && VDCSettings.Default.RepeatLimit < sw.ElapsedMilliseconds)
					{
						// Steps left only from an index above 0. With WrapAround at index 0 and
						// four desktops, the index becomes 3 and the API switch is used even when
						// UseApi is off.
						if (0 < currentOfDesktopNumber)
						{
							currentOfDesktopNumber--;
							if (VDCSettings.Default.UseApi == false)
							{
								// The index is changed before the key is simulated; the next show
								// message re-reads the real current desktop.
								KeySimulate.ChangeDesktop((int)Keys.Left);
							}
							else
							{
								VirtualDesktop_MakeVisible(VirtualDesktop_FromIndex(currentOfDesktopNumber));
							}
							sw.Restart();
						}
						// Wraparound not endless moving.
						else if (VDCSettings.Default.WrapAround && (currentOfDesktopNumber == 0))
						{
							currentOfDesktopNumber = VirtualDesktop_Count() - 1;
							VirtualDesktop_MakeVisible(VirtualDesktop_FromIndex(currentOfDesktopNumber));
							sw.Restart();
						}
					}
					break;
				case WM_USER_RIGHT:
					if (VDSEnable && VDSHelper.IsDesktopMode() && VDCSettings.Default.RepeatLimit < sw.ElapsedMilliseconds)
					{
						// Steps right only below the last index; with WrapAround on the last
						// desktop, it goes back to 0.
						if (currentOfDesktopNumber < VirtualDesktop_Count() - 1)
						{
							currentOfDesktopNumber++;
							if (VDCSettings.Default.UseApi == false)
							{
								KeySimulate.ChangeDesktop((int)Keys.Right);
							}
							else
							{
								VirtualDesktop_MakeVisible(VirtualDesktop_FromIndex(currentOfDesktopNumber));
							}
							sw.Restart();
						}
						// Wraparound not endless moving.
						else if (VDCSettings.Default.WrapAround && (currentOfDesktopNumber == VirtualDesktop_Count() - 1))
						{
							currentOfDesktopNumber = 0;
							VirtualDesktop_MakeVisible(VirtualDesktop_FromIndex(currentOfDesktopNumber));
							sw.Restart();
						}
					}
					break;
				case WM_USER_SHOW:
					// When virtual desktops can be moved.
					if (VDSEnable && VDSHelper.IsDesktopMode())
					{
						// Re-reads the real current desktop, which corrects the index after
						// simulated keys or switches made elsewhere.
						currentOfDesktopNumber = VirtualDesktop_FromDesktop(VirtualDesktop.Current);
						if ((int)m.WParam == 1)
						{
							PlaySound(soundbinary);
						}
						if (VDCSettings.Default.Number)
						{
							// This indexes numberForms by the current screen count, so screens
							// attached since the last layout get their forms first.
							if (numberForms.Count < Screen.AllScreens.Count())
							{
								InitialScreen();
							}
							// Loops over the current screen count; the check above grows
							// numberForms to match it.
							for (int i = 0; i < Screen.AllScreens.Count(); i++)
							{
								numberForms[i].Show(currentOfDesktopNumber);
							}
						}
					}
					break;
				default:
					break;
			}

			// All messages, including the private ones, still go to the base handler.
			base.WndProc(ref m);
		}
		#endregion // WndProc : Virtual desktop control process (Keyboard)

		private void reloadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// When loading setting again, the process starts again
			__Config.bRestart = true;
			this.Close();
		}
		#endregion // Form.

		#region File operation.
		/// <summary>
		/// File system watcher event generated from file changes.
		/// </summary>
		private void watcher_Changed(object source, FileSystemEventArgs e)
		{
			// Only content changes to a *.newcfg file restart the form; created or deleted files
			// are ignored.
			if (e.ChangeType == WatcherChangeTypes.Changed)
			{
				__Config.bRestart = true;
				this.Close();
			}
		}
		#endregion // File operation.

		#region Designer.

		protected override void Dispose(bool disposing)
		{
			// components holds the context menu, the timer and the tray icon, so disposing it
			// releases them.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the about window and the tray icon with its About, Enable, Reload and Close menu,
		/// sets the timer interval to 1000 ms, and wires the Load and FormClosed handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.button1 = new Button();
			this.linkLabel1 = new LinkLabel();
			this.label1 = new Label();
			this.label2 = new Label();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.aboutToolStripMenuItem = new ToolStripMenuItem();
			this.enableToolStripMenuItem = new ToolStripMenuItem();
			this.reloadToolStripMenuItem = new ToolStripMenuItem();
			this.closeToolStripMenuItem = new ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.notifyIcon1 = new NotifyIcon(this.components);
			this.label3 = new Label();
			this.label4 = new Label();
			this.linkLabel0 = new LinkLabel();
			this.pictureBox1 = new PictureBox();
			this.label5 = new Label();
			this.contextMenuStrip1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.button1.Location = new Point(155, 240);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "&Close";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(36, 197);
			this.linkLabel1.Margin = new Padding(5);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(294, 18);
			this.linkLabel1.TabIndex = 2;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "github.com/Grabacr07/VirtualDesktop";
			this.linkLabel1.Click += new EventHandler(this.linkLabel0_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(87, 39);
			this.label1.Name = "label1";
			this.label1.Size = new Size(163, 18);
			this.label1.TabIndex = 2;
			this.label1.Text = "(VDSwitcher) ver 1.1";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(87, 59);
			this.label2.Margin = new Padding(5);
			this.label2.Name = "label2";
			this.label2.Size = new Size(178, 18);
			this.label2.TabIndex = 3;
			this.label2.Text = "copyright(c) 2018 Example Author";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.ImageScalingSize = new Size(27, 27);
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
				this.aboutToolStripMenuItem,
				this.enableToolStripMenuItem,
				this.reloadToolStripMenuItem,
				this.closeToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(111, 92);
			this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new Size(110, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// enableToolStripMenuItem
			// 
			this.enableToolStripMenuItem.Name = "enableToolStripMenuItem";
			this.enableToolStripMenuItem.Size = new Size(110, 22);
			this.enableToolStripMenuItem.Text = "Enable";
			this.enableToolStripMenuItem.Click += new EventHandler(this.enableToolStripMenuItem_Click);
			// 
			// reloadToolStripMenuItem
			// 
			this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
			this.reloadToolStripMenuItem.Size = new Size(110, 22);
			this.reloadToolStripMenuItem.Text = "&Reload";
			this.reloadToolStripMenuItem.Click += new EventHandler(this.reloadToolStripMenuItem_Click);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new Size(110, 22);
			this.closeToolStripMenuItem.Text = "&Close";
			this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "VDSwitcher";
			this.notifyIcon1.Visible = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 180);
			this.label3.Name = "label3";
			this.label3.Size = new Size(196, 18);
			this.label3.TabIndex = 5;
			this.label3.Text = "Build with VirtualDesktop";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 119);
			this.label4.Name = "label4";
			this.label4.Size = new Size(102, 18);
			this.label4.TabIndex = 6;
			this.label4.Text = "Support Site";
			// 
			// linkLabel0
			// 
			this.linkLabel0.AutoSize = true;
			this.linkLabel0.Location = new Point(36, 136);
			this.linkLabel0.Margin = new Padding(5);
			this.linkLabel0.Name = "linkLabel0";
			this.linkLabel0.Size = new Size(276, 18);
			this.linkLabel0.TabIndex = 1;
			this.linkLabel0.TabStop = true;
			this.linkLabel0.Text = "support.example/vdswitcher/";
			this.linkLabel0.Click += new EventHandler(this.linkLabel0_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new Point(14, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(48, 48);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(87, 19);
			this.label5.Margin = new Padding(5, 0, 5, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(194, 18);
			this.label5.TabIndex = 8;
			this.label5.Text = "Virtual Desktop Switcher";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.ClientSize = new Size(244, 304);
			this.ControlBox = false;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.linkLabel0);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "VDSwitcher";
			this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
			this.Load += new EventHandler(this.Form1_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion // Designer.
	}
}
