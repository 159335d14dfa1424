/*
 * Builds a complete WAV file in memory: the constructor writes a 44-byte RIFF header for the PCM
 * format into this stream, then the samples.
 */
using System.IO;
using System.Text;

namespace FileViewer.Audio
{
    /// <summary>
    /// PCM samples wrapped in a RIFF/WAVE header, as a stream that SoundPlayer can play.
    /// </summary>
    public class WaveMemoryStream : MemoryStream
    {
        public WaveMemoryStream(byte[] pcmData, int sampleRate, int bitsPerSample, int numberOfChannels)
        {
            // Bytes per sample frame across all channels. For example, 2 channels of 16-bit
            // samples give 2 * 16 / 8 = 4.
            int blockAlign = numberOfChannels * bitsPerSample / 8;
            // leaveOpen is true, so disposing the writer does not close this stream.
            using (var writer = new BinaryWriter(this, Encoding.ASCII, true))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size leaves out the first 8 bytes: it counts the 36 header bytes after
                // this field plus the samples.
                writer.Write(36 + pcmData.Length);
                writer.Write(Encoding.ASCII.GetBytes("WAVE"));
                writer.Write(Encoding.ASCII.GetBytes("fmt "));
                writer.Write(16);
                writer.Write((short)1); // PCM
                writer.Write((short)numberOfChannels);
                writer.Write(sampleRate);
                writer.Write(sampleRate * blockAlign);
                writer.Write((short)blockAlign);
                writer.Write((short)bitsPerSample);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(pcmData.Length);
                writer.Write(pcmData);
            }
            // Rewinds so a reader starts at the header, not at the end of the data.
            Position = 0;
        }
    }
}
