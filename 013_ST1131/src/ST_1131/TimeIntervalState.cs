namespace ST_1131
{
    /// <summary>
    /// The unit of a time interval part; the value indexes the scale table of
    /// TimeIntervalTerminal.CalculateValue.
    /// </summary>
    public enum TimeIntervalState
    {
        None,
        Days,
        Hours,
        Minutes,
        Seconds,
        Milliseconds,
    }

    public partial class TimeIntervalTerminal
    {
        private partial struct TimeIntervalParts
        {
            /// <summary>Adds the value to the part of the given unit.</summary>
            public bool AssignValue(TimeIntervalState part, double value)
            {
                switch (part)
                {
                    case TimeIntervalState.Days: Days += (int)value; return true;
                    case TimeIntervalState.Hours: Hours += (int)value; return true;
                    case TimeIntervalState.Minutes: Minutes += (int)value; return true;
                    case TimeIntervalState.Seconds: Seconds += (int)value; return true;
                    case TimeIntervalState.Milliseconds: Milliseconds += value; return true;
                }
                return false;
            }
        }
    }
}
