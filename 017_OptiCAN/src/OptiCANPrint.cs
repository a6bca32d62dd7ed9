/*
 * Prints or previews a table's rows as a fixed-width text report. Print stores the rows and starts
 * a print job. _print shows a print dialog and then a preview of the document. The preview calls
 * TABLE_PrintPage once for each page. The data, index and pageNumber fields carry state from one
 * page to the next.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using XPTable.Models;

namespace OptiCAN
{
	/// <summary>
	/// This class will print the current table as it is being displayed on the screen.
	/// </summary>
	public class OptiCANPrint 
	{
        private const int TABLE = 1;
        private const int NETWORK_CONFIG = 2;
        /// <summary>
        /// Holds the RowCollection given to Print; the page handler casts it back.
        /// </summary>
        private object data;
        /// <summary>
        /// Position of the next row to print, kept between PrintPage calls so each page resumes
        /// where the last one stopped.
        /// </summary>
        private int index;
        /// <summary>
        /// Zero-based page counter, shown as one-based in the header.
        /// </summary>
        private int pageNumber;

		public OptiCANPrint()
		{
		}

        public void Print(RowCollection rows)
        {
            this.data = rows;
            // 1 is the TABLE style, which selects TABLE_PrintPage.
            this._print(1);
        }

		private void _print(int style) 
		{
            // Restarts at the first row for each new job.
            this.index = 0;
			PrintDialog dialog1 = new PrintDialog();
            if (dialog1.ShowDialog(new WindowWrapper(Process.GetCurrentProcess().MainWindowHandle)) == DialogResult.OK)
			{
				PrintDocument document = new PrintDocument();
				document.PrinterSettings = dialog1.PrinterSettings;
				// Margins are in hundredths of an inch, giving half an inch on each side;
				// e.MarginBounds in the handler comes from these.
				document.DefaultPageSettings.Margins.Left = 50;
				document.DefaultPageSettings.Margins.Top  = 50;
                document.DefaultPageSettings.Margins.Right = 50;
                document.DefaultPageSettings.Margins.Bottom = 50;


                switch (style)
                {
                    case TABLE:
                        document.PrintPage += new PrintPageEventHandler(TABLE_PrintPage);
                        break;
					
					// Any other style returns before the preview, so nothing is printed.
					default:
						return;
				}



				PrintPreviewDialog dialog = new PrintPreviewDialog();
				dialog.Document = document;
                dialog.ShowDialog(new WindowWrapper(Process.GetCurrentProcess().MainWindowHandle));
			}
		}

		private void TABLE_PrintPage(object sender, PrintPageEventArgs e) 
		{
            RectangleF rect;
            StringFormat format = new StringFormat();
            Font printFont;
            printFont = new Font("Courier New", 10);
            int line = 0;

			
			format.Alignment = StringAlignment.Center;
            Rectangle marginBounds = e.MarginBounds;
			// A box one text line tall across the margin width; each Offset moves it down by whole
			// lines.
			rect = new RectangleF(marginBounds.Left, e.MarginBounds.Top, (float) e.MarginBounds.Width, printFont.Height);
            Pen pen1 = new Pen(Brushes.Black);

            //header and datetime
			    string printString = string.Format("OptiCAN Node List Report: Page {0}", this.pageNumber+1);
				e.Graphics.DrawString(printString, printFont, Brushes.Black, rect, format);
			rect.Offset(0f, printFont.Height);
			    printString = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
				e.Graphics.DrawString(printString, printFont, Brushes.Black, rect, format);
			rect.Offset(0f, printFont.Height*2);

            // Counts three lines: the title, the date and a blank line.
            line += 3;

            //table column headers
            format.Alignment = StringAlignment.Near;
            // The padded widths line up as columns only because Courier New is monospaced.
            printString = "Node ID".PadRight(10);
            printString += "Serial Number".PadRight(15);
            printString += "Type".PadRight(50);
            e.Graphics.DrawString(printString, printFont, Brushes.Black, rect, format);

            rect.Offset(0, printFont.Height);

            e.Graphics.DrawLine(pen1, new PointF(rect.X, rect.Y), new PointF(rect.X + rect.Width, rect.Y));
            rect.Offset(0f, printFont.Height);
            // line is now 5: the three header lines plus the column headings and the rule.
            line+=2;

            RowCollection rows = (RowCollection)this.data;

            //now each item
            while ((line == 5 || rect.Bottom + printFont.Height <= marginBounds.Bottom) && (this.index < rows.Count))
            {
                Row row = rows[this.index++];
                printString = row.Cells[0].Text.PadRight(10);
                printString += row.Cells[1].Text.PadRight(15);
                printString += row.Cells[2].Text;
                e.Graphics.DrawString(printString, printFont, Brushes.Black, rect, format);
                rect.Offset(0f, printFont.Height);
                line++;
                // A row with notes uses three lines (row, note, gap); a row without notes uses two
                // (row, gap).
                if (row.Cells[3].Text != null)
                {
                    printString = "  Notes: " + row.Cells[3].Text;
                    e.Graphics.DrawString(printString, printFont, Brushes.Black, rect, format);
                    rect.Offset(0f, printFont.Height*2);
                    line+=2;
                }
                else
                {
                    rect.Offset(0f, printFont.Height);
                    line++;
                }
            }
            
            if (this.index < rows.Count)
            {
                // Makes the framework call this handler again for the next page.
                e.HasMorePages = true;
                this.pageNumber++;
            }
            else
            {
                e.HasMorePages = false;
                // Resetting lets a later print from the preview start again at page 1 and the
                // first row.
                this.pageNumber = 0;
                this.index = 0;
            }

		}

	}
}
