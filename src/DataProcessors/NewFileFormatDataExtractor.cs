/*
 * Pulls sensor series out of raw partition bytes and cuts them to a time window for display.
 * ExtractByteDataByType gathers one data type's slice from every fixed-size block. The thermistor,
 * altimeter and multiple magnetometer extractors then find their headers by constant id, rebuild
 * timestamps and values, and pick the samples between view start and end. For thermistor and
 * altimeter data, the view start is startTimeInS after startTimeOfDataInMs[0] on the headers'
 * millisecond clock, while the magnetometer path maps time to an index at one sample per
 * millisecond. View time past the data is counted in nullPoints and filled with zeros or nulls.
 */
using FileViewer.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileViewer.DataProcessors
{
    class NewFileFormatDataExtractor : DataExtractor
    {
        #region Raw Data Extraction

        /// <summary>
        /// Matches the one-index-per-millisecond step that ExtractMultipleMagnetometerData uses.
        /// </summary>
        protected override float GetMagnetometerFrequency()
        {
            return 1000.0f;
        }


        /// <summary>
        /// Extracts each data type, do to the strucutre of the data
        /// and organize the partitions within the file
        /// </summary>
        /// <param name="byteData"></param>
        /// <param name="partitionStart"></param>
        /// <param name="partitionSize"></param>
        /// <param name="blockSize"></param>
        /// <returns></returns>
        internal byte[] ExtractByteDataByType( byte[] byteData, int partitionStart, int partitionSize, int blockSize )
        {
            // Integer division drops a trailing partial block; e.g. 3000 bytes with blockSize
            // 1000, partitionStart 200 and partitionSize 100 copies bytes 200–299, 1200–1299 and
            // 2200–2299 into a 300-byte result.
            int numberOfBlocks = byteData.Length / blockSize;
            byte[] extractedData = new byte[ partitionSize * numberOfBlocks ];

            for ( int i = 0; i < numberOfBlocks; i++ )
            {
                int sourceIndex = ( i * blockSize ) + partitionStart;
                int destinationIndex = i * partitionSize;

                Buffer.BlockCopy(byteData, sourceIndex, extractedData, destinationIndex, partitionSize);
            }

            return extractedData;
        }

        /// <summary>
        /// extract thermistor data 
        /// with null bits in between the file times
        /// </summary>
        /// <param name="thermistorBytes"></param>
        /// <param name="nullPoints"> the number of null points outputed into the struct</param>
        /// <param name="startTimeInS"> time where we are beginning to extract the data</param>
        /// <param name="timeSpanInS">amount of time we want to exract</param>
        /// <param name="startTimeOfDataInMs">array where the index is associated with the file, array is in ms</param>
        /// <returns></returns>
        public ThermistorStructure ExtractThermistorData(byte[] thermistorBytes, out int nullPoints, float startTimeInS
            , float timeSpanInS, int[] startTimeOfDataInMs, int firstFileInMemory, bool isFirstValueInitialized )
        {
            nullPoints = 0;

            ThermistorStructure ts = new ThermistorStructure();

            List<int> headersIndices = thermistorBytes.FindSubarray( NewFileFormat.Thermistor.ConstId );
            // Needs at least one header; the period in milliseconds comes from the first header
            // and is applied to every block, e.g. 250 ms gives 4 Hz.
            float thermistorSamplingFrequency_Hz = 1000.0f / BitConverter.ToUInt32(thermistorBytes, headersIndices[ 0 ] + NewFileFormat.Thermistor.PeriodMsPosition);
            int samplingPeriod = ( int ) BitConverter.ToUInt32( thermistorBytes, headersIndices[ 0 ] + NewFileFormat.Thermistor.PeriodMsPosition );
            List<uint> timestamps = new List<uint>( headersIndices.Count);

            List<List<ushort>> dataSeries = new List<List<ushort>>( NewFileFormat.Thermistor.NumberOfSensors);

            for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
            {
                dataSeries.Add( new List<ushort>( thermistorBytes.Length ) );
            }

            // When a block's byte count is a multiple of 8, the block adds one timestamp and one
            // sample per sensor for each 8-byte row, so timestamps and the four dataSeries lists
            // grow in step.
            for ( int i = 0; i < headersIndices.Count; i++ )
            {
                uint time = BitConverter.ToUInt32( thermistorBytes, headersIndices[i] + NewFileFormat.Thermistor.TimestampPosition);

                timestamps.Add( time );

                uint dataBlockLength = BitConverter.ToUInt32( thermistorBytes, headersIndices[i] + NewFileFormat.Thermistor.DataCountPosition);

                // Each block's data starts 16 bytes after its header and spans the byte count
                // given in the header.
                byte[] data = thermistorBytes.SubArray(headersIndices[i] + NewFileFormat.Thermistor.ThermistorDataPosition, (int)dataBlockLength);

                ushort[] sixteenBitSamples = new ushort[data.Length / 2];
                Buffer.BlockCopy( data, 0, sixteenBitSamples, 0, data.Length );

                if ( dataBlockLength == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Missing thermistor data");
                    // The block has no row, so its timestamp goes too and the lists stay in step.
                    timestamps.RemoveAt( timestamps.Count - 1 );
                }


                // E.g. 24 bytes give 3 rows, stamped t, t + 250 and t + 500 with a 250 ms period;
                // the header stamp belongs to the first row.
                uint rowsInBlock = ( dataBlockLength / 8 );

                for ( int j = 1; j < rowsInBlock; j++)
                {
                    time += ( uint ) samplingPeriod;
                    timestamps.Add( time );
                }
                for (int k = 0; k < sixteenBitSamples.Length; k++)
                {
                    // Samples are interleaved by sensor: k = 0, 4, 8 go to sensor 0, k = 1, 5, 9
                    // go to sensor 1, and so on.
                    int channelNum = ( k % NewFileFormat.Thermistor.NumberOfSensors );

                    // the shorts represent groups of 4 sensors
                    dataSeries[channelNum].Add(sixteenBitSamples[k]);
                }
            }

            // Adding the first file's start moves the view start onto the header clock; e.g.
            // startTimeInS 0.3 with a start of 1000 ms gives 1300.
            uint viewStartInMs = ( uint )( startTimeInS * 1000 ) + ( uint ) startTimeOfDataInMs[ 0 ];
            uint viewEndInMs = ( uint ) Math.Ceiling( ( viewStartInMs + ( timeSpanInS * 1000 ) ) );
            // Expected sample count over the view; it sizes the lists and, when the view lies past
            // the data, becomes the null count.
            int numberOfPoints = ( int ) Math.Ceiling( ( timeSpanInS * thermistorSamplingFrequency_Hz) );
            List<float> thermistorFirstValues = new List<float>( NewFileFormat.Thermistor.NumberOfSensors);

            // Reads each sensor's first sample in the whole partition, so at least one row must
            // exist; when already initialized, the list stays empty.
            if ( !isFirstValueInitialized )
            {
                for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
                {
                    thermistorFirstValues.Add( dataSeries[i][0] );
                }
            }


            // if its all null points, no need to compare it with anything
            if ( viewStartInMs > timestamps.Max() )
            {
                // Every sensor gets zeros at x stamps spaced by the period from 0 until the view
                // length is reached, then at viewEnd − viewStart; e.g. 1 s at 250 ms gives 0, 250,
                // 500, 750, 1000 and then 1000.
                nullPoints = numberOfPoints;
                List<uint> xStamps = new List<uint>( nullPoints );
                xStamps.Add( 0 );

                while ( xStamps.Max() < timeSpanInS * 1000 )
                {
                    xStamps.Add( ( uint ) Math.Round( xStamps[xStamps.Count - 1] + ( double ) ( samplingPeriod ) ) );
                }
                xStamps.Add( viewEndInMs - viewStartInMs );

                List<List<ushort>> yValues = new List<List<ushort>>(NewFileFormat.Thermistor.NumberOfSensors);

                for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
                {
                    for ( int j = 0; j < xStamps.Count; j++ )
                    {
                        if ( j == 0 )
                        {
                            yValues.Add( new List<ushort>( xStamps.Count ) );
                        }

                        yValues[i].Add( 0 );
                    }
                }


                ts = new ThermistorStructure( yValues, xStamps, thermistorSamplingFrequency_Hz, nullPoints, thermistorFirstValues );
            }
            else if ( viewEndInMs >= timestamps.Max() )
            {
                // Covers the view time past the last sample at the sampling rate, rounded up; e.g.
                // view 1300–2300 ms, last sample at 2000 ms, 4 Hz: 300 / 1000 × 4 = 1.2, so 2.
                nullPoints = ( int ) Math.Ceiling( ( ( ( viewStartInMs + ( timeSpanInS * 1000 ) ) - timestamps.Max() ) / 1000 * thermistorSamplingFrequency_Hz ) );

                // Inclusive, as in the fully covered branch, so a sample exactly at the view start
                // is kept.
                int viewStartIndex = timestamps.FindIndex( x => x >= viewStartInMs );

                List<List<ushort>> yValues = new List<List<ushort>>( NewFileFormat.Thermistor.NumberOfSensors);

                for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
                {
                    yValues.Add( new List<ushort>( numberOfPoints ) );
                }

                List<uint> xStamps = new List<uint>( numberOfPoints );
                // The sample just before the view start is placed at x = 0 so the line begins at
                // the left edge; when the view starts at index 0, the first sample is used and
                // appears twice.
                int adjViewStartIdx = viewStartIndex;

                if ( viewStartIndex > 0 )
                {
                    adjViewStartIdx = viewStartIndex - 1;
                }
                xStamps.Add( 0 );
                for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
                {
                    // Each sensor list gets the point before the view, then every sample from the
                    // view start to the end of the data.
                    yValues[i].Add( dataSeries[i][adjViewStartIdx] );
                    yValues[i].AddRange( dataSeries[i].ToArray().SubArray( viewStartIndex, dataSeries[i].Count - viewStartIndex ).ToList() );
                }
                // Times become offsets from the view start; the series stops at the last sample,
                // and nullPoints accounts for the rest of the view.
                xStamps.AddRange( timestamps.ToArray().SubArray( viewStartIndex, timestamps.Count - viewStartIndex ).ToList().ConvertAll( x => x - viewStartInMs ).ToArray() );
                
                ts = new ThermistorStructure( yValues, xStamps, thermistorSamplingFrequency_Hz, nullPoints, thermistorFirstValues );
            }
            else
            {
                List<List<ushort>> yValues = new List<List<ushort>>( numberOfPoints );
                List<uint> xStamps = new List<uint>( numberOfPoints );

                // Found, since the first branch already handled a start beyond the last sample.
                int viewStartIndex = timestamps.FindIndex( x => x >= viewStartInMs );
                int adjViewStartIdx = viewStartIndex;

                if ( viewStartIndex > 0 )
                {
                    adjViewStartIdx = viewStartIndex - 1;
                }

                // The enclosing branch only runs when a sample lies past the view end, so this
                // finds one.
                int viewEndIdx = timestamps.FindIndex( x => x > ( viewStartInMs + ( timeSpanInS * 1000 ) ) );

                // E.g. stamps 1000, 1250, 1500, 1750, 2000 and view 1300–1800: start index 2,
                // previous index 1, end index 4. So y holds the values at 1250, 1500, 1750 and the
                // last value again, at x = 0, 200, 450 and 500.
                for ( int i = 0; i < NewFileFormat.Thermistor.NumberOfSensors; i++ )
                {
                    yValues.Add( new List<ushort>( numberOfPoints ) );
                    yValues[i].Add( dataSeries[i][adjViewStartIdx] );
                    yValues[i].AddRange( dataSeries[i].ToArray().SubArray( viewStartIndex, viewEndIdx - viewStartIndex ).ToList() );
                    // Repeats the last value at the view end so the line reaches the right edge.
                    yValues[i].Add( yValues[i][yValues[i].Count - 1] );
                }
                
                xStamps.Add( 0 );

                xStamps.AddRange( timestamps.ToArray().SubArray( viewStartIndex, viewEndIdx - viewStartIndex ).ToList().ConvertAll( x => x - viewStartInMs ).ToArray() );

                xStamps.Add( viewEndInMs - viewStartInMs );
                nullPoints = 0;
                ts = new ThermistorStructure( yValues, xStamps, thermistorSamplingFrequency_Hz, nullPoints, thermistorFirstValues );
            }

            return ts;
        }


        public AltimeterStructure ExtractAltimeterData( byte[] altimeterBytes, out int nullPoints, float startTimeInS
            , float timeSpanInS, int[] startTimeOfDataInMs, int firstFileInMemory, uint blockPeriod )
        {
            nullPoints = 0;

            // The rate comes from the caller's block period, not from the header; e.g. 50 ms gives
            // 20 Hz.
            float altimeterSamplingFrequency_Hz = 1000.0f / blockPeriod;

            List<int> headersIndices = altimeterBytes.FindSubarray( NewFileFormat.Altimeter.ConstId );
            List<uint> timestamps = new List<uint>( altimeterBytes.Length);

            List<float> altimeterData = new List<float>( altimeterBytes.Length);

            for ( int i = 0; i < headersIndices.Count; i++ )
            {
                uint altimeterValues = BitConverter.ToUInt32( altimeterBytes, headersIndices[i] + NewFileFormat.Altimeter.DataCountPosition );

                // Blocks with a zero count are dropped whole, which keeps timestamps and
                // altimeterData in step; every other block adds one timestamp and one reading.
                if (altimeterValues != 0 )
                {
                    timestamps.Add( BitConverter.ToUInt32( altimeterBytes, headersIndices[i] + NewFileFormat.Altimeter.TimestampPosition ) );
                    altimeterData.Add( BitConverter.ToUInt32( altimeterBytes, headersIndices[i] + NewFileFormat.Altimeter.AltimeterHeaderSizeInBytes ) );
                }
            }

            uint viewStartInMs = ( uint ) ( startTimeInS * 1000 ) + ( uint ) startTimeOfDataInMs[0];
            uint viewEndInMs = ( uint ) Math.Ceiling( ( viewStartInMs + ( timeSpanInS * 1000 ) ) );

            int numberOfPoints = ( int ) Math.Ceiling( ( timeSpanInS * altimeterSamplingFrequency_Hz ) );


            // Mean over every reading kept from the partition, not only those in the view; 0 when
            // there are none.
            double averageData = ( altimeterData.Count > 0 ? altimeterData.Average() : 0 );



            AltimeterStructure altimeterStruct = new AltimeterStructure();

            // if youre left of the data in view, or no block holds a value
            if ( timestamps.Count == 0 || viewStartInMs > timestamps.Max() )
            {
                // Unlike the thermistor path, the y values here are nulls, which mark missing data
                // rather than zero readings; the x stamps follow the same period steps.
                nullPoints = numberOfPoints;
                List<uint> xStamps = new List<uint>(nullPoints);
                xStamps.Add( 0 );

                while ( xStamps.Max() < timeSpanInS * 1000 )
                {
                    xStamps.Add( ( uint ) Math.Round( xStamps[xStamps.Count - 1] + ( double ) ( blockPeriod ) ) );
                }
                xStamps.Add( viewEndInMs - viewStartInMs );


                List<uint?> yValues = new List<uint?>( new uint?[xStamps.Count] );


                altimeterStruct = new AltimeterStructure( yValues, xStamps, altimeterSamplingFrequency_Hz, nullPoints,averageData );
            }
            else if ( viewEndInMs >= timestamps.Max() )
            {
                // Same rounded-up null count as in the thermistor path, using the rate derived
                // from blockPeriod.
                nullPoints = ( int ) Math.Ceiling( ( ( ( viewStartInMs + ( timeSpanInS * 1000 ) ) - timestamps.Max() ) / 1000 * altimeterSamplingFrequency_Hz ) );

                int viewStartIndex = timestamps.FindIndex( x => x >= viewStartInMs );

                List<uint?> yValues = new List<uint?>(numberOfPoints);
               List<uint> xStamps = new List<uint>(numberOfPoints);
               

                int adjViewStartIdx = viewStartIndex;

                if (viewStartIndex > 0 )
                {
                    adjViewStartIdx = viewStartIndex - 1;
                }

                xStamps.Add( 0 );
                // As in the thermistor path, the reading before the view start stands at x = 0, or
                // the first reading appears twice when the view starts at index 0.
                yValues.Add( ( uint? ) altimeterData[adjViewStartIdx] );



                yValues.AddRange( altimeterData.ToArray().SubArray( viewStartIndex, altimeterData.Count - viewStartIndex ).ToList().ConvertAll( x => ( uint? ) x ) );
                xStamps.AddRange( timestamps.ToArray().SubArray( viewStartIndex, timestamps.Count - viewStartIndex ).ToList().ConvertAll( x => x - viewStartInMs ).ToArray() );

                altimeterStruct = new AltimeterStructure( yValues, xStamps, altimeterSamplingFrequency_Hz, nullPoints,averageData );
            }
            else
            {
              
                List<uint?> yValues = new List<uint?>( numberOfPoints );
                List<uint> xStamps = new List<uint>( numberOfPoints );

                int viewStartIndex = timestamps.FindIndex( x => x >= viewStartInMs );
                int adjViewStartIdx = viewStartIndex;

                if ( viewStartIndex > 0 )
                {
                    adjViewStartIdx = viewStartIndex - 1;
                }

                // Found, because this branch runs only when the last reading lies past the view
                // end.
                int viewEndIdx = timestamps.FindIndex(x => x > (viewStartInMs + (timeSpanInS * 1000)));


                yValues.Add( ( uint? ) altimeterData[ adjViewStartIdx] );
                xStamps.Add( 0 );

                yValues.AddRange( altimeterData.ToArray().SubArray( viewStartIndex, viewEndIdx - viewStartIndex ).ToList().ConvertAll( x => ( uint? ) x ) );

                // Holds the last reading out to x = view length so the line reaches the right
                // edge.
                yValues.Add( yValues[yValues.Count - 1] );

                xStamps.AddRange( timestamps.ToArray().SubArray( viewStartIndex, viewEndIdx - viewStartIndex ).ToList().ConvertAll( x => x - viewStartInMs ).ToArray() );
                xStamps.Add( viewEndInMs - viewStartInMs );


                nullPoints = 0;
                altimeterStruct = new AltimeterStructure( yValues, xStamps, altimeterSamplingFrequency_Hz, nullPoints,averageData );
            }

            return altimeterStruct;
        }

        /// <summary>
        /// extract multiple magnetometer data 
        /// with null bits in between the file times
        /// </summary>
        /// <param name="multipleMagnetometerBytes"></param>
        /// <param name="nullPoints"> the number of null points outputed into the struct</param>
        /// <param name="startTimeInS"> time where we are beginning to extract the data</param>
        /// <param name="timeSpanInS">amount of time we want to exract</param>
        /// <param name="startTimeOfDataInMs">array where the index is associated with the file, array is in ms</param>
        /// <returns></returns>
        public List<List<List<int>>> ExtractMultipleMagnetometerData( byte[] multipleMagnetometerBytes, out int nullPoints, float startTimeInS
            , float timeSpanInS, int[] startTimeOfDataInMs, int firstFileInMemory )
        {
            List<List<List<int>>> allMagnetometerData = new List<List<List<int>>>(10);

            // finding header indices
            List<int> blockStarts = multipleMagnetometerBytes.FindSubarray(NewFileFormat.MultipleMagnetometer.ConstId);

            nullPoints = 0;

            // With no blocks, returns the empty list after the message and leaves nullPoints at 0.
            if ( blockStarts.Count == 0 )
            {
                System.Windows.Forms.MessageBox.Show("No multiple magnetometer blocks were found");
                return allMagnetometerData;

            }


            List<List<List<int>>> dataSeries = ExtractAllMultipleMagnetometerData( multipleMagnetometerBytes, blockStarts );
            List<(int, int)> timestamps = GetMultipleMagnetometerTimestamps(multipleMagnetometerBytes, blockStarts);

            // A mismatch only shows a warning; extraction continues with the data as read.
            if ( CheckMultipleMagnetometerTimestamps( timestamps ) != 0 )
            {
                System.Windows.Forms.MessageBox.Show("Unexpected multiple magnetometer timestamp value.", "Timestamp error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // the first Item1 is the timestamp
            int timestamp = timestamps[0].Item1 - startTimeOfDataInMs[firstFileInMemory];


            // finding index for the view
            int difference = startTimeOfDataInMs[firstFileInMemory] - startTimeOfDataInMs[0];
            // Counts one index per millisecond from the first block of the first file in memory,
            // clamped at 0, so a view that begins before the data starts at the first sample with
            // no front padding. E.g. first start 0, file start 60000, first stamp 60010,
            // startTimeInS 61: round(10 + 61000) − 60000 = 1010.
            int startIndex = Math.Max((int)Math.Round((timestamp + (startTimeInS * 1000))) - difference, 0);
            // Rounding before the subtraction keeps the count in whole indices; e.g. 0.5 s gives
            // 500.
            int numberOfPoints = ( int ) Math.Round( startIndex + timeSpanInS * 1000 ) - startIndex;



            // Checking only the first series is enough, because all nine lists receive every
            // block's record count and so have the same length.
            if ( startIndex >= dataSeries[0][0].Count )
            {
                nullPoints = numberOfPoints;
            }
            else if ( startIndex + numberOfPoints > dataSeries[0][0].Count )
            {
                // E.g. startIndex 1010 with 500 points and 1200 samples gives 310 nulls after 190
                // real values.
                nullPoints = startIndex + numberOfPoints - dataSeries[0][0].Count;
            }



            for ( int i = 0; i < NewFileFormat.MultipleMagnetometer.NumberOfAxes; i++ )
            {
                List<List<int>> sensorLists = new List<List<int>>(NewFileFormat.MultipleMagnetometer.NumberOfSensors);

                for ( int j = 0; j < NewFileFormat.MultipleMagnetometer.NumberOfSensors; j++ )
                {
                     List<int> dataList= dataSeries[i][j];
                    
                    // Each of the 3 × 3 lists gets numberOfPoints values: a slice, then zeros for
                    // the nulls.
                    if ( nullPoints == numberOfPoints )
                    {
                        sensorLists.Add( new int[nullPoints].ToList() );
                    }
                    else if ( nullPoints > 0 )
                    {
                        List<int> startNullList = dataList.ToArray().SubArray(startIndex, numberOfPoints-nullPoints).ToList();
                        startNullList.AddRange( new int[nullPoints].ToList() );
                        sensorLists.Add( startNullList);
                    }
                    else
                    {
                        sensorLists.Add( dataList.ToArray().SubArray( startIndex, numberOfPoints ).ToList() );
                    }
                }
                allMagnetometerData.Add( sensorLists );
            }

            return allMagnetometerData;
        }


        /// <summary>
        /// Each block's stamp minus its record count must equal the previous block's stamp; e.g.
        /// 5000, then 5036 with 36 records, passes. Returns 1 at the first mismatch and 0
        /// otherwise, including for lists with zero or one entry.
        /// </summary>
        public int CheckMultipleMagnetometerTimestamps( List< (int, int)> timeStamps )
        {
            int condition = 0;

            for ( int i = 0; i < timeStamps.Count - 1; i++ )
            {
                if ( ( ( timeStamps[i + 1] ).Item1 - ( timeStamps[i + 1] ).Item2) != timeStamps[i].Item1 )
                {
                    condition = 1;
                    break;
                }
            }

            return condition;
        }

        /// <summary>
        /// Reads each header's timestamp (Item1) and record count (Item2) as Int32 in the machine's
        /// byte order.
        /// </summary>
        public List<( int, int )> GetMultipleMagnetometerTimestamps( byte[] multipleMagnetometerBytes, List<int> blockStarts )
        {
            var timestamps = new List<( int, int )>(1000);

            int timestampOffset = NewFileFormat.MultipleMagnetometer.TimeStampIdx;

            int numberOfRecordsIdx = NewFileFormat.MultipleMagnetometer.NumberOfRecordsIdx;

            int timestamp = 0, numberOfRecords = 0;

            for ( int i = 0; i < blockStarts.Count; i++ )
            {
                numberOfRecords = BitConverter.ToInt32(multipleMagnetometerBytes, blockStarts[i] + numberOfRecordsIdx);
                timestamp = BitConverter.ToInt32(multipleMagnetometerBytes, blockStarts[i] + timestampOffset);

                timestamps.Add(( timestamp, numberOfRecords) );

            }



            return timestamps;
        }


        /// <summary>
        /// Using block start indices for each individual block, add the data to the appropriate list based 
        /// on the mulitiple magnetometer data excel sheet, file format global, 12/9/20 
        /// </summary>
        /// <param name="multipleMagnetometerBytes"></param>
        /// <param name="blockStarts"></param>
        /// <returns></returns>
        public List<List<List<int>>> ExtractAllMultipleMagnetometerData( byte[] multipleMagnetometerBytes, List<int> blockStarts )
        {
            int numberOfSensors = NewFileFormat.MultipleMagnetometer.NumberOfSensors;
            // One group per axis, 9 lists in total
            int numberOfAxes = NewFileFormat.MultipleMagnetometer.NumberOfAxes;
            int headerSizeInBytes = NewFileFormat.MultipleMagnetometer.HeaderSizeInBytes;
            int numberOfRecordsIdx = NewFileFormat.MultipleMagnetometer.NumberOfRecordsIdx;

            List<List<List<int>>> dataByAxis = new List<List<List<int>>>(10);

            int bytesPerInt = sizeof(Int32);

            // The whole partition is viewed as ints, so each block start must be a multiple of 4
            // for blockStarts[i] / 4 to land on its header.
            int[] multipleMagnetometerInts = new int[multipleMagnetometerBytes.Length / bytesPerInt];

            int headerSizeInInts = headerSizeInBytes / bytesPerInt;
            Buffer.BlockCopy( multipleMagnetometerBytes, 0, multipleMagnetometerInts, 0, multipleMagnetometerBytes.Length );

            for ( int axisIdx = 0; axisIdx < numberOfAxes; axisIdx++ )
            {
                List<List<int>> dataBySensor = new List<List<int>>(multipleMagnetometerInts.Length);

                for ( int sensorIdx = 0; sensorIdx < numberOfSensors; sensorIdx++ )
                {
                    List<int> magnetometerData = new List<int>();

                    for ( int i = 0; i < blockStarts.Count; i++ )
                    {
                        int numberOfRecords = BitConverter.ToInt32(multipleMagnetometerBytes, blockStarts[i] + numberOfRecordsIdx);

                        // Starts just after the block header, then skips to group axisIdx and sensor
                        // sensorIdx; e.g. block at byte 64, header 16: 16 + 4 + 3·axisIdx + sensorIdx.
                        int valueIndex = blockStarts[i]/bytesPerInt + headerSizeInInts + axisIdx * numberOfSensors + sensorIdx;
                        for ( int j = 0; j < numberOfRecords; j++ )
                        {
                            magnetometerData.Add( multipleMagnetometerInts[valueIndex] );
                            // Steps over one 9-int record; e.g. axisIdx 1 with sensorIdx 2 reads
                            // offsets 5, 14, 23 and so on, counted from the first record.
                            valueIndex += ( numberOfSensors * numberOfAxes);
                        }
                    }

                    // Each sensor's list holds its values from every block, in block order.
                    dataBySensor.Add( magnetometerData );

                }
                dataByAxis.Add( dataBySensor );
            }
            return dataByAxis;
        }

        #endregion
    }

}
