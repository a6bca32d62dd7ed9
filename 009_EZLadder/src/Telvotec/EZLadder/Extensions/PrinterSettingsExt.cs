using System;
using System.Drawing.Printing;
using System.Linq;

namespace Telvotec.EZLadder.Extensions
{
    /// <summary>
    /// The printer settings the report keeps between runs, as one text: printer, copies,
    /// orientation and paper ("PrinterName=…;Copies=…;Landscape=…;PaperSize=…").
    /// </summary>
    public static class PrinterSettingsExt
    {
        public static string GetDevModeData(PrinterSettings printerSettings)
        {
            PageSettings page = printerSettings.DefaultPageSettings;
            return string.Format("PrinterName={0};Copies={1};Landscape={2};PaperSize={3}",
                printerSettings.PrinterName, printerSettings.Copies, page.Landscape, page.PaperSize == null ? "" : page.PaperSize.PaperName);
        }

        /// <summary>Applies the kept settings; a printer or paper this machine lacks is left as it is.</summary>
        public static void SetDevModeData(PrinterSettings printerSettings, string data)
        {
            var values = data.Split(';').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            string value;
            if (values.TryGetValue("PrinterName", out value) && PrinterSettings.InstalledPrinters.Cast<string>().Contains(value)) printerSettings.PrinterName = value;
            if (values.TryGetValue("Copies", out value)) printerSettings.Copies = short.Parse(value);
            if (values.TryGetValue("Landscape", out value)) printerSettings.DefaultPageSettings.Landscape = bool.Parse(value);
            if (values.TryGetValue("PaperSize", out value) && printerSettings.IsValid)
            {
                PaperSize paper = printerSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == value);
                if (paper != null) printerSettings.DefaultPageSettings.PaperSize = paper;
            }
        }
    }
}
