/*
 * Immutable record of one partition, holding its data type, start position and size, all fixed by
 * the constructor.
 */
namespace FileViewer.FileParser
{
    internal class PartitionInfo
    {
        public DataTypes DataType { get; private set; }
        
        // position of this partition
        public uint PartitionStart { get; private set; }

        // size of this partition
        public uint PartitionSize { get; private set; }

        public PartitionInfo(DataTypes dataType, uint partitionStart, uint partitionSize)
        {
            DataType = dataType; PartitionStart = partitionStart; PartitionSize = partitionSize;
        }
    }
}
