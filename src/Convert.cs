using System;

namespace DRAVEVIO.Robotics.Paint.Convert
{
    /// <summary>
    /// Formats values for display.
    /// </summary>
    public static class Convert
    {
        private static readonly string[] m_arrUnits = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Shows a byte count in the largest unit it reaches, for example 67108864 as "64 MB" and
        /// 1610612736 as "1.5 GB".
        /// </summary>
        public static string ToUnitString(long nBytes)
        {
            double dValue = nBytes;
            int nUnit = 0;
            while (Math.Abs(dValue) >= 1024 && nUnit < m_arrUnits.Length - 1)
            {
                dValue /= 1024;
                nUnit++;
            }
            return dValue.ToString("0.##") + " " + m_arrUnits[nUnit];
        }

        public static string ToString(double dValue, string szFormat)
        {
            return dValue.ToString(szFormat);
        }
    }
}
