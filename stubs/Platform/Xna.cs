// Stand-in for XNA's sound (Microsoft.Xna.Framework.Audio): reads a PCM WAV for real; with no
// speaker here, Play writes the sound's length and peak level. Play after Dispose throws.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// In this stub Update does nothing, while in XNA it pumps the framework's event queue that
    /// sound playback relies on.
    /// </summary>
    public static class FrameworkDispatcher
    {
        /// <summary>Nothing to pump here.</summary>
        public static void Update() { }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public sealed class SoundEffect : IDisposable
    {
        private readonly TimeSpan duration;
        private readonly double peak;
        internal bool disposed;

        private SoundEffect(TimeSpan duration, double peak)
        {
            this.duration = duration;
            this.peak = peak;
        }

        public static float MasterVolume { get; set; } = 1f;

        /// <summary>Reads a 16-bit PCM RIFF/WAVE stream, left open; anything else throws.</summary>
        public static SoundEffect FromStream(Stream stream)
        {
            using (var reader = new BinaryReader(stream, Encoding.ASCII, true))
            {
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF") throw new ArgumentException("Not a RIFF file");
                reader.ReadInt32();
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE") throw new ArgumentException("Not a WAVE file");
                int channels = 0, rate = 0, bits = 0;
                while (true)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt ")
                    {
                        byte[] fmt = reader.ReadBytes(size);
                        if (BitConverter.ToInt16(fmt, 0) != 1) throw new ArgumentException("Not PCM");
                        channels = BitConverter.ToInt16(fmt, 2);
                        rate = BitConverter.ToInt32(fmt, 4);
                        bits = BitConverter.ToInt16(fmt, 14);
                        if (bits != 16) throw new ArgumentException("Not 16-bit PCM");
                    }
                    else if (id == "data")
                    {
                        if (rate == 0) throw new ArgumentException("data before fmt");
                        int samples = size / 2;
                        int max = 0;
                        for (int i = 0; i < samples; i++) max = Math.Max(max, Math.Abs((int)reader.ReadInt16()));
                        return new SoundEffect(TimeSpan.FromSeconds((double)samples / channels / rate), max / 32768.0);
                    }
                    else reader.ReadBytes(size + (size & 1));
                }
            }
        }

        public SoundEffectInstance CreateInstance() => new SoundEffectInstance(this);

        public void Dispose() => disposed = true;

        internal void Play() =>
            Console.WriteLine($"Sound: {duration.TotalSeconds:0.0#} s, peak {Math.Round(peak * MasterVolume * 100)} %");
    }

    public sealed class SoundEffectInstance : IDisposable
    {
        private readonly SoundEffect effect;
        private bool disposed;
        internal SoundEffectInstance(SoundEffect effect) { this.effect = effect; }

        public void Dispose() => disposed = true;

        /// <summary>No speaker here: writes one line.</summary>
        public void Play()
        {
            if (disposed || effect.disposed) throw new ObjectDisposedException(nameof(SoundEffectInstance));
            effect.Play();
        }
    }
}
