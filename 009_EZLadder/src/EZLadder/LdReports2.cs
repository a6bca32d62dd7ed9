/*
 * Builds a printable report over an LDData document, the kind picked by ReportType. One
 * constructor only stores the document, type and preview flag and sets all four margins to 37.5.
 * The other, given a Graphics, makes a PrintDocument, applies saved printer settings if there are
 * any, takes page bounds from its default page settings and formats the report at once. The print
 * methods then send printDocument to the printer.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace EZLadder
{
    public partial class LdReports2 : Reports2, IDisposable
    {
        private Telvotec.LDDLL.LDData m_pDoc;
        private ReportType m_ReportType;
        public enum ReportType
        {
            CrossReferenceReport = 0,
            VariableDefinitions = 1,
            LadderDiagram = 2,
            TargetInformation = 3,
        }
        public LdReports2(Telvotec.LDDLL.LDData pDoc, ReportType reportType, bool fPreview) : base(pDoc)
        {
            this.m_pDoc = pDoc;
            this.m_ReportType = reportType;
            this.m_fPrintPreview = fPreview;
            this.m_fBottomMargin = 37.5F;
            this.m_fTopMargin = 37.5F;
            this.m_fRightMargin = 37.5F;
            this.m_fLeftMargin = 37.5F;
            GC.KeepAlive(this);
        }
        public LdReports2(Graphics graphics, Telvotec.LDDLL.LDData pDoc, ReportType reportType) : base(graphics, pDoc)
        {
            this.m_pDoc = pDoc;
            this.m_ReportType = reportType;
            this.m_fPrintPreview = false;
            this.printDocument = new PrintDocument();
            PrinterSettings printerSettings = GetPrinterSettings();
            // When GetPrinterSettings returns null, the PrintDocument keeps its own default
            // printer.
            if (printerSettings != null)
            {
                this.printDocument.PrinterSettings = printerSettings;
            }
            // This is read after the settings are assigned, so the bounds follow the chosen
            // printer's default page.
            this.pageBounds = printDocument.DefaultPageSettings.Bounds;
            // LadderDiagram and TargetInformation have no case here, so this constructor formats nothing for them.
            switch (reportType)
            {
                case ReportType.CrossReferenceReport:
                    {
                        CrossReferenceReportForm crossReferenceSettings = new CrossReferenceReportForm();
                        // ShowDialog blocks until the form closes, and the form is passed on
                        // however it was closed.
                        crossReferenceSettings.ShowDialog();
                        this.FormatCrossReferenceReport(crossReferenceSettings);
                        break;
                    }
                case ReportType.VariableDefinitions:
                    {
                        this.FormatVariableDefinitions();
                        break;
                    }
            }
        }
        /// <summary>
        /// The preview dialog is closed only after Print returns, so a throw leaves it open.
        /// </summary>
        private void Print_LadderDiagramPage_PrintButtonClick()
        {
            this.printDocument.Print();
            GC.KeepAlive(this);
            this.printPreviewDlg.Close();
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Returns true whenever Print returns without throwing.
        /// </summary>
        private bool Print()
        {
            this.printDocument.Print();
            GC.KeepAlive(this);
            return true;
        }
        /// <summary>
        /// With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispose2();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
