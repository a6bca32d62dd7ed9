using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace EZLadder
{
    public unsafe partial class LdReports2 : Reports2, IDisposable
    {
        private CLDEditorView* m_pView;
        private CLDDoc* m_pDoc;
        private ReportType m_ReportType;
        private PrintInfo* m_pPrintInfo;
        public enum ReportType
        {
            CrossReferenceReport = 0,
            VariableDefinitions = 1,
            LadderDiagram = 2,
            TargetInformation = 3,
        }
        /// <summary>
        /// Margins are the same on all four sides and do not change with the editor.
        /// </summary>
        public LdReports2(CLDEditorView* pView, CLDDoc* pDoc, ReportType reportType, bool fPreview) : base(&pDoc->m_data)
        {
            this.m_pView = pView;
            this.m_pDoc = pDoc;
            this.m_ReportType = reportType;
            this.m_fPrintPreview = fPreview;
            this.m_pPrintInfo = null;
            this.m_fBottomMargin = 37.5F;
            this.m_fTopMargin = 37.5F;
            this.m_fRightMargin = 37.5F;
            this.m_fLeftMargin = 37.5F;
            // The report font is the font as it appears in the editor at the time the print was initiated.
            float fHeight = (float)pDoc->m_data.GetOptions()->LogfontHeight;
            string strFont = new string(pDoc->m_data.GetOptions()->LogfontFacename.GetBuffer());
            this.font = new Font(strFont, fHeight);
            GC.KeepAlive(this);
        }
        public LdReports2(Graphics graphics, CLDDoc* pDoc, ReportType reportType) : base(graphics, &pDoc->m_data)
        {
            this.m_pDoc = pDoc;
            this.m_pPrintInfo = null;
            this.m_ReportType = reportType;
            // Rebuilds the variable definition list from its array before any report is formatted
            // from it.
            pDoc->m_varDefList.ReWriteVarDefListFromArray();
            this.m_fPrintPreview = false;
            this.printDocument = new PrintDocument();
            // Without stored printer settings, the document keeps the default printer.
            PrinterSettings printerSettings = GetPrinterSettings();
            if (printerSettings != null)
            {
                this.printDocument.PrinterSettings = printerSettings;
            }
            // Read after the printer settings are applied, so the bounds belong to the chosen
            // printer.
            var myRect = printDocument.DefaultPageSettings.Bounds;
            this.pageBounds = myRect;
            // LadderDiagram has no case here, so this constructor formats nothing for it.
            switch (reportType)
            {
                case ReportType.CrossReferenceReport:
                    {
                        CrossReferenceReportForm crossReferenceSettings = new CrossReferenceReportForm();
                        // The dialog blocks until closed, and formatting then reads its settings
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
                case ReportType.TargetInformation:
                    {
                        this.FormatTargetInformation();
                        break;
                    }
            }
        }
        private void Print_LadderDiagramPage_PrintButtonClick()
        {
            // The print runs before the preview dialog closes.
            this.printDocument.Print();
            GC.KeepAlive(this);
            this.printPreviewDlg.Close();
            GC.KeepAlive(this);
        }
        private bool Print()
        {
            this.printDocument.Print();
            GC.KeepAlive(this);
            return true;
        }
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
            // Disposal is already done, so the finalizer need not run.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
