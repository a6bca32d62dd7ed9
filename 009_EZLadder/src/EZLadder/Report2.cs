/*
 * Builds a printable report as a list of positioned items and shows it in a print preview, from
 * which the user can print or export text. Callers place content through AddLine and the AddText
 * overloads, which record items in pList with their vertical positions shifted up by m_fPageOff,
 * and return the next vertical position for chaining. ShowReport restores printer settings saved
 * under the current user's registry, connects BeginPrint and PrintPage to the document, and runs
 * the preview dialog. Printer settings are written back only when the preview closes with OK and
 * no export was chosen; choosing export asks for a .txt file instead.
 */
namespace EZLadder {
  using Telvotec.Communications;
  using System;
  using System.Drawing;
  using System.Drawing.Printing;
  /// <summary>
  /// One recorded report item; for a line, AddLine stores the start point in (fX, fY) and the end
  /// point in (fW, fH), not a width and height.
  /// </summary>
  public class PrintItemInfo {
    public PrintItemInfo.Type type;
    public float fX;
    public float fY;
    public float fW;
    public float fH;
    public System.Object pData;

    public enum Type {
      String = 0,
      Line = 1,
      Rectangle = 2,
    }
  }

  public class PrintStringData {
    public String pText;
    public StringAlignment stringAlign;
    public float fPointSize;
    public FontStyle fontStyle;
  }

  public partial class Reports2 {
    public bool m_fPrintPreview;
    protected float m_fTopMargin;
    protected float m_fBottomMargin;
    protected float m_fLeftMargin;
    protected float m_fRightMargin;
    protected Graphics m_pGraphics;
    protected int m_lNumPages;
    protected int m_lPageNumber;
    protected String m_strFontName;
    /// <summary>
    /// Vertical offset of the current page, subtracted from the y values AddLine records; the
    /// pointer-based AddText treats a change in it as a move onto a new page.
    /// </summary>
    protected float m_fPageOff;
    protected float m_fPageNumberOffset;
    protected float m_fLastPos;
    protected System.ValueType pageBounds;
    protected Telvotec.LDDLL.LDData m_pLdData;
    protected PrintDocument printDocument;
    protected Telvotec.LdHelper.PrintPreviewDialog2 printPreviewDlg;
    protected Font font;
    /// <summary>
    /// Items in the order AddLine and AddText add them; only the Graphics constructor creates this
    /// list.
    /// </summary>
    protected System.Collections.ArrayList pList;
    protected System.Collections.ArrayList pPagePosition;

    /// <summary>
    /// Leaves m_pGraphics null and pList unset, while the pointer-based AddText measures with
    /// m_pGraphics and AddLine adds to pList; the defaults are 50-unit margins, a 50-unit page
    /// number offset and 12-point Times New Roman.
    /// </summary>
    public Reports2( Telvotec.LDDLL.LDData pLdData ){
      m_pGraphics = null;
      m_pLdData = pLdData;
      m_lNumPages = 1;
      m_strFontName = "Times New Roman";
      m_fPageOff = 0;
      m_fPageNumberOffset = 50;
      font = new Font(m_strFontName,12);
      m_fRightMargin = 50;
      m_fLeftMargin = 50;
      m_fBottomMargin = 50;
      m_fTopMargin = 50;
    }

