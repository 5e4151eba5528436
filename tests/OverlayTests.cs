/*
 * Checks a running VDSwitcher's on-screen number and date and its switch sound by capturing the
 * screen and reading the bytes it plays. A separate test feeds WaveStream generated WAV bytes
 * directly and checks its scaling.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Tests.Host;

namespace Tests
{
	/// <summary>
	/// The desktop number over the screen and the switch sound.
	/// </summary>
	public class OverlayTests
	{
		/// <summary>
		/// A mono WAV file of the samples, 8-bit or 16-bit.
		/// </summary>
		private static byte[] Wave(int bits, params int[] samples)
		{
			using (MemoryStream m = new MemoryStream())
			using (BinaryWriter w = new BinaryWriter(m))
			{
				// Byte count of the data chunk; for example, 3 samples of 16 bits give 6.
				int size = samples.Length * bits / 8;
				// The RIFF size is 36 plus the data: 4 bytes for WAVE, 24 for the fmt chunk and 8
				// for the data header.
				w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
				// A 16-byte PCM fmt chunk for one channel at 8000 Hz, so the samples start at byte
				// 44.
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000 * bits / 8); w.Write((short)(bits / 8)); w.Write((short)bits);
				w.Write("data".ToCharArray()); w.Write(size);
				foreach (int sample in samples)
				{
					if (bits == 8) w.Write((byte)sample); else w.Write((short)sample);
				}
				return m.ToArray();
			}
		}

		[Fact]
		public void ASwitchShowsTheNumberAndTheDateAndPlaysTheBuiltInSound()
		{
			using (Switcher s = new Switcher("DateTime=True", "DispDuration=3000", "SoundFile="))
			{
				X("mousemove 1020 384");
				Thread.Sleep(300);
				X("click 5");
				Thread.Sleep(1000);
				// The number above the middle of the screen, the date line under it.
				Assert.NotEqual(0, Pixels(Color.Lime, new Rectangle(0, 0, 1024, 340)));
				Assert.NotEqual(0, Pixels(Color.Lime, new Rectangle(0, 430, 1024, 338)));
				// This wait makes 4000 ms in all, past DispDuration=3000, so the overlay must be
				// gone.
				Thread.Sleep(3000);
				Assert.Equal(0, Pixels(Color.Lime, Screen));
				Assert.True(Until(() => s.Played.Length > 0));
				Assert.True(s.Played.All(b => b == 0x80));

				s.Reload("Number=False");
				s.Click(1020, 384, 5);
				Assert.Equal(0, Pixels(Color.Lime, Screen));
			}
		}

		[Fact]
		public void SoundPlaysTheFileAtItsVolumeOnlyWhileOn()
		{
			using (Switcher s = new Switcher("SoundFile=tone.wav"))
			{
				// 16000 samples alternating between +8000 and -8000; at the default SoundVolume of
				// 50 the loudest sample played should be 4000.
				File.WriteAllBytes(Path.Combine(s.Dir, "tone.wav"), Wave(16, Enumerable.Range(0, 16000).Select(i => i % 2 == 0 ? 8000 : -8000).ToArray()));
				s.Reload();
				s.Click(1020, 384, 5);
				Assert.True(Until(() => s.Played.Length > 0));
				byte[] played = s.Played;
				Assert.Equal(4000, Enumerable.Range(0, played.Length / 2).Max(i => BitConverter.ToInt16(played, i * 2)));

				// Each pair turns the sound off a different way: Sound=False, or a file that does
				// not exist.
				foreach (string[] off in new[] { new[] { "Sound=False", "SoundFile=" }, new[] { "Sound=True", "SoundFile=missing.wav" } })
				{
					s.Reload(off);
					foreach (string file in s.SoundFiles)
						File.Delete(file);
					s.Click(1020, 384, 4);
					Thread.Sleep(1500);
					Assert.Empty(s.Played);
				}
			}
		}

		[Fact]
		public void WaveStreamScalesTheSamplesOfACopy()
		{
			byte[] eight = Wave(8, 128, 228, 28), sixteen = Wave(16, 1000, -1000, 32767);
			// At 50% each 8-bit sample moves halfway toward 128: 228 becomes 178, 28 becomes 78,
			// and 128 stays 128.
			using (var stream = new VDSwitcher.WaveStream(eight) { Volume = 50 })
				Assert.Equal(new byte[] { 128, 178, 78 }, stream.ToArray().Skip(44));
			// 16-bit samples halve and truncate toward zero, so 32767 becomes 16383.
			using (var stream = new VDSwitcher.WaveStream(sixteen) { Volume = 50 })
				Assert.Equal(new short[] { 500, -500, 16383 }, Enumerable.Range(0, 3).Select(i => BitConverter.ToInt16(stream.ToArray(), 44 + i * 2)));
			// The caller's array is left unchanged, because WaveStream scales a clone of it.
			Assert.Equal(Wave(16, 1000, -1000, 32767), sixteen);
		}
	}
}
