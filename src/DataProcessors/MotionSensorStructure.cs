/*
 * Reads three shorts at positions 2, 3 and 4 past the first block start, so blockStartIndices
 * needs at least one index and the array must reach that far.
 */
using System.Collections.Generic;

namespace FileViewer.DataProcessors
{
    struct MotionSensorStructure
    {
        public int AccelerometerStart;
        public int GyroscopeStart;
        public int MagnetometerStart;



        public MotionSensorStructure(short[] motionSensorData, List<int> blockStartIndices)
        {
            AccelerometerStart = motionSensorData[blockStartIndices[0] + 2];
            GyroscopeStart = motionSensorData[blockStartIndices[0] + 3];
            MagnetometerStart = motionSensorData[blockStartIndices[0] + 4];
        }
    }
}
