/*
 * Holds the byte offsets, sizes, identifiers and scale constants that describe the file header and
 * each data type's blocks. The extractors read every field as a header or block start plus one of
 * these offsets, so the values must match the bytes in the file.
 */
using System;

namespace FileViewer.Constants
{
    class NewFileFormat
    {



        public class FileHeader
        {
            /// <summary>
            /// Offsets within one 12-byte entry; the 84 bytes between PartitionInformationOffset
            /// and SizeOfHeader fit seven such entries.
            /// </summary>
            public class PartitionInformation
            {
                public const int DataTypeOffset = 0;
                public const int PartitionStartOffset = 4;
                public const int PartitionSizeOffset = 8;
                public const int PartitionSizeInBytes = 12;
            }

            public const int ConstantIdOffset = 0;
            public const UInt64 ConstantId = 1311862289879044335;

            public const int FileFormatIdOffset = 8;
            public const int BlockSizeOffset = 12;
            public const int TimestampOffset = 16;
            public const int PartitionInformationOffset = 24;
            public const int SizeOfHeader = 108;
        }

        public class MultipleMagnetometer
        {

            public static readonly byte[] ConstId = { 88, 88, 88, 88 };

            public const int NumberOfBits = 18;



            public const float Sensitivity = 0.01f;
            public const float MaxValue = 1200.0f;
            public const int HeaderSizeInBytes = 16;
            public const int SamplingFrequency = 1000;

            public const int ConstIdByteIdx = 0;
            public const int BlockNumberIdx = 4;
            public const int TimeStampIdx = 8;
            public const int NumberOfRecordsIdx = 12;
            /// <summary>
            /// Nine 4-byte ints per record, grouped by axis with one value per sensor in each
            /// group: 3 × 3 × 4 = 36.
            /// </summary>
            public const int NumberOfBytesInRecord = 36;

            public const int NumberOfAxes = 3;
            public const int NumberOfSensors = 3;
        }

        public class Altimeter
        {
            public static readonly byte[] ConstId = { 80, 80, 80, 80 };
            public const int ConstIdPosition = 0;

            public const int SamplingFrequencyPosition = 4;
            /// <summary>
            /// ExtractAltimeterData skips any block with a zero here; in every other block, the
            /// single reading is the uint right after the 16-byte header.
            /// </summary>
            public const int DataCountPosition = 8;
            public const int TimestampPosition = 12;
            public const int AltimeterHeaderSizeInBytes = 16;


            public const float PaPerM = -11.5f;
            public const float CountsPerPa = 40.96f;
            public const float AtmosphericPressureSeaLevel = 101325.0f;
        }

        public class Thermistor
        {
            public static readonly byte[] ConstId = { 84, 84, 84, 84 };
            public const int ConstIdPosition = 0;
            public const int PeriodMsPosition = 4;
            /// <summary>
            /// A byte count, not a row count: ExtractThermistorData reads this many bytes from
            /// ThermistorDataPosition and takes each 8 bytes, one ushort per sensor, as one row.
            /// </summary>
            public const int DataCountPosition = 8;
            public const int TimestampPosition = 12;
            public const int ThermistorDataPosition = 16;

            public const int NumberOfSensors = 4;
        }
    }
}
