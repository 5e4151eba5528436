/*
 * Copies the embedded resource VDSwitcher.exe.config into a fresh byte array each time the
 * property is read.
 */
using System.IO;

namespace Settings.Properties
{
  internal static class Resources
  {
    // VDSwitcher's App.config, embedded as the template of VDSwitcher.exe.config.
    internal static byte[] VDSwitcher_exe
    {
      get
      {
        using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("VDSwitcher.exe.config"))
        using (MemoryStream m = new MemoryStream())
        {
          s.CopyTo(m);
          return m.ToArray();
        }
      }
    }
  }
}
