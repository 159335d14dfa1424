/*
 * Converts raw 16-bit motion-sensor samples into per-axis arrays for the accelerometer, gyroscope
 * and magnetometer, and holds the selected measurement ranges. The constructor picks a chip
 * description from the logger type, which supplies the default ranges, the range options and the
 * magnetometer bit depth. SetData scales each sensor's raw values to a fraction of full scale and
 * then splits them into x, y and z arrays. ShowRangeForm lets the user pick new ranges, which are
 * snapped to the chip's options and announced through PropertyChanged.
 */
using System.Linq;
using System.Collections.Generic;
using FileViewer.DataProcessors;
using System;
using MoreLinq;
using System.Runtime.CompilerServices;
using FileViewer.Views.SettingsForms;

namespace FileViewer.Models
{
    internal class MotionSensorModel : IMotionSensorModel
    {
        private float accelerometerRange;
        private float gyroscopeRange;

        private const int AccelerometerNumberOfBits = 16;
        private const int GyroscopeNumberOfBits = 16;
        private const float TimeStampResolution = 0.0625f; // in ms
        public const float AccelerometerSamplingFrequency = 1000;//samples per second
        public const float GyroscopeSamplingFrequency = 1000;//samples per second
        public const float MagnetometerSamplingFrequencyBlockFormat = 1000;//samples per second
        /// <summary>
        /// 111.11111 is 1000 divided by 9.
        /// </summary>
        public const float MagnetometerSamplingFrequencyFlatFormat = 111.11111f;//samples per second
        private static readonly decimal G = 9.81m;
        public List<float[]> AccelerometerData { get; set; }

        public List<float[]> GyroscopeData { get; set; }

        public List<float[]> MagnetometerData { get; set; }

        public int NullAccelerometerPoints { get; set; }

        public int NullGyroscopePoints { get; set; }

        public int NullMagnetometerPoints { get; set; }

        private LoggerType? loggerType { get; set; }

        public float AccelerometerRange
        {
            get
            {
                return this.accelerometerRange;
            }
            set
            {
                this.accelerometerRange = value;
                NotifyPropertyChanged("AccelerometerRange");
            }
        }
        public float GyroscopeRange
        {
            get
            {
                return this.gyroscopeRange;
            }
            set
            {
                this.gyroscopeRange = value;
                NotifyPropertyChanged("GyroscopeRange");
            }
        }
        public float MagnetometerRange { get; set; }

