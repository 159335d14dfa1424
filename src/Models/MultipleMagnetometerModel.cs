/*
 * Rescales raw readings from three magnetometers, each with three axes, into nested float lists
 * indexed by sensor, then axis, then sample.
 */
using System.Linq;
using System.Collections.Generic;

namespace FileViewer.Models
{
    class MultipleMagnetometerModel : IMultipleMagnetometerModel
    {
        public int NullPoints { get; set; }
        public List<List<List<float>>> MultipleMagnetometerData { get; set; }
        public float Frequency { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public double[] ScaledData { get; set; }


        public void SetData(List<List<List<int>>> multipleMagnetometerRawData, int nullPoints)
        {
            this.NullPoints = nullPoints;
            var numberOfSensors = 3;
            var numberOfAxes = 3;
            // Only the first three sensors and the first three axes of the raw data are read, so
            // the input must have at least that many.
            this.ScaleData(numberOfSensors, numberOfAxes, multipleMagnetometerRawData);
            this.NullPoints = nullPoints;
        }

        private void ScaleData(int numberOfSensors, int numberOfAxes,
            List<List<List<int>>> rawData)
        {
            this.MultipleMagnetometerData = new List<List<List<float>>>(numberOfSensors);
            for (int i = 0; i < numberOfSensors; i++)
            {
                var sensorList = new List<List<float>>(numberOfAxes);
                for (int j = 0; j < numberOfAxes; j++)
                {
                    // Each raw value is multiplied by 0.01 and divided by 1200, so 120000 becomes
                    // 1.0.
                    var scaledMagnetometer = rawData[i][j].Select(x => x * .01F / 1200).ToList();
                    sensorList.Add(scaledMagnetometer);
                }
                this.MultipleMagnetometerData.Add(sensorList);
            }
        }

    }
}
