/*
 * Keeps a report as a list of positioned items split into pages, then prints it or exports it as
 * text. AddText takes a y measured from the top of the whole report and starts a new page when the
 * text would cross the bottom margin. It records in pPagePosition the index of each new page's
 * first item. PageItems uses those indexes to hand out one page's items to both Print_Page and
 * ExportReportTxt. Items store their y relative to their own page.
 */
namespace EZLadder {
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;

  public partial class Reports2 {
    /// <summary>Where the printer settings are kept: HKCU\Software\&lt;company&gt;\&lt;program&gt;\PrinterConfig2.</summary>
    static string PrinterConfigKey {
      get { return String.Format("Software\\{0}\\{1}\\PrinterConfig2", Application.CompanyName, Application.ProductName); }
    }

    float PageHeight {
      // Falls back to 1100 when no page bounds are set.
      get { return pageBounds == null ? 1100 : ((Rectangle)pageBounds).Height; }
    }

    /// <summary>
    /// Queues one string at y (a position in the whole report); a string that does not fit above
    /// the bottom margin starts a new page at its top margin. Returns the y below the string.
    /// </summary>
    public float AddText( float x, float y, float w, StringAlignment stringAlign, FontStyle style, float fPointSize, String pTxt ){
      // The shared measuring font is rebuilt only when the size or style changes. The font name
      // always stays m_strFontName.
      if( font.Size != fPointSize || font.Style != style ){
        font.Dispose();
        font = new Font(m_strFontName, fPointSize, style);
      }
      pTxt = pTxt ?? "";
      // With a width, the text is measured wrapped to that width. Without one, it is measured with
      // no limit, one line per line break.
      SizeF size = w > 0 ? m_pGraphics.MeasureString(pTxt, font, (int)w, StringFormat.GenericTypographic)
                         : m_pGraphics.MeasureString(pTxt, font, PointF.Empty, StringFormat.GenericTypographic);
      // m_fPageOff is where the current page starts. With PageHeight 1100, bottom margin 50 and
      // offset 0, a string 20 high at y 1040 ends at 1060, past 1050, so it moves to the next page
      // at 1100 plus the top margin.
      if( y + size.Height > m_fPageOff + PageHeight - m_fBottomMargin ){
        m_fPageOff += PageHeight;
        m_lNumPages++;
        if( pPagePosition == null ) pPagePosition = new ArrayList();
        pPagePosition.Add(pList.Count);
        y = m_fPageOff + m_fTopMargin;
      }
      PrintItemInfo pPII = new PrintItemInfo();
      pPII.type = PrintItemInfo.Type.String;
      pPII.fX = x;
      pPII.fY = y - m_fPageOff;
      pPII.fW = w;
      pPII.fH = size.Height;
      pPII.pData = new PrintStringData { pText = pTxt, stringAlign = stringAlign, fPointSize = fPointSize, fontStyle = style };
      pList.Add(pPII);
      return y + size.Height;
    }

    /// <summary>The items of a page (1 is the first).</summary>
    IEnumerable PageItems( int page ){
      // With breaks at items 10 and 25 in a 40-item list, page 1 is items 0 to 9, page 2 is 10 to
      // 24, and page 3 is 25 to 39.
      int start = page <= 1 ? 0 : (int)pPagePosition[page - 2];
      int end = pPagePosition != null && page - 1 < pPagePosition.Count ? (int)pPagePosition[page - 1] : pList.Count;
      for( int i = start; i < end; i++ ) yield return pList[i];
    }

    /// <summary>Draws the page m_lPageNumber with its number at the bottom.</summary>
    protected void Print_Page( Object sender, PrintPageEventArgs e ){
      // m_lPageNumber is the page this event draws. It is advanced at the end, so each PrintPage
      // event draws the next page.
      foreach( PrintItemInfo item in PageItems(m_lPageNumber) ){
        if( item.type == PrintItemInfo.Type.Line ){
          // For lines, fW and fH carry the end point, not a size.
          e.Graphics.DrawLine(Pens.Black, item.fX, item.fY, item.fW, item.fH);
        }else if( item.type == PrintItemInfo.Type.Rectangle ){
          e.Graphics.DrawRectangle(Pens.Black, item.fX, item.fY, item.fW, item.fH);
        }else{
          PrintStringData data = (PrintStringData)item.pData;
          using( Font itemFont = new Font(m_strFontName, data.fPointSize, data.fontStyle) )
          using( StringFormat format = new StringFormat(StringFormat.GenericTypographic) { Alignment = data.stringAlign } ){
            if( item.fW > 0 )
              e.Graphics.DrawString(data.pText, itemFont, Brushes.Black, new RectangleF(item.fX, item.fY, item.fW, item.fH + 1), format);
            else
              e.Graphics.DrawString(data.pText, itemFont, Brushes.Black, item.fX, item.fY, format);
          }
        }
      }
      using( Font pageFont = new Font(m_strFontName, 8) ){
        e.Graphics.DrawString(String.Format("Page {0} of {1}", m_lPageNumber, m_lNumPages), pageFont, Brushes.Black, e.PageBounds.Width / 2 - 30, PageHeight - m_fPageNumberOffset);
      }
      // When a page range is chosen, printing stops at ToPage, capped at the page count. Otherwise
      // it runs to the last page.
      int last = printDocument.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Min(printDocument.PrinterSettings.ToPage, m_lNumPages) : m_lNumPages;
      e.HasMorePages = m_lPageNumber < last;
      m_lPageNumber++;
    }

    /// <summary>Writes the report's text: one line a row, the columns of a row separated by tabs.</summary>
    public void ExportReportTxt( String fileName ){
      StringBuilder text = new StringBuilder();
      for( int page = 1; page <= m_lNumPages; page++ ){
        // Strings on one page with the same y form a row and are joined left to right by x. Lines
        // and rectangles are skipped.
        var rows = PageItems(page).Cast<PrintItemInfo>().Where(i => i.type == PrintItemInfo.Type.String).GroupBy(i => i.fY).OrderBy(g => g.Key);
        foreach( var row in rows ){
          text.AppendLine(String.Join("\t", row.OrderBy(i => i.fX).Select(i => ((PrintStringData)i.pData).pText.Replace("\r", "").Replace("\n", " "))));
        }
      }
      File.WriteAllText(fileName, text.ToString());
    }

    protected void Dispose2(){
      if( font != null ) font.Dispose();
      if( printDocument != null ) printDocument.Dispose();
      if( printPreviewDlg != null ) printPreviewDlg.Dispose();
    }
  }
}