        internal Chip MPUChip { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public MotionSensorModel(LoggerType? loggerType, float? accelerometerRange, float? gyroscopeRange)
        {
            this.loggerType = loggerType;
            // Only RatLogDuo and RatLog64 use the MPU9150 description; every other logger type,
            // and a missing one, uses the MPU9250.
            if (loggerType.HasValue &&
                (loggerType == LoggerType.RatLogDuo || loggerType == LoggerType.RatLog64))
            {
                this.MPUChip = new Chip.MPU9150();
            }
            else
            {
                this.MPUChip = new Chip.MPU9250();
            }
            // Ranges passed in override the chip defaults; they go through the setters, but no
            // handler can be attached yet during construction.
            this.AccelerometerRange = accelerometerRange.HasValue ?
                (float)accelerometerRange : this.MPUChip.AccelerometerDefaultRange;
            this.GyroscopeRange = gyroscopeRange.HasValue ?
                (float)gyroscopeRange : this.MPUChip.GyroscopeDefaultRange;
            this.MagnetometerRange = this.MPUChip.MagnetometerRange;
        }

        public void ShowRangeForm()
        {
            var motionSensorRangeForm = new MotionSensorRange(this.AccelerometerRange,
                this.GyroscopeRange,
                this.MPUChip.AccelerometerRangeOptions,
                this.MPUChip.GyroscopeRangeOptions);
            // The handler is attached only while the modal dialog is open and is removed before
            // the form is disposed.
            motionSensorRangeForm.MsRangeUpdate += this.UpdateMsRange;
            motionSensorRangeForm.ShowDialog();
            motionSensorRangeForm.MsRangeUpdate -= this.UpdateMsRange;
            motionSensorRangeForm.Dispose();
        }

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            // Only the two range properties are announced, compared without regard to case; any
            // other name raises nothing.
            if (propertyName.Equals("GyroscopeRange", StringComparison.InvariantCultureIgnoreCase) ||
                propertyName.Equals("AccelerometerRange", StringComparison.InvariantCultureIgnoreCase))
            {
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private void UpdateMsRange(object sender, MsRangeEventArgs e)
        {
            // Snaps each requested range to the nearest chip option, measuring the distance from
            // the option truncated to a whole number. A request of 40 gives distances 21, 1 and 38
            // to the first three accelerometer options and picks 39.24. MinBy yields every tied
            // option and ElementAt(0) keeps the first in option order, so a gyroscope request of
            // 750 picks 500 over 1000.
            this.AccelerometerRange = this.MPUChip.AccelerometerRangeOptions.MinBy(x => Math.Abs((long)x - e.AccelerometerRange)).ElementAt(0);
            this.GyroscopeRange = this.MPUChip.GyroscopeRangeOptions.MinBy(x => Math.Abs((long)x - e.GyroscopeRange)).ElementAt(0);
        }

        public void SetData(MotionSensorRawData motionSensorData)
        {
            // Each sensor is scaled with its own bit depth before being split by axis; the
            // magnetometer's depth comes from the chip.
            var scaledAccelerometerData = this.ScaleData(motionSensorData.AccelerometerData,
                AccelerometerNumberOfBits);
            this.AccelerometerData = SortMotionSensorDataByAxis(scaledAccelerometerData);

            var scaleGyroscopeData = this.ScaleData(motionSensorData.GyroscopeData,
                GyroscopeNumberOfBits);
            this.GyroscopeData = SortMotionSensorDataByAxis(scaleGyroscopeData);

            var scaleMagnetometerData = this.ScaleData(motionSensorData.MagnetometerData,
                this.MPUChip.MagnetometerNumberOfBits);
            this.MagnetometerData = SortMotionSensorDataByAxis(scaleMagnetometerData);
        }

        public List<float[]> SortMotionSensorDataByAxis(float[] motionSensorData)
        {
            var numberOfSensors = 3; // x,y,z axes

            var dataLength = motionSensorData.Length;
            var motionSensorDataByAxesList = new List<float[]>(numberOfSensors);
            for (int axisIndex = 0; axisIndex < numberOfSensors; axisIndex++)
            {

                var axisData = new float[dataLength / numberOfSensors];
                var index = 0;
                // Values are stored x, y, z in turn: [x0, y0, z0, x1, y1, z1] gives [x0, x1], [y0,
                // y1] and [z0, z1]. A length not divisible by three drops the leftover values, so
                // 7 values give two per axis.
                for (int i = axisIndex; index < axisData.Length; i += numberOfSensors)
                {
                    axisData[index] = motionSensorData[i];
                    index += 1;
                }

                motionSensorDataByAxesList.Add(axisData);
            }
            return motionSensorDataByAxesList;
        }
        public float[] ScaleData(short[] data, int numberOfBits)
        {
            // Divides by 2^(bits-1), mapping the signed range to roughly -1 to 1: with 16 bits,
            // -32768 becomes -1 and 16384 becomes 0.5, and the 13- and 14-bit magnetometer
            // divisors are 4096 and 8192.
            float resolution = (float)(Math.Pow(2, numberOfBits - 1));
            var scaledData = Array.ConvertAll(data, x => (float)x / resolution);
            return scaledData;
        }

        /// <summary>
        /// Describes a sensor chip; both chips share the accelerometer and gyroscope defaults and
        /// options set in this constructor and differ only in magnetometer range and bit depth.
        /// </summary>
        public abstract class Chip
        {
            public readonly float AccelerometerDefaultRange;
            public readonly float GyroscopeDefaultRange;
            public readonly float[] AccelerometerRangeOptions;
            public readonly float[] GyroscopeRangeOptions;
            public float MagnetometerRange { get; protected set; }
            public int MagnetometerNumberOfBits { get; private set; }

            public Chip()
            {
                this.AccelerometerDefaultRange = 19.62f;
                this.GyroscopeDefaultRange = 250f;
                // Each accelerometer option is a multiple of G: 19.62 is 2 × 9.81, and the others
                // are 4, 8 and 16 times G.
                this.AccelerometerRangeOptions = new float[] { 19.62f, 39.24f, 78.48f, 156.96f };
                this.GyroscopeRangeOptions = new float[] { 250f, 500f, 1000f, 2000f };
            }
            public class MPU9150 : Chip
            {

                public MPU9150() : base()
                {
                    this.MagnetometerRange = 1200f;
                    this.MagnetometerNumberOfBits = 13;
                }
            }
            public class MPU9250 : Chip
            {

                public MPU9250() : base()
                {
                    this.MagnetometerRange = 4800f;
                    this.MagnetometerNumberOfBits = 14;
                }
            }
        }
    }
}
