using System;
using System.Configuration;
using System.Windows.Forms;

namespace VDSwitcher
{
	/// <summary>
	/// State kept across restarts of the main form.
	/// </summary>
	static class __Config
	{
		// Set before Form1 closes to run it again with the settings read afresh.
		public static bool bRestart = false;
	}

	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Application.Run(new Form1(true));
			while (__Config.bRestart)
			{
				__Config.bRestart = false;
				ConfigurationManager.RefreshSection("applicationSettings/VDSwitcher.VDCSettings");
				VDCSettings.Default.Reload();
				// Without the splash the form stays invisible until its first tick hides it.
				Application.Run(new Form1(false) { Opacity = 0 });
			}
		}
	}
}
