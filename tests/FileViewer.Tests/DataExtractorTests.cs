using System.IO;
using System.Linq;
using System.Text;
using FileViewer.DataProcessors;
using Xunit;

namespace FileViewer.Tests
{
    /// <summary>
    /// Cutting each sensor's samples to the view window where the window meets the edges of the data.
    /// </summary>
    public class DataExtractorTests
    {
        [Fact]
        public void MotionViewsOverTheEdgesOfTheDataKeepTheViewLengthAndTheAxes()
        {
            short[] data = Enumerable.Range(1, 30).Select(x => (short)x).ToArray();
            int nullPoints = 0;
            // 10 samples of 3 axes at 1000 Hz starting at 5 ms, viewed from 0 to 25 ms.
            var view = MotionSensorRawData.GetDataInView(data, 0f, 5f, 0, 0.025f, 1000f, null, null, ref nullPoints, 3);
            Assert.Equal(75, view.Length);
            Assert.Equal(30, nullPoints);
            Assert.Equal(data, view.Skip(15).Take(30));

            // Only the last sample of one axis lies in view.
            var lastOnly = MotionSensorRawData.GetDataInView(data, 0.029f, 0f, 0, 0.005f, 1000f, null, null, ref nullPoints);
            Assert.Equal(new short[] { 30, 0, 0, 0, 0 }, lastOnly);

            // At 111.1 Hz a start of 13 ms is sample 1: its x, y and z come first.
            short[] axes = Enumerable.Range(0, 30).Select(x => (short)(x % 3 + 1)).ToArray();
            var shifted = MotionSensorRawData.GetDataInView(axes, 0.013f, 0f, 0, 0.01f, 30f / 0.27f, null, null, ref nullPoints, 3);
            Assert.Equal(new short[] { 1, 2, 3 }, shifted);
        }

        [Fact]
        public void ChannelOfBytesWithAPartialFrameTakesTheWholeFrames()
        {
            var bytes = new byte[] { 1, 0, 9, 9, 2, 0, 9, 9, 3, 0, 9, 9, 4, 0 };
            Assert.Equal(new byte[] { 1, 0, 2, 0, 3, 0 }, new NewFileFormatDataExtractor().ExtractChannel(bytes, 0, 2));
        }

        /// <summary> First block's timestamp in ms: small enough for exact float sums. </summary>
        private const int Start = 1000;

        /// <summary> Thermistor blocks 10 ms apart, one row of four sensors each, sensor 0 reading 1000 + block. </summary>
        private static byte[] ThermistorBlocks(int count, int emptyBlock = -1)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            for (int block = 0; block < count; block++)
            {
                writer.Write(Encoding.ASCII.GetBytes("TTTT"));
                writer.Write(10u);
                writer.Write(block == emptyBlock ? 0u : 8u);
                writer.Write((uint)(Start + 10 * block));
                if (block != emptyBlock)
                    foreach (ushort value in new[] { 1000 + block, 2000, 3000, 4000 })
                        writer.Write(value);
            }
            return stream.ToArray();
        }

        [Fact]
        public void ThermistorViewsFromOrToTheLastSampleAndPastAnEmptyBlock()
        {
            var extractor = new NewFileFormatDataExtractor();
            var start = new[] { Start };

            var fromLast = extractor.ExtractThermistorData(ThermistorBlocks(76), out _, 0.75f, 0.5f, start, 0, false);
            Assert.Equal(1075, fromLast.thermistorData[0].Last());

            var toLast = extractor.ExtractThermistorData(ThermistorBlocks(76), out int nullPoints, 0.25f, 0.5f, start, 0, false);
            Assert.Equal(0, nullPoints);
            Assert.Equal(500u, toLast.timestamps.Last());
            Assert.Equal(1075, toLast.thermistorData[0].Last());

            bool warned = false;
            FilterCollectionTests.AnswerNextDialog(dialog => { warned = true; dialog.Close(); });
            var gap = extractor.ExtractThermistorData(ThermistorBlocks(10, emptyBlock: 5), out _, 0f, 0.0625f, start, 0, false);
            Assert.True(warned);
            Assert.Equal(new ushort[] { 1000, 1000, 1001, 1002, 1003, 1004, 1006, 1006 }, gap.thermistorData[0]);
        }

        /// <summary> Altimeter blocks 10 ms apart with one value each, or none. </summary>
        private static byte[] AltimeterBlocks(int count, uint valuesPerBlock = 1)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            for (int block = 0; block < count; block++)
            {
                writer.Write(Encoding.ASCII.GetBytes("PPPP"));
                foreach (uint value in new uint[] { 100, valuesPerBlock, (uint)(Start + 10 * block), 4150272 })
                    writer.Write(value);
            }
            return stream.ToArray();
        }

        [Fact]
        public void AltimeterViewsToTheLastSampleOrOverBlocksWithoutValues()
        {
            var extractor = new NewFileFormatDataExtractor();
            var start = new[] { Start };

            var toLast = extractor.ExtractAltimeterData(AltimeterBlocks(76), out int nullPoints, 0.25f, 0.5f, start, 0, 10);
            Assert.Equal(0, nullPoints);
            Assert.Equal(500u, toLast.timestamps.Last());

            var empty = extractor.ExtractAltimeterData(AltimeterBlocks(10, 0), out _, 0f, 0.05f, start, 0, 10);
            Assert.All(empty.altimeterData, value => Assert.Null(value));
        }
    }
}
