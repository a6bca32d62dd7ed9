using System.Globalization;

namespace BELMEZA.SharpTools.Xml
{
  /// <summary>
  /// The culture and date styles every typed XML reader parses and formats with.
  /// </summary>
  public static class ParserSettings
  {
    static ParserSettings()
    {
      ParserCulture = CultureInfo.InvariantCulture;
      DateTimeStyles = DateTimeStyles.None;
    }

    public static CultureInfo ParserCulture { get; set; }

    public static DateTimeStyles DateTimeStyles { get; set; }
  }
}
