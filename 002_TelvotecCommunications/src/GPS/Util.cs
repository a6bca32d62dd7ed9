using System;
using System.Globalization;

namespace Telvotec.Communications.GPS
{
    /// <summary>
    /// A position in decimal degrees; west and south are negative.
    /// </summary>
    public struct Coordinate
    {
        public double Longitude;
        public double Latitude;

        public Coordinate(double longitude, double latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:F6}, {1:F6}", Latitude, Longitude);
        }
    }

    /// <summary>
    /// Number helpers for the NMEA sentences.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Parses a number with '.' as the decimal point; an empty or bad field gives false and 0.
        /// </summary>
        public static bool dblTryParse(string str, out double value)
        {
            return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Converts an NMEA (d)ddmm.mmmm value and its N/S/E/W letter to decimal degrees.
        /// </summary>
        public static double GPSToDecimalDegrees(string value, string direction)
        {
            double raw;
            if (!dblTryParse(value, out raw))
                return 0;
            double degrees = Math.Floor(raw / 100);
            double result = degrees + (raw - degrees * 100) / 60;
            return (direction == "S" || direction == "W") ? -result : result;
        }
    }
}
