using System;
using System.Linq;

namespace Telvotec.Communications.GPS
{
    /// <summary>
    /// Parses a GPRMC sentence from a GPS receiver
    /// </summary>
    public class GPRMC
    {
        public enum StatusEnum
        {
            Warning,
            OK,
            BadFix,
            GPS,
            DGPS,
        }
        private Coordinate _position;
        private double _long;
        private char _ew;
        private double _lat;
        private char _ns;
        private StatusEnum _status;
        private DateTime _timeOfFix;
        private double _speed;
        private double _course;
        private double _magneticVariation;
        private char _magneticVariationDirection;
        private int _ticks;

        /// <summary>
        /// Gets the status of the gps data.
        /// </summary>
        /// <value>The status.</value>
        public StatusEnum Status { get { return this._status; } }
        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public Coordinate Position { get { return this._position; } }
        /// <summary>
        /// Gets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public double Latitude { get { return this._lat; } }
        /// <summary>
        /// Gets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public double Longitude { get { return this._long; } }
        /// <summary>
        /// Gets the east/west indicator.
        /// </summary>
        public char EastWest { get { return this._ew; } }
        /// <summary>
        /// Gets the north/south indicator.
        /// </summary>
        public char NorthSouth { get { return this._ns; } }
        /// <summary>
        /// Gets the speed.
        /// </summary>
        /// <value>The speed.</value>
        public double Speed { get { return this._speed; } }
        /// <summary>
        /// Gets the course.
        /// </summary>
        /// <value>The course.</value>
        public double Course { get { return this._course; } }
        /// <summary>
        /// Gets the magnetic variation.
        /// </summary>
        /// <value>The magnetic variation.</value>
        public double MagneticVariation { get { return this._magneticVariation; } }
        /// <summary>
        /// Gets the magnetic variation direction.
        /// </summary>
        /// <value>The magnetic variation direction.</value>
        public char MagneticVariationDirection { get { return this._magneticVariationDirection; } }
        /// <summary>
        /// Gets the time of fix.
        /// </summary>
        /// <value>The time of fix.</value>
        public DateTime TimeOfFix { get { return this._timeOfFix; } }
        public int Ticks { get { return _ticks; } }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GPRMC"/> class.
        /// </summary>
        public GPRMC()
        {
            this._position = new Coordinate();
        }

        /// <summary>
        /// Parses the specified NMEA sentence.
        /// </summary>
        /// <param name="NMEAsentence">A GPRMC NMEA sentence.</param>
        public void Parse(string NMEAsentence)
        {
            // Any failure below, such as a sentence with too few fields, is swallowed, leaving
            // fields already set by this call mixed with values from the previous call.
            try
            {
                // The checksum after '*' is dropped so the last field does not carry it; a '*' at
                // index 0 is left in place.
                if (NMEAsentence.IndexOf('*') > 0)
                {
                    NMEAsentence = NMEAsentence.Substring(0, NMEAsentence.IndexOf('*'));
                }
                string[] parts = NMEAsentence.Split(',');

                // set the DateTime, date as DDMMYY followed by time
                try
                {
                    string[] formats = new string[] { "ddMMyyHHmmss", "ddMMyy", "ddMMyyHHmmss.FFFFFF" };
                    // A date shorter than six characters cannot match any format, so the time of
                    // fix is reset to the default DateTime.
                    if (parts[9].Length >= 6)
                    {
                        // Date field (DDMMYY) comes first, then the time field, so "230394" +
                        // "123519" gives "230394123519" for the "ddMMyyHHmmss" format.
                        string date = parts[9] + parts[1];
                        this._timeOfFix = System.DateTime.SpecifyKind(DateTime.ParseExact(date, formats, System.Globalization.CultureInfo.InvariantCulture,
                          System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime(), DateTimeKind.Utc);
                    }
                    else
                    {
                        this._timeOfFix = new DateTime();
                    }
                }
                catch
                {
                    // A malformed date or time resets the time of fix instead of aborting the rest
                    // of the parse.
                    this._timeOfFix = new DateTime();
                }

                // set the status
                if (parts[2] == "A")
                {
                    this._status = StatusEnum.OK;
                }
                else
                {
                    // Any status other than "A", including an empty field, is reported as Warning;
                    // BadFix, GPS and DGPS are never set here.
                    this._status = StatusEnum.Warning;
                }

                // set the position
                this._position = new Coordinate(Util.GPSToDecimalDegrees(parts[5], parts[6]), Util.GPSToDecimalDegrees(parts[3], parts[4]));

                // set longitude
                double dval = 0;
                // Latitude and longitude keep the raw receiver value, unlike Position, which holds
                // the converted decimal degrees.
                if (!String.IsNullOrEmpty(parts[5]) && Util.dblTryParse(parts[5], out dval))
                {
                    this._long = dval;
                }

                // set east, west
                if (!String.IsNullOrEmpty(parts[6]))
                {
                    this._ew = parts[6][0];
                }

                // set latitude
                if (!String.IsNullOrEmpty(parts[3]) && Util.dblTryParse(parts[3], out dval))
                {
                    this._lat = dval;
                }

                // set the north south
                if (!String.IsNullOrEmpty(parts[4]))
                {
                    this._ns = parts[4][0];
                }

                // set the speed.
                Util.dblTryParse(parts[7], out this._speed);

                // set the course
                Util.dblTryParse(parts[8], out this._course);
                // Field 10 is read without a length check, so a sentence with fewer than eleven
                // fields ends the parse here and Ticks is not updated.
                Util.dblTryParse(parts[10], out this._magneticVariation);

                // The direction field is optional, so its absence does not abort the parse.
                if (parts.Length >11 && !String.IsNullOrEmpty(parts[11]))
                {
                    this._magneticVariationDirection = parts[11][0];
                }
                // Set only after every field parsed, so Ticks marks the last complete update and
                // can be compared with Environment.TickCount for staleness.
                _ticks = System.Environment.TickCount;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return String.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}", this._timeOfFix, this._status, this._lat, this._ns, this._long, this._ew, this._speed,
                this._course, this._magneticVariation, this._magneticVariationDirection, this._ticks);

        }
    }
}
