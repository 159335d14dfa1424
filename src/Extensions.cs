/*
 * Adds array helpers: one copies a contiguous slice into a new array, and the other finds every
 * start index where a pattern array occurs, overlapping matches included.
 */
using System;
using System.Collections.Generic;

namespace FileViewer
{
    internal static class Extensions
    {
        internal static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        public static List<int> FindSubarray<T>(this T[] x, T[] y) {
            var ylength = y.Length;
            var xlength = x.Length;

            var result = new List<int>(xlength);

            // Stopping at xlength - ylength keeps x[i + match] in bounds. If y is longer than x,
            // the list is empty; an empty y matches at every index. For x = {1,1,1} and y = {1,1},
            // the result is {0,1}.
            for (int i = 0; i <= xlength - ylength; i++)
            {
                int match = 0;

                while (match < ylength)
                {
                    if (!x[i + match].Equals(y[match]))
                        break;

                    match++;
                }
                if (match == ylength)
                    result.Add(i);
            }
            return result;
        }
    }
}