    /// <summary>
    /// Stores the Graphics that the pointer-based AddText measures strings with, and creates the
    /// empty item list.
    /// </summary>
    public Reports2( Graphics graphics ,Telvotec.LDDLL.LDData pLdData ){
      m_fPrintPreview = false;
      m_pGraphics = graphics;
      m_pLdData = pLdData;
      m_lNumPages = 1;
      m_strFontName = "Times New Roman";
      m_fPageOff = 0;
      m_fPageNumberOffset = 50;
      pList = new System.Collections.ArrayList();
      font = new Font(m_strFontName,12);
      m_fRightMargin = 50;
      m_fLeftMargin = 50;
      m_fBottomMargin = 50;
      m_fTopMargin = 50;
    }
    /// <summary>
    /// Requires printDocument to be non-null, and m_lNumPages must already hold its final value
    /// because it bounds the page range offered.
    /// </summary>
    public unsafe void ShowReport(){
      PrinterSettings printerSets = GetPrinterSettings();
      // When nothing is saved, the document keeps its default printer.
      if( printerSets != null ){
        printDocument.PrinterSettings = printerSets;
      }

      m_fPrintPreview = true;
      printDocument.PrintPage += new PrintPageEventHandler( Print_Page);

      printDocument.BeginPrint += new PrintEventHandler( OnBeginPrint);
      // With OriginAtMargins and zero margins, drawing starts at the printable origin, and spacing
      // comes from the report's own fields, such as m_fTopMargin in AddText.
      printDocument.OriginAtMargins = true;
      printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0,0,0 ,0);
      // The page range is fixed at 1..m_lNumPages; with the default of 1, only one page is
      // offered.
      printDocument.PrinterSettings.MinimumPage = 1;
      printDocument.PrinterSettings.FromPage = 1;
      printDocument.PrinterSettings.MaximumPage = m_lNumPages;
      printDocument.PrinterSettings.ToPage = m_lNumPages;
      printPreviewDlg = new Telvotec.LdHelper.PrintPreviewDialog2();
      printPreviewDlg.Document = printDocument;
      printPreviewDlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      printPreviewDlg.OnSetupPrintDialog += new Telvotec.LdHelper.PrintPreviewDialog2.SetupPrintDialog( OnSetupPrintDialog);
      // The report saves its text when the preview closes through Export.
      printPreviewDlg.buttonExport.Visible = true;
      if( printPreviewDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ){
        if( printPreviewDlg.fExport ){
          System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
          saveFileDlg.Filter = "txt file (*.txt)|*.txt";
          // The suggested name is the data file's name with its extension replaced, so 'pump.abc'
          // becomes 'pump.txt'; it is skipped when no file name is known.
          if( (m_pLdData != null) && (m_pLdData.Filename != null) && (m_pLdData.Filename.Length > 0) ){
            saveFileDlg.FileName = System.IO.Path.ChangeExtension( System.IO.Path.GetFileName( m_pLdData.Filename) ,".txt");
          }
          // ToLower makes the check case-insensitive, so 'REPORT.TXT' is accepted, while any other
          // extension skips the export without a message.
          if( (saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (String.Compare(System.IO.Path.GetExtension( saveFileDlg.FileName).ToLower() ,".txt") == 0) ){
            this.ExportReportTxt( saveFileDlg.FileName);
          }
        }else{
          // Settings are saved only on a non-export OK, so cancelling the preview leaves the
          // earlier registry value in place.
          SavePrinterSettings( printDocument.PrinterSettings);
        }
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Opens PrinterConfigKey under HKCU for writing, or creates it if it is absent, and returns
    /// silently if creation also yields null. It writes the GetDevModeData string as
    /// 'PrinterConfig2', the value that GetPrinterSettings reads back.
    /// </summary>
    public static unsafe void SavePrinterSettings( System.Drawing.Printing.PrinterSettings printerSettings ){
      Microsoft.Win32.RegistryKey key;

      key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( PrinterConfigKey ,true);
      if( key == null ){
        key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( PrinterConfigKey);
        if( key == null ){
          return;
        }
      }
      String buffer = Telvotec.EZLadder.Extensions.PrinterSettingsExt.GetDevModeData(printerSettings);
      key.SetValue( "PrinterConfig2" ,buffer ,Microsoft.Win32.RegistryValueKind.String);
    }

    /// <summary>
    /// Returns null when the key or the 'PrinterConfig2' value is missing, or when the value is not
    /// a string, so ShowReport keeps its defaults.
    /// </summary>
    public static unsafe System.Drawing.Printing.PrinterSettings GetPrinterSettings(){
      System.Drawing.Printing.PrinterSettings printerSettings;

      String pBuffer;
      Microsoft.Win32.RegistryKey pKey;

      pKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( PrinterConfigKey ,true);
      if( pKey != null ){
        pBuffer = pKey.GetValue( "PrinterConfig2" ) as string;
        if( pBuffer != null ){
          printerSettings = new System.Drawing.Printing.PrinterSettings();
          Telvotec.EZLadder.Extensions.PrinterSettingsExt.SetDevModeData(printerSettings,pBuffer);
          return printerSettings;
        }
      }
      return null;
    }

    /// <summary>
    /// Records a line from (left, top - m_fPageOff) to (right, bottom - m_fPageOff) and returns top
    /// + 5, without the offset, as the next position; top 100 gives 105.
    /// </summary>
    public float AddLine(float left, float top, float right, float bottom){
      PrintItemInfo pPII = new PrintItemInfo();

      pPII.type = PrintItemInfo.Type.Line;
      pPII.fY = top - m_fPageOff;
      pPII.fX = left;
      pPII.fH = bottom - m_fPageOff;
      pPII.fW = right;
      pList.Add( pPII);
      GC.KeepAlive(this);
      return top+5.0f;
    }

    /// <summary>
    /// Places one row of columns, with pTxt[i] at x[i] wrapped to w[i]; x and w must each hold at
    /// least pTxt.Length values, and pTxt at least one string. The tallest column goes first
    /// because adding it may move m_fPageOff onto a new page, and the other columns then start at
    /// m_fTopMargin + m_fPageOff instead of y. It returns the larger of that start and the tallest
    /// column's returned position: with y at 100, the tallest returning 130 and no page change, the
    /// result is 130.
    /// </summary>
    public unsafe float AddText( float* x, float y, float* w ,float fPointSize, String[] pTxt ){
      int i, j, k;
      float fTempOff = y;
      float* fHeight;

      uint dwAllocCount = (uint)pTxt.Length;
      uint dwRemainTotalSize;
      uint dwBytes;
      // Four bytes per float; a count above 1073741823 would overflow the shift, so the size
      // saturates at 0xFFFFFFFF instead.
      if (dwAllocCount <= 1073741823u)
        dwRemainTotalSize = dwAllocCount << 2;
      else
        dwRemainTotalSize = 0xFFFFFFFFu;
      dwBytes = dwRemainTotalSize;
      fHeight = (float*)System.Runtime.InteropServices.Marshal.AllocHGlobal((int)dwBytes);

      k = 0;
      // The shared font is replaced only when it is not already a regular font at fPointSize, so
      // rows with the same size reuse it.
      if( (font.Size != fPointSize) || (font.Style != FontStyle.Regular) ){
        if( font != null ){
          font.Dispose();
        }
        font = new Font(m_strFontName ,fPointSize ,FontStyle.Regular);
      }
      for( i = 0; i < pTxt.Length; i = i + 1 ){
        // The height includes wrapping at w[i] plus one unit; because the comparison is strict, k
        // keeps the first index on ties.
        float fTemp2 = fHeight[i] = m_pGraphics.MeasureString( pTxt[i] ,font ,(int)w[i] ,StringFormat.GenericTypographic).Height + 1;
        if( fHeight[k] < fTemp2 ){
          k = i;
        }
      }

      float fTempOffset = m_fPageOff;
      float fTopTemp;

      fTopTemp = AddText( x[k], y ,w[k] ,StringAlignment.Near, FontStyle.Regular, fPointSize  ,pTxt[k]);
      // A changed m_fPageOff means the tallest column continued on a new page.
      if( fTempOffset != m_fPageOff ){
        fTempOff = (m_fTopMargin+m_fPageOff);
      }
      for( j = 0; j < pTxt.Length; j = j + 1 ){
        if( j == k ){
          continue;
        }
        AddText( x[j] ,fTempOff ,w[j] ,StringAlignment.Near ,FontStyle.Regular ,fPointSize ,pTxt[j]);
      }
      if( fTempOff < fTopTemp ){
        fTempOff = fTopTemp;
      }
      // The height buffer is released here, after its last use in the measuring loop.
      System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)fHeight);

      GC.KeepAlive(this);

      return fTempOff;
    }

