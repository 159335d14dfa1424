/*
 * Applies an IIR filter held as cascaded second-order sections. SetUpIntelFilter must run before
 * ImplementFilter, and the coefficient array must hold six values for each section. Each section
 * filters the whole signal, then passes it on to the next, and each starts from zero state. The
 * float overload converts to double, filters and rounds back to float.
 */
using System;

namespace FileViewer.FilterClasses
{
    /// <summary>
    /// Runs samples through a designed IIR filter: a cascade of second-order sections, six
    /// coefficients a section in the order b0 b1 b2 a0 a1 a2.
    /// </summary>
    public class IntelFilters : IDisposable
    {
        private double[] Coefficients { get; set; }
        private int NumberOfCascades { get; set; }

        public void SetUpIntelFilter(double[] coefficients, int numberOfCascades)
        {
            Coefficients = coefficients;
            NumberOfCascades = numberOfCascades;
        }

        public double[] ImplementFilter(double[] data)
        {
            // Works on a copy, so the caller's array is left unchanged.
            var output = (double[])data.Clone();
            // With zero cascades the copy comes back unchanged.
            for (int section = 0; section < NumberOfCascades; section++)
            {
                int c = section * 6;
                double a0 = Coefficients[c + 3];
                // Dividing by a0 lets the recurrence below assume a0 = 1.
                double b0 = Coefficients[c] / a0, b1 = Coefficients[c + 1] / a0, b2 = Coefficients[c + 2] / a0;
                double a1 = Coefficients[c + 4] / a0, a2 = Coefficients[c + 5] / a0;
                // Transposed direct form II.
                double z1 = 0, z2 = 0;
                for (int i = 0; i < output.Length; i++)
                {
                    double x = output[i];
                    double y = b0 * x + z1;
                    z1 = b1 * x - a1 * y + z2;
                    z2 = b2 * x - a2 * y;
                    output[i] = y;
                }
            }
            return output;
        }

        public float[] ImplementFilter(float[] data)
        {
            return Array.ConvertAll(ImplementFilter(Array.ConvertAll(data, x => (double)x)), x => (float)x);
        }

        public void Dispose()
        {
            Coefficients = null;
        }
    }
}
