/*
 * Holds one altimeter channel. Raw pressure counts and a missing-point count arrive through
 * SetData, and ConvertRawToMeters turns the counts into heights in meters for plotting. The mean
 * height is converted only on the first conversion and is kept after that, guarded by
 * IsMeanInitialized.
 */
using FileViewer.Constants;
using FileViewer.DataProcessors;
using System.Collections.Generic;

namespace FileViewer.Models {
    public class AltimeterModel : IAltimeterModel {
        #region Properties
        public bool IsMeanInitialized;
        public float?[] DataToPlot { get; set; }
        public int NumberOfNullPoints { get; set; }
        public float Frequency { get; set; }
        public FilterModel FilterModel { get; set; }
        public AltimeterStructure AltimeterDataStruct { get; set; }
        public List<float> AltimeterDataMeters { get; set; }
        public float AverageAltimeterValue { get; set; }
        #endregion

        public AltimeterModel () {
            IsMeanInitialized = false;
        }

        /// <summary>
        /// AltimeterDataStruct must be set, as by SetData, before this runs. Null samples are
        /// dropped, so for raw [a, null, b] the meter list holds two values and its indexes no
        /// longer line up with the raw ones.
        /// </summary>
        public void ConvertRawToMeters () {
            List<uint?> AltimeterDataRaw = AltimeterDataStruct.altimeterData;
            AltimeterDataMeters = new List<float>(AltimeterDataRaw.Count);
            for (int i = 0; i < AltimeterDataRaw.Count; i++)
                if (AltimeterDataRaw[i] != null)
                    AltimeterDataMeters.Add (ConvertAltimeterToMeters ((float)AltimeterDataRaw[i]));

            if (!IsMeanInitialized) {
                AverageAltimeterValue = ConvertAltimeterToMeters ((float)AltimeterDataStruct.averageValue);
                IsMeanInitialized = true;
            }
        }

        private float ConvertAltimeterToMeters (float thisAltimeterValue) {
            // Dividing counts by CountsPerPa gives pascals. Subtracting the sea-level pressure and
            // dividing by PaPerM turns that pressure difference into meters.
            float metersAboveSeaLevel = ( thisAltimeterValue / NewFileFormat.Altimeter.CountsPerPa - NewFileFormat.Altimeter.AtmosphericPressureSeaLevel ) / NewFileFormat.Altimeter.PaPerM;
            return metersAboveSeaLevel;
        }

        /// <summary>
        /// Sets the altimeter data and the number of missing points.
        /// </summary>
        /// <param name="amStruct"></param>
        /// <param name="nullPoints"></param>
        public void SetData (AltimeterStructure amStruct, int nullPoints) {
            AltimeterDataStruct = amStruct;
            NumberOfNullPoints = nullPoints;
        }
    }
}
