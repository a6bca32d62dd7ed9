using System;
using System.Linq;
using System.Security.Permissions;

namespace Telvotec.Communications.GPS
{
    /// <summary>
    /// Parses a GPVTG NMEA sentence from a GPS receiver
    /// </summary>
    public class GPVTG
    {
        
        private double courseTrue;
        private double courseMagnetic;
        private double speedKnots;
        private double speedKph;
        private int ticks;
        /// <summary>
        /// Gets the course in true degrees
        /// </summary>
        public double CourseTrue { get { return courseTrue; } }
        /// <summary>
        /// Gets the course in magnetic degrees
        /// </summary>
        public double CourseMagnetic { get { return courseMagnetic; } }
        /// <summary>
        /// Gets the speed in knots
        /// </summary>
        public double SpeedKnots { get { return speedKnots; } }
        /// <summary>
        /// Gets the speed in kilometers per hour
        /// </summary>
        public double SpeedKph { get { return speedKph; } }
        /// <summary>
        /// Gets the speed in miles per hour
        /// </summary>
        public double SpeedMph { get { return speedKph * .621371; } }
        /// <summary>
        /// Environment.TickCount at the last successful parse, in milliseconds.
        /// </summary>
        public int Ticks { get { return ticks; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="GPVTG"/> class.
        /// </summary>
        public GPVTG()
        {
            
        }

        /// <summary>
        /// Parses the specified NMEA sentence.
        /// </summary>
        /// <param name="NMEAsentence">A GPVTG NMEA sentence.</param>
        public void Parse(string NMEAsentence)
        {
            try
            {
                // The checksum after '*' is removed so it does not stick to the last field.
                if (NMEAsentence.IndexOf('*') > 0)
                {
                    NMEAsentence = NMEAsentence.Substring(0, NMEAsentence.IndexOf('*'));
                }
                string[] parts = NMEAsentence.Split(',');
                // Each value is taken only when its unit letter follows it; a missing unit zeroes
                // the course.
                if (parts[2] == "T")
                {
                    Util.dblTryParse(parts[1], out this.courseTrue);
                }
                else
                {
                    this.courseTrue = 0d;
                }
                if (parts[4] == "M")
                {
                    Util.dblTryParse(parts[3], out this.courseMagnetic);
                }
                else
                {
                    this.courseMagnetic = 0d;
                }
                // Unlike the course, a speed without its unit letter keeps the value from the
                // previous sentence.
                if (parts[6] == "N")
                {
                    Util.dblTryParse(parts[5], out this.speedKnots);
                }
                if (parts[8] == "K")
                {
                    Util.dblTryParse(parts[7], out this.speedKph);
                }
                // Reached only when all fields were read, so a short sentence leaves Ticks at its
                // prior value.
                this.ticks = Environment.TickCount;
            }
            catch
            {
            }
        }

        
    }
}
