namespace FileViewer
{
    internal static class StaticMethods
    {
        /// <summary>
        /// Limits a value to the range [minValue, maxValue].
        /// </summary>
        public static double Clamp(double x, double minValue, double maxValue)
        {
            return x < minValue ? minValue : (x > maxValue ? maxValue : x);
        }
    }
}
