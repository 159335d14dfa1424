/*
 * Builds throwaway recordings on disk for the tests. NewFolder makes an empty temp folder, then
 * WriteOldFormat or WriteNewFormat fills it with one data file and a tab-separated event log, and
 * returns both paths as the file list a loader is given. Sample values come from the NeuralCounts,
 * AudioCounts and MotionCounts formulas, so a test can recompute what any frame should hold. Both
 * formats share WriteMotionBlock, and every block is stamped from T0, so each timestamp a test
 * sees is T0 plus a known offset.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileViewer.Tests
{
    /// <summary>
    /// Writes small recordings and the text event logs the event-log reader stand-in reads.
    /// </summary>
    internal static class Recordings
    {
        /// <summary>
        /// The Sampling Period of 62.5 agrees with the 16 kHz neural rate (1/16000 s is 62.5 µs),
        /// and the 8 channels agree with what WriteNewFormat writes.
        /// </summary>
        public const string NewFormatParameters = "Number of channels = 8; Sampling Period = 62.5; ADC Resolution = 0.195; Number of neural bits = 16; Neural data signed = false; Audio Sampling rate = 16000; Number of audio bits = 16; Audio data signed = true; Gyroscope Range = 250; Accelerometer Range = 19.62";

        public static string NewFolder()
        {
            // Eight hex characters of a fresh GUID keep repeated runs from sharing a folder.
            var folder = Path.Combine(Path.GetTempPath(), "fv" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes an event log, one record a line, six tab-separated fields, from (EventType, Details) pairs.
        /// </summary>
        public static string WriteEventLog(string path, params (string type, string details)[] records)
        {
            // Each line holds the index, the type, a clock string, i * 1000, "PC" and the details,
            // six fields in all, which is the count the reader requires. A details string that
            // holds a tab or a newline would split into the wrong field count.
            File.WriteAllLines(path, records.Select((r, i) => string.Join("\t", i, r.type, "00:00:0" + i, i * 1000, "PC", r.details)));
            return path;
        }

        /// <summary>
        /// This is the first timestamp in ms. Times 16 it is still only 576,000,000, so the int
        /// timestamp in WriteMotionBlock cannot overflow.
        /// </summary>
        public const int T0 = 36000000;
        /// <summary>
        /// The old-format file is 1,048,576 frames of 8 channels, or 524,288 frames of 16, at 2
        /// bytes a sample.
        /// </summary>
        public const int FileSize = 16777216;
        public const string OldFormatComment = "Logger type=MOUSELOG-16;Number of channels = 8;sampling frequency = 20000 Hz;ADC data format = 16 bit;ADC maximum = 65535;ADC minimum = 0;ADC nominal offset = 32768;Voltage resolution = 1.95E-07 V";

        /// <summary> Neural sample of a channel: a 100 Hz sine of (channel + 1) * 500 counts. </summary>
        public static int NeuralCounts(int channel, int sample, float rate) => (int)Math.Round((channel + 1) * 500 * Math.Sin(2 * Math.PI * 100 * sample / rate));

        /// <summary> Audio sample: a 440 Hz sine of 10000 counts. </summary>
        public static int AudioCounts(int sample, float rate) => (int)Math.Round(10000 * Math.Sin(2 * Math.PI * 440 * sample / rate));

        /// <summary> Raw accelerometer, gyroscope and magnetometer x, y, z: constant per sensor and axis. </summary>
        public static short MotionCounts(int sensor, int axis) => (short)(1000 * (sensor + 1) + 100 * axis);

        /// <summary>
        /// A motion-sensor block of 102 shorts with 10 samples a sensor, stamped at the given ms.
        /// </summary>
        private static void WriteMotionBlock(BinaryWriter writer, int timestampMs)
        {
            // Ten header shorts fill bytes 0 to 19, so the int after them lands on byte 20, the
            // TimestampOffset in ConstantValues.MotionSensor.
            foreach (short value in new short[] { 13579, 24680, 12, 42, 72, 0, 30, 30, 30, 0 })
                writer.Write(value);
            writer.Write(timestampMs * 16);
            // The 90 shorts are written sensor first, then sample, then axis. With the header and
            // timestamp that makes 102 shorts, or 204 bytes, the motion partition size
            // WriteNewFormat declares.
            for (int sensor = 0; sensor < 3; sensor++)
                for (int sample = 0; sample < 10; sample++)
                    for (int axis = 0; axis < 3; axis++)
                        writer.Write(MotionCounts(sensor, axis));
        }

        /// <summary>
        /// Old format: one 16 MiB .DAT file of 8-channel unsigned 16-bit frames at 20 kHz and its
        /// .NLE log. With audioAndMotion there are 16 channels: 14 carries audio, 15 the motion sensor.
        /// </summary>
        public static string[] WriteOldFormat(string folder, bool audioAndMotion = false)
        {
            const float rate = 20000;
            var data = Path.Combine(folder, "NEUR0000.DAT");
            using (var writer = new BinaryWriter(File.Create(data)))
            {
                var motion = new MemoryStream();
                var motionWriter = new BinaryWriter(motion);
                int channels = audioAndMotion ? 16 : 8;
                int frames = FileSize / (2 * channels);
                for (int frame = 0; frame < frames; frame++)
                {
                    // Every 200 frames, which is 10 ms at 20 kHz, a fresh block is built and
                    // stamped frame / 20 ms after T0. For example, frame 400 gets T0 + 20.
                    if (frame % 200 == 0)
                    {
                        motion.SetLength(0);
                        // A block needs 102 frames to be carried. Near the end of the file the
                        // stream stays empty, so channel 15 reads 0 there.
                        if (frame + 102 <= frames)
                            WriteMotionBlock(motionWriter, T0 + frame / 20);
                    }
                    for (int channel = 0; channel < channels; channel++)
                    {
                        // Neural values are unsigned counts centred on 32768, the nominal offset
                        // given in the logger comment.
                        int value = 32768 + NeuralCounts(channel, frame, rate);
                        if (audioAndMotion && channel == 14)
                            value = 32768 + AudioCounts(frame, rate);
                        // Channel 15 carries the block one short per frame for the first 102
                        // frames of each 200, then 0. Each signed short is stored by its bit
                        // pattern as unsigned.
                        if (audioAndMotion && channel == 15)
                            value = frame % 200 < motion.Length / 2 ? (ushort)BitConverter.ToInt16(motion.GetBuffer(), 2 * (frame % 200)) : 0;
                        writer.Write((ushort)value);
                    }
                }
            }
            // The comment's channel count is kept equal to the number of channels actually
            // written.
            var comment = audioAndMotion ? OldFormatComment.Replace("Number of channels = 8", "Number of channels = 16") : OldFormatComment;
            var records = new System.Collections.Generic.List<(string, string)> { ("PC-generated comment", comment) };
            if (audioAndMotion)
            {
                records.Add(("Recording parameters", "Channel used for audio data = 14;Channel Overwritten by Motion Sensor = 15;Gyroscope Range = 250"));
                records.Add(("...Continued", "Accelerometer Range = 19.62"));
            }
            records.Add(("File started", "File index 0"));
            // The .NLE path is a name the event-log reader accepts when it is given alone.
            return new[] { data, WriteEventLog(Path.Combine(folder, "NEUR.NLE"), records.ToArray()) };
        }

        /// <summary>
        /// New format: one data file of 200 blocks of 4096 bytes, 10 ms each, with neural (8
        /// channels, 16 kHz), audio, motion-sensor, altimeter, thermistor and multiple-magnetometer
        /// partitions, and its event log. With motionOnly the header lists only the motion sensor.
        /// </summary>
        public static string[] WriteNewFormat(string folder, int blocks = 200, bool motionOnly = false)
        {
            const float rate = 16000;
            var data = Path.Combine(folder, "NEUR0000.DF1");
            using (var writer = new BinaryWriter(File.Create(data)))
            {
                for (int block = 0; block < blocks; block++)
                {
                    int timestamp = T0 + 10 * block;
                    // The header is an 8-byte marker, then four ints carrying the block size and
                    // the timestamp. Seven 12-byte partition entries fill bytes 24 to 107, and the
                    // trailing int ends the header at byte 112, where the neural data starts.
                    writer.Write(0x1234ABCD567890EFUL);
                    writer.Write(0);
                    writer.Write(4096);
                    writer.Write(timestamp);
                    writer.Write(0);
                    // Partition type codes: log2 of the DataTypes flag.
                    foreach (var (type, start, size) in new[] { (1, 112, 2560), (2, 2672, 320), (3, 2992, 204), (5, 3196, 20), (6, 3216, 24), (4, 3240, 376), (0, 0, 0) })
                    {
                        // With motionOnly, every entry except the motion sensor's gets type 0, an
                        // empty entry. The bytes of those partitions are still written below, so
                        // all offsets stay the same.
                        writer.Write(motionOnly && type != 3 ? 0 : type);
                        writer.Write(start);
                        writer.Write(size);
                    }
                    writer.Write(0);
                    // 160 frames of 8 channels is 10 ms at 16 kHz and 2560 bytes, the declared
                    // neural partition size.
                    for (int frame = 0; frame < 160; frame++)
                        for (int channel = 0; channel < 8; channel++)
                            writer.Write((ushort)(32768 + NeuralCounts(channel, 160 * block + frame, rate)));
                    for (int sample = 0; sample < 160; sample++)
                        writer.Write((short)AudioCounts(160 * block + sample, rate));
                    WriteMotionBlock(writer, timestamp);
                    writer.Write(Encoding.ASCII.GetBytes("PPPP"));
                    foreach (uint value in new uint[] { 100, 1, (uint)timestamp, 4150272 })
                        writer.Write(value);
                    writer.Write(Encoding.ASCII.GetBytes("TTTT"));
                    // The second value, 8, is the byte count of the four ushort readings that
                    // follow the timestamp.
                    foreach (uint value in new uint[] { 10, 8, (uint)timestamp })
                        writer.Write(value);
                    foreach (ushort value in new ushort[] { 37000, 36000, 25000, 20000 })
                        writer.Write(value);
                    writer.Write(Encoding.ASCII.GetBytes("XXXX"));
                    // The third int, 10, is the number of nine-int records that follow. The tag,
                    // 12 bytes of ints and 360 bytes of records make the declared 376.
                    foreach (int value in new[] { 0, timestamp, 10 })
                        writer.Write(value);
                    for (int record = 0; record < 10; record++)
                        for (int value = 0; value < 9; value++)
                            writer.Write(1200 * (value + 1));
                    // The partitions end at byte 3616, and zero padding fills each block out to
                    // 4096.
                    writer.Write(new byte[4096 - 3616]);
                }
            }
            return new[] { data, WriteNewFormatEventLog(folder) };
        }

        public static string WriteNewFormatEventLog(string folder, string loggerType = "MS9 WITH THERMISTOR", string parameters = NewFormatParameters)
        {
            // The name ends in EVENTLOG before its extension, so the reader finds it beside the
            // data file, whose own name lacks EVENT.
            return WriteEventLog(Path.Combine(folder, "NEUR_EVENTLOG.DF1"),
                ("File started", "File index = 0; Logger type = " + loggerType),
                ("PC-generated comment", parameters));
        }
    }
}
