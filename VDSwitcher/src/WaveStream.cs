using System;
using System.IO;
using System.Text;

namespace VDSwitcher
{
	/// <summary>
	/// A stream over a copy of a WAV file, whose PCM samples are scaled by Volume.
	/// </summary>
	public class WaveStream : MemoryStream
	{
		private readonly byte[] source;
		private readonly byte[] wave;
		private int volume = 100;

		public WaveStream(byte[] bytes) : this(bytes, (byte[])bytes.Clone())
		{
		}

		private WaveStream(byte[] source, byte[] wave) : base(wave)
		{
			this.source = source;
			this.wave = wave;
		}

		/// <summary>
		/// The bytes stay readable after Dispose: Mono's SoundPlayer reads the stream on a thread
		/// of its own after Play has returned.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Volume in percent (0 to 100) of the data chunk's 8-bit unsigned or 16-bit signed samples.
		/// </summary>
		public int Volume
		{
			get { return volume; }
			set
			{
				volume = value;
				int bits = 0;
				// The chunks follow the 12-byte RIFF header, each padded to an even length.
				for (int pos = 12; pos + 8 <= source.Length; pos += 8 + ((BitConverter.ToInt32(source, pos + 4) + 1) & ~1))
				{
					string id = Encoding.ASCII.GetString(source, pos, 4);
					int start = pos + 8;
					int end = Math.Min(start + BitConverter.ToInt32(source, pos + 4), source.Length);
					if (id == "fmt ")
					{
						bits = BitConverter.ToInt16(source, start + 14);
					}
					else if (id == "data" && bits == 8)
					{
						for (int i = start; i < end; i++)
						{
							wave[i] = (byte)((source[i] - 128) * volume / 100 + 128);
						}
					}
					else if (id == "data" && bits == 16)
					{
						for (int i = start; i + 1 < end; i += 2)
						{
							short sample = (short)(BitConverter.ToInt16(source, i) * volume / 100);
							wave[i] = (byte)sample;
							wave[i + 1] = (byte)(sample >> 8);
						}
					}
				}
			}
		}
	}
}
