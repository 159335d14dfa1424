using System;
using System.Collections.Generic;
using System.Linq;

namespace FileViewer.DataProcessors
{
    class MotionSensorRawData
    {
        public short[] AccelerometerData { get; private set; }
        public short[] MagnetometerData { get; private set; }
        public short[] GyroscopeData { get; private set; }

        public int NullAccelerometerPoints { get; private set; }
        public int NullMagnetometerPoints { get; private set; }
        public int NullGyroscopePoints { get; private set; }

        public MotionSensorRawData(short[] accelerometerData, short[] magnetometerData, short[] gyroscopeData, int nullAccelerometerPoints,
                                        int nullMagnetometerPoints, int nullGyroscopePoints)
        {
            AccelerometerData = accelerometerData;
            MagnetometerData = magnetometerData;
            GyroscopeData = gyroscopeData;

            NullAccelerometerPoints = nullAccelerometerPoints;
            NullGyroscopePoints = nullGyroscopePoints;
            NullMagnetometerPoints = nullMagnetometerPoints;

        }

        /// <summary>
        ///     returns start index based on global sampling frequency
        /// </summary>
        private static int GetStartIndex(float startTimeInS, float startTimeOfDataInMs, float sampleRate, int numberOfAxes,
            int numDataPoints, int[] partitionSizes, List<int> timestamps, int msNeuralOffset )
        {
            // Converts the view start to a sample index, e.g. 2 s, 500 ms data start, 0 offset,
            // 100 Hz, 3 axes: 1500 × 0.1 × 3 = 450.
            return ( int ) ( ( int ) Math.Round(( startTimeInS * 1000 - startTimeOfDataInMs) + msNeuralOffset) * ( sampleRate / 1000 ) ) * numberOfAxes;
        }



        /// <summary>
        /// Returns the motion sensor data that will be displayed in the current view
        /// </summary>
        /// <param name="allData"> All raw motion sensor data extracted form tile files in memory</param>
        /// <param name="startTimeInS"> The starting time in s of the current view</param>
        /// <param name="timeSpanInS"> The view length in s </param>
        /// <param name="frequency"> Sample rate of the data </param>
        /// <param name="timestamps"> original timestamps ETS values </param>
        /// <param name="partitionSizes"> size of the data partition in ith file  </param>
        /// <param name="nullPoints"> null points, if current view is out of bounds </param>
        /// <param name="numberOfAxes"> number of axes in data (probably just 1)</param>
        /// <returns> The data that will be plotted in the current view </returns>
        public static short[] GetDataInView(short[] allData, float startTimeInS, float startTimeOfDataInMs, int msNeuralOffset, float timeSpanInS
            , float frequency, List<int> timestamps, int[] partitionSizes, ref int nullPoints, int numberOfAxes = 1)
        {
            int minimumDataLength = 2;

            int startVal = GetStartIndex(startTimeInS, startTimeOfDataInMs, frequency, numberOfAxes,
                                            allData.Length, partitionSizes, timestamps, msNeuralOffset);
            // Always at least one sample per axis, rounded to a whole multiple of the axis count.
            int viewDataLength = Math.Max( ( int ) Math.Round( timeSpanInS * frequency * numberOfAxes / numberOfAxes ), 1 ) * numberOfAxes;
            int endVal = startVal + viewDataLength;
            nullPoints = Math.Max( 0, endVal - allData.Length );
            List<short> dataInView = new List<short>(allData.Length);



            // A view starting before the data is padded at the front with zeros; the trailing
            // null count stays the part of the view after the data.
            if ( startVal < 0 )
            {
                dataInView.AddRange( new short[Math.Abs( startVal )] );
                startVal = 0;
            }


            if ( startVal >= allData.Length )
            {
                nullPoints = viewDataLength;
                dataInView.AddRange( new short[nullPoints] );
            }
            else
            {
                // At least two samples are requested where the data holds them.
                int dataLength = Math.Min( allData.Length - startVal, Math.Max( minimumDataLength, viewDataLength - nullPoints - dataInView.Count ) );
                dataInView.AddRange( allData.SubArray( startVal, dataLength ).ToList() );
                dataInView.AddRange( new short[nullPoints] );
            }

            return dataInView.ToArray();
        }

      


    }
}
