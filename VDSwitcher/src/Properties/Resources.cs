/*
 * Copies the embedded DefaultSound.wav resource into a new byte array each time DefaultSound is
 * read.
 */
using System.IO;

namespace VDSwitcher.Properties
{
	internal static class Resources
	{
		// The built-in switch sound (a WAV file).
		internal static byte[] DefaultSound
		{
			get
			{
				using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("DefaultSound.wav"))
				using (MemoryStream m = new MemoryStream())
				{
					s.CopyTo(m);
					return m.ToArray();
				}
			}
		}
	}
}
