/*
 * Extends the standard print preview dialog so that its toolbar print button runs this class's
 * handler, and adds a hidden Export button. Callers either subscribe OnPrintButtonClick to take
 * over printing, or subscribe OnSetupPrintDialog to adjust the PrintDialog that the built-in path
 * shows. After an OK close, fExport tells whether Export or Print closed the dialog.
 */
using System;
using System.Windows.Forms;

namespace Telvotec.LdHelper
{
	public class PrintPreviewDialog2 : System.Windows.Forms.PrintPreviewDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Handlers get the preview and the not-yet-shown PrintDialog, so they can change settings
        /// such as page ranges before the user sees them.
        /// </summary>
        public delegate void SetupPrintDialog(PrintPreviewDialog2 printPreviewDlg, PrintDialog printDlg);
        private SetupPrintDialog setupPrintDialog;
        /// <summary>
        /// When any handler is attached, pressing Print calls it instead of showing a PrintDialog,
        /// and the preview stays open unless the handler closes it.
        /// </summary>
        public delegate void PrintButtonClick();
        private PrintButtonClick printButtonClick;
        /// <summary>
        /// Public and hidden by InitializeComponent, so callers set Visible to offer export.
        /// </summary>
        public Button buttonExport;
        /// <summary>
        /// The replacement print item inserted by the constructor; toolbar_ButtonClick compares the
        /// sender against it.
        /// </summary>
        private ToolStripItem toolBarButtonPrint;
        /// <summary>
        /// Set true only by the Export button and reset only in the constructor; export and a
        /// confirmed print both close with OK, so this flag tells them apart.
        /// </summary>
        public bool fExport;

        public event SetupPrintDialog OnSetupPrintDialog
        {
            add
            {
                SetupPrintDialog setupPrintDialog2 = this.setupPrintDialog;
                SetupPrintDialog setupPrintDialog3;
                // Lock-free subscribe: combine with a snapshot and publish only if the field still
                // holds that snapshot, otherwise retry with the value another thread stored.
                do
                {
                    setupPrintDialog3 = setupPrintDialog2;
                    SetupPrintDialog value2 = (SetupPrintDialog)Delegate.Combine(setupPrintDialog3, value);
                    setupPrintDialog2 = System.Threading.Interlocked.CompareExchange<SetupPrintDialog>(ref this.setupPrintDialog, value2, setupPrintDialog3);
                } while (setupPrintDialog2 != setupPrintDialog3);
            }
            remove
            {
                SetupPrintDialog setupPrintDialog2 = this.setupPrintDialog;
                SetupPrintDialog setupPrintDialog3;
                // Same retry loop, removing instead of combining.
                do
                {
                    setupPrintDialog3 = setupPrintDialog2;
                    SetupPrintDialog value2 = (SetupPrintDialog)Delegate.Remove(setupPrintDialog3, value);
                    setupPrintDialog2 = System.Threading.Interlocked.CompareExchange<SetupPrintDialog>(ref this.setupPrintDialog, value2, setupPrintDialog3);
                } while (setupPrintDialog2 != setupPrintDialog3);
            }
        }

        public event PrintButtonClick OnPrintButtonClick
        {
            add
            {
                PrintButtonClick printButtonClick2 = this.printButtonClick;
                PrintButtonClick printButtonClick3;
                do
                {
                    printButtonClick3 = printButtonClick2;
                    PrintButtonClick value2 = (PrintButtonClick)Delegate.Combine(printButtonClick3, value);
                    printButtonClick2 = System.Threading.Interlocked.CompareExchange<PrintButtonClick>(ref this.printButtonClick, value2, printButtonClick3);
                } while (printButtonClick2 != printButtonClick3);
            }
            remove
            {
                PrintButtonClick printButtonClick2 = this.printButtonClick;
                PrintButtonClick printButtonClick3;
                do
                {
                    printButtonClick3 = printButtonClick2;
                    PrintButtonClick value2 = (PrintButtonClick)Delegate.Remove(printButtonClick3, value);
                    printButtonClick2 = System.Threading.Interlocked.CompareExchange<PrintButtonClick>(ref this.printButtonClick, value2, printButtonClick3);
                } while (printButtonClick2 != printButtonClick3);
            }
        }

        public PrintPreviewDialog2()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            fExport = false;
            // The item at index 0 of each ToolStrip is replaced by a new item with the same image,
            // so that clicking it reaches toolbar_ButtonClick instead of the base handler.
            for (int i = 0; i < this.Controls.Count; ++i)
            {
                if (this.Controls[i].GetType() == typeof(ToolStrip))
                {
                    ToolStrip ts = this.Controls[i] as ToolStrip;
                    toolBarButtonPrint = ts.Items.Add(ts.Items[0].Image);
                    ts.Items.Remove(ts.Items[0]);
                    // Add appended the new item at the end, so it is taken out and reinserted at
                    // index 0, where the removed item was.
                    ts.Items.Remove(toolBarButtonPrint);
                    ts.Items.Insert(0, toolBarButtonPrint);
                    toolBarButtonPrint.Click += new EventHandler(toolbar_ButtonClick);
                }
            }
            this.KeyDown += new KeyEventHandler(PrintPreviewDialog2_KeyDown);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExport.Location = new System.Drawing.Point(226, 1);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(50, 19);
            this.buttonExport.TabIndex = 4;
            this.buttonExport.Text = "Export";
            this.buttonExport.Visible = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // PrintPreviewDialog2
            // 
            this.ClientSize = new System.Drawing.Size(764, 570);

            this.Controls.Add(this.buttonExport);
            this.Name = "PrintPreviewDialog2";
            this.Text = "Print Preview";
            this.Controls.SetChildIndex(this.buttonExport, 0);
            this.ResumeLayout(false);

		}
		#endregion

		private void toolbar_ButtonClick(Object sender, EventArgs e)
		{
			if (sender == toolBarButtonPrint)
			{
				// Built-in path: a PrintDialog for this preview's Document, adjusted by
				// OnSetupPrintDialog handlers, then print and close with OK if confirmed;
				// cancelling leaves the preview open.
				if (printButtonClick == null)
				{
					PrintDialog printDlg = new PrintDialog();
					printDlg.Document = this.Document;
					printDlg.AllowSomePages = true;
					printDlg.AllowPrintToFile = true;
					//invoke delegate
					if (setupPrintDialog != null)
						setupPrintDialog(this, printDlg);
					if (printDlg.ShowDialog() == DialogResult.OK)
					{
						Document.Print();
						this.DialogResult=DialogResult.OK ;
						this.Close();
					}
					printDlg=null;
				}
				else
				{
					//use delegate
					printButtonClick();
				}
			}
		}

        private void PrintPreviewDialog2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Cancel)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            fExport = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
