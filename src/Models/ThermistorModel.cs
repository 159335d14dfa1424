using FileViewer.DataProcessors;
using System.Collections.Generic;
using System.Linq;

namespace FileViewer.Models
{
    internal class ThermistorModel : IThermistorModel
    {
        /// <summary>
        /// The thermistor struct holds all of the thermistor info.
        /// </summary>
        public ThermistorStructure ThermistorStruct
        {
            get;
            set;
        }


        /// <summary>
        /// The number of points to determine that the stream has stopped.
        /// </summary>
        public int NumberOfNullPoints
        {
            get;
            set;
        }



        /// <summary>
        /// This is the adjusted version of the data from the data stream, either by one point relative to the main stream, or by the Fs difference.
        /// </summary>
        public List<List<float>> DataToPlot
        {
            get;
            set;
        }


        /// <summary>
        /// Hold the first values for the data in case of lost data.
        /// </summary>
        public float[] firstValues
        {
            get;
            set;
        }

        private bool IsFirstValueInitialized
        {
            get;
            set;
        }


        public ThermistorModel()
        {
        }

        /// <summary>
        /// Updates the Data in the data stream. Since we can't hold the view, data is erased if the view
        /// needs to backtrack.
        /// </summary>
        /// <param name="thermistorStruct"></param>
        /// <param name="nullPoints"></param>
        /// <param name="isThermistorInitialized"></param>
        internal void SetData(ThermistorStructure thermistorStruct, int nullPoints, bool isThermistorInitialized)
        {
            if (isThermistorInitialized)
            {
                // On later calls the stored first values, which are already scaled, replace the
                // incoming ones, so the division happens only once.
                thermistorStruct.firstValues = firstValues.ToList();
            }
            else
            {
                // Raw values are divided by 1000 for plotting, the same scale as
                // ConvertRawToDegrees.
                thermistorStruct.firstValues = thermistorStruct.firstValues.Select(x => x / 1000.0f).ToList();
                firstValues = thermistorStruct.firstValues.ToArray();
            }

            ThermistorStruct = thermistorStruct;
            NumberOfNullPoints = nullPoints;
        }


        /// <summary>
        /// Function that adds all necessary adjustments to the calculated values.
        /// </summary>
        public void ConvertRawToDegrees()
        {
            // We populate a holdValues list that holds each thermistor channel separately.

            DataToPlot = new List<List<float>>(4);

            // Sometimes we get no data for a while until something comes through (laptop setup)
            if (ThermistorStruct.thermistorData.Count == 0)
            {
                return;
            }

            // Exactly four thermistor channels are expected in thermistorData.
            for (int i = 0; i < 4; i++)
            {
                DataToPlot.Add(new List<float>());
                DataToPlot[i].AddRange(ThermistorStruct.thermistorData[i].Select(x => x / 1000.0f));
            }
        }
    }
}
