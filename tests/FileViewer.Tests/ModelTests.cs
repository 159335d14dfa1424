/*
 * Tests two model rules. Signed 16-bit audio amplified by a gain is clamped, so the negative
 * extreme ends at -32767. A flat float stream of interleaved x, y, z samples is split into three
 * axis arrays, and a trailing incomplete triple is dropped.
 */
using System;
using System.Linq;
using FileViewer.Models;
using Xunit;

namespace FileViewer.Tests
{
    /// <summary>
    /// Rules of the audio and motion-sensor models that the views rest on.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Copies the shorts raw into bytes, two per sample, in the machine's byte order, so the
        /// audio model reads them as 16-bit samples.
        /// </summary>
        private static byte[] Bytes(params short[] samples)
        {
            var bytes = new byte[samples.Length * 2];
            Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        [Fact]
        public void SignedAudioAtNegativeFullScaleIsAmplifiedToFullScale()
        {
            var model = new AudioModelAL(16000);
            // Data is first fed through ProcessAudioData with 16 bits and the signed flag set, and
            // AmplifyAudio then runs on a separate buffer.
            model.ProcessAudioData(Bytes(0, 100, -100), 0, 16, true);

            var amplified = model.AmplifyAudio(Bytes(short.MinValue, 16384, 0), 10);

            var samples = new short[3];
            Buffer.BlockCopy(amplified, 0, samples, 0, amplified.Length);
            Assert.Equal(new short[] { -32767, 16383, 0 }, samples);
        }

        [Fact]
        public void MotionSamplesSplitByAxisDropAPartialTriple()
        {
            // The three constructor arguments are null because only the splitting method is used.
            // Value i goes to axis i mod 3. Seven values give two full triples, so 7 has no
            // partners and is dropped.
            var axes = new MotionSensorModel(null, null, null).SortMotionSensorDataByAxis(new float[] { 1, 2, 3, 4, 5, 6, 7 });
            Assert.Equal(new[] { new float[] { 1, 4 }, new float[] { 2, 5 }, new float[] { 3, 6 } }, axes);
        }
    }
}