    /// <summary>
    /// These overloads fill in defaults of width 0, near alignment and regular style, and forward
    /// to the seven-argument AddText.
    /// </summary>
    public float AddText( float x, float y, FontStyle style, float fPointSize, String pTxt ){
      return AddText( x ,y ,0 ,StringAlignment.Near ,style ,fPointSize ,pTxt);
    }

    public float AddText( float x ,float y ,float fPointSize ,String pTxt ){
      return AddText( x ,y ,0 ,StringAlignment.Near ,FontStyle.Regular ,fPointSize ,pTxt);
    }

    public float AddText( float x ,float y ,StringAlignment stringAlign ,float fPointSize ,String pTxt ){
      return AddText( x ,y ,0 ,stringAlign ,FontStyle.Regular ,fPointSize ,pTxt);
    }

    public float AddText( float x, float y, float w, FontStyle style, float fPointSize, String pTxt ){
      return AddText( x ,y ,w ,StringAlignment.Near ,style ,fPointSize ,pTxt);
    }

    public float AddText( float x, float y, float w, float fPointSize, String pTxt ){
      return AddText( x ,y ,w ,StringAlignment.Near ,FontStyle.Regular ,fPointSize ,pTxt);
    }

    public float AddText( float x, float y, float w, StringAlignment stringAlign, float fPointSize, String pTxt ){
      return AddText( x ,y ,w ,stringAlign ,FontStyle.Regular ,fPointSize ,pTxt);
    }
    /// <summary>
    /// Restarts page counting at FromPage each time a print run begins, so preview rendering and a
    /// later real print both start numbering from the first requested page.
    /// </summary>
    protected void OnBeginPrint( Object sender ,PrintEventArgs e ){
      m_lPageNumber = printDocument.PrinterSettings.FromPage;
      GC.KeepAlive(this);
    }
    /// <summary>
    /// Clears the preview flag that ShowReport set, once the user opens print setup from the
    /// preview.
    /// </summary>
    protected void OnSetupPrintDialog( Telvotec.LdHelper.PrintPreviewDialog2 printPreviewDlg ,System.Windows.Forms.PrintDialog printDlg ){
      m_fPrintPreview = false;
    }
  }
}
