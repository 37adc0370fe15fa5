/*
 * Streams an Ogg Vorbis clip held in memory into a DynamicSoundEffectInstance, decoding a block of
 * frames at a time. SetOgg must run first: it builds the reader, the instance and both sample
 * buffers sized from the clip's channel count. Until then every control method does nothing and
 * state reports Stopped. Play queues two buffers, and after that the instance's BufferNeeded event
 * calls SubmitBuffer to refill, wrapping to the start when looped is set.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using NVorbis;

namespace LudumDare28
{
    public class OggPlayer
    {
        /// <summary>
        /// Frames per submitted buffer; the float array holds this many frames times the channel
        /// count.
        /// </summary>
        private const int BufferFrames = 4096;

        public bool looped;

        private VorbisReader _reader;
        private DynamicSoundEffectInstance _instance;
        private float[] _samples;
        private byte[] _buffer;
        private float _volume = 1f;

        public float volume
        {
            get { return _volume; }
            set
            {
                _volume = MathHelper.Clamp(value, 0f, 1f);
                if (_instance != null)
                    _instance.Volume = _volume;
            }
        }

        public SoundState state
        {
            get { return _instance == null ? SoundState.Stopped : _instance.State; }
        }

        public void SetOgg(MemoryStream ogg)
        {
            // Setting a new clip disposes the previous instance and reader before building new
            // ones.
            if (_instance != null)
            {
                _instance.Dispose();
                _reader.Dispose();
            }

            // Rewinding lets the same MemoryStream be set again after it was read before.
            ogg.Position = 0;
            _reader = new VorbisReader(ogg, false);
            _instance = new DynamicSoundEffectInstance(_reader.SampleRate, _reader.Channels == 1 ? AudioChannels.Mono : AudioChannels.Stereo);
            _instance.Volume = _volume;
            _instance.BufferNeeded += (sender, e) => SubmitBuffer();
            _samples = new float[BufferFrames * _reader.Channels];
            // Two bytes per sample for 16-bit PCM; stereo gives 8192 floats and 16384 bytes.
            _buffer = new byte[_samples.Length * 2];
        }

        public void Play()
        {
            // Play only starts from Stopped, so a paused cue must be continued with Resume.
            if (_instance == null || _instance.State != SoundState.Stopped)
                return;

            // Two buffers are queued before starting, so one is ready while the other plays.
            SubmitBuffer();
            SubmitBuffer();
            _instance.Play();
        }

        public void Stop()
        {
            if (_instance == null)
                return;

            _instance.Stop();
            // Rewinding here makes the next Play start from the beginning of the clip.
            _reader.SeekTo(0);
        }

        public void Pause()
        {
            if (_instance != null)
                _instance.Pause();
        }

        public void Resume()
        {
            if (_instance != null)
                _instance.Resume();
        }

        private void SubmitBuffer()
        {
            int count = _reader.ReadSamples(_samples, 0, _samples.Length);
            // On a short read with looping on, the rest of the buffer is filled from the clip's
            // start.
            if (count < _samples.Length && looped)
            {
                _reader.SeekTo(0);
                count += _reader.ReadSamples(_samples, count, _samples.Length - count);
            }
            // With nothing read (the end of an unlooped clip), no buffer is submitted and playback
            // runs out.
            if (count == 0)
                return;

            for (int i = 0; i < count; i++)
            {
                // Scales a float in [-1, 1] to signed 16-bit, stored low byte first: 0.5 becomes
                // 16383 (0x3FFF), written as 0xFF then 0x3F.
                short sample = (short)(_samples[i] * short.MaxValue);
                _buffer[i * 2] = (byte)sample;
                _buffer[i * 2 + 1] = (byte)(sample >> 8);
            }
            _instance.SubmitBuffer(_buffer, 0, count * 2);
        }
    }
}
