/*
 * Runs a bootloader session with one target through the TelvotecBootloaderPacket that an Init
 * overload supplies; one of those overloads must be called before the form loads, or Load skips
 * every target query. On Load, GetTargetInfo reads the target id, versions, supported options and
 * serial number into the read-only boxes and decides which buttons stay visible. When a kernel
 * file path was given, Shown loads that file and runs the update at once. Otherwise the user picks
 * a file with Browse and acts through the buttons and hidden function keys. The packet's Exception
 * event is subscribed in Init and unsubscribed in FormClosing.
 */
using System;
using System.IO;

namespace Telvotec.Communications.TelvotecBootloader
{
    public partial class TelvotecBootloaderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by Shown or Browse; stays null until a file is chosen, which is what makes Update
        /// Target refuse to run.
        /// </summary>
        private TelvotecBootloaderKernelUpdateFile kernelUpdateFile = null;
        /// <summary>
        /// Filled by GetTargetInfo and passed unchanged to the serial-number and target-options
        /// forms.
        /// </summary>
        private TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions;
        private uint bootloaderDataVersion;
        private bool showSetSerialNumber;
        private bool showSetTargetOptions;
        private string kernelUpdateFilePath = null;
        private string kernelUpdateDirectory = null;
        /// <summary>
        /// Both versions come from GetTargetVersion and may be null; the text boxes show an empty
        /// string in that case.
        /// </summary>
        private Version bootloaderVersion;
        private Version kernelVersion;

        /// <summary>
        /// Shared by every handler here; every target operation goes through this one packet
        /// object.
        /// </summary>
        protected TelvotecBootloaderPacket telvotecBootloaderPacket = null;

        public TelvotecBootloaderForm()
        {
            // Fields are cleared before the designer controls exist; the Init overloads fill them
            // in later, after construction.
            telvotecBootloaderPacket = null;
            kernelUpdateFilePath = null;

            InitializeComponent();
        }

        /// <summary>
        /// Reports exceptions raised by the communications layer in a message box captioned with
        /// the source string.
        /// </summary>
        void GetTargetCommunications_Exception(TargetCommunications targetComms, System.Exception ex, string src)
        {
            System.Windows.Forms.MessageBox.Show(string.Format("Exception caught: {0}", ex.Message), src);
        }

        /// <summary>
        /// Base overload that the other Init overloads call first. It allows both serial-number
        /// setting and target options by default, then hooks the exception handler so communication
        /// errors are shown to the user.
        /// </summary>
        public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket)
        {
            this.telvotecBootloaderPacket = telvotecBootloaderPacket;

            showSetSerialNumber = true;
            showSetTargetOptions = true;

            if (telvotecBootloaderPacket.GetTargetCommunications != null)
            {
                telvotecBootloaderPacket.GetTargetCommunications.Exception += new TargetCommunications.ExceptionEventHandler(GetTargetCommunications_Exception);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("telvotecBootloaderPacket.GetTargetCommunications == null");
            }
        }

        /// <summary>
        /// Stores a path that Shown will load and upload automatically, with no user action needed.
        /// </summary>
        public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket, string kernelUpdateFilePath)
        {
            Init(telvotecBootloaderPacket);
            this.kernelUpdateFilePath = kernelUpdateFilePath;
        }

        /// <summary>
        /// Applies the visibility flags after the base Init. A false serial flag hides the Set
        /// button here and also stops GetTargetInfo from showing it again later.
        /// </summary>
        public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket, bool showSetSerialNumber, bool showSetTargetOptions)
        {
            Init(telvotecBootloaderPacket);

            this.showSetTargetOptions = showSetTargetOptions;
            this.showSetSerialNumber = showSetSerialNumber;

            if (showSetSerialNumber == false)
            {
                textBoxSerialNumber.ReadOnly = true;
                buttonSetSerialNumber.Visible = false;
            }

            if (showSetTargetOptions == false)
            {
                buttonTargetOptions.Visible = false;
            }
        }

        /// <summary>
        /// Hides the upload group, the erase button and the update button, leaving only the
        /// settings view. Serial-number setting is disabled, while target options stay allowed.
        /// </summary>
        public void InitChangeSettingsOnly(TelvotecBootloaderPacket telvotecBootloaderPacket)
        {
            Init(telvotecBootloaderPacket, false, true);

            groupBoxUploadFile.Visible = false;
            buttonEraseUserProgram.Visible = false;
            buttonUpdateTarget.Visible = false;
        }

        /// <summary>
        /// Same as the three-argument overload, plus a starting directory that Browse uses for its
        /// file dialog.
        /// </summary>
        public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket, string kernelUpdateDirectory, bool showSetSerialNumber, bool showSetTargetOptions)
        {
            Init(telvotecBootloaderPacket);
            this.kernelUpdateDirectory = kernelUpdateDirectory;
            this.showSetTargetOptions = showSetTargetOptions;
            this.showSetSerialNumber = showSetSerialNumber;

            if (showSetSerialNumber == false)
            {
                textBoxSerialNumber.ReadOnly = true;
                buttonSetSerialNumber.Visible = false;
            }

            if (showSetTargetOptions == false)
            {
                buttonTargetOptions.Visible = false;
            }

        }



        /// <summary>
        /// Queries the target in a fixed order: id, then versions, then options, then serial
        /// number. An abort or receive timeout on the id query ends the form at once. Any other id
        /// error still lets the later queries run.
        /// </summary>
        private void GetTargetInfo()
        {
            string targetName;
            TargetCommunications.enumPacketError result;
            uint uResult;
            if ((result = telvotecBootloaderPacket.GetTargetId(out uResult, TelvotecBootloaderEthernetUnitInfo.UnitFlags.BootloaderRunning)) == TargetCommunications.enumPacketError.NoError)
            {
                TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId targetId = (TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId)uResult;
                // Only the ARM bootloader target switches the link to 115200 baud; every other id
                // keeps the current rate.
                switch (targetId)
                {
                    case TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_ARM_Bootloader:
                        telvotecBootloaderPacket.SetBaudRate(115200);
                        break;
                    default:
                        break;
                }
            }
            else if (result == TargetCommunications.enumPacketError.OperationAbort ||
                 result == TargetCommunications.enumPacketError.RxTimeout)
            {
                if (result == TargetCommunications.enumPacketError.OperationAbort)
                {
                    // Abort and Cancel let the caller tell a user abort apart from an unresponsive
                    // target once the form has closed.
                    DialogResult = System.Windows.Forms.DialogResult.Abort;
                }
                else if (result == TargetCommunications.enumPacketError.RxTimeout)
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
                this.Close();
                return;
            }

            if ((result = telvotecBootloaderPacket.GetTargetVersion(out bootloaderVersion, out kernelVersion, out targetName)) == TargetCommunications.enumPacketError.NoError)
            {
                textBoxCurrentBootloaderVersion.Text = (bootloaderVersion == null) ? "" : bootloaderVersion.ToString();
                textBoxCurrentKernelVersion.Text = (kernelVersion == null) ? "" : kernelVersion.ToString();
                textBoxCurrentTargetName.Text = targetName;

            }

            // The Target Options button is hidden when the query fails or when the target reports
            // no supported options.
            bool targetOptionsSupported;

            targetOptionsSupported = telvotecBootloaderPacket.TargetOptions(out supportedTargetOptions, out bootloaderDataVersion, out result);
            if (targetOptionsSupported == false || supportedTargetOptions == TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.none)
            {
                buttonTargetOptions.Visible = false;
            }

            uint serialNumber;
            if ((result = telvotecBootloaderPacket.GetSerialNumber(out serialNumber)) == TargetCommunications.enumPacketError.NoError)
            {
                // An all-ones serial number is shown as "Not Set". Any other value is zero-padded
                // to eight digits, so 1234 appears as "00001234".
                if (serialNumber == 0xFFFFFFFF)
                {
                    textBoxSerialNumber.Text = "Not Set";
                    if (showSetSerialNumber == true)
                    {
                        // The box stays read-only in both cases, so pressing Set opens the
                        // separate serial-number form instead of parsing the text here.
                        textBoxSerialNumber.ReadOnly = true;
                        buttonSetSerialNumber.Visible = true;
                    }
                }
                else
                {
                    textBoxSerialNumber.Text = string.Format("{0:D8}", serialNumber);
                    if (showSetSerialNumber == true)
                    {
                        textBoxSerialNumber.ReadOnly = true;
                        buttonSetSerialNumber.Visible = true;
                    }
                }
            }
            else if (result == TargetCommunications.enumPacketError.Nack)
            {
                textBoxSerialNumber.Text = "Not Supported";
                textBoxSerialNumber.ReadOnly = true;
                buttonSetSerialNumber.Visible = false;
            }
        }

        private void TelvotecBootloaderForm_Load(object sender, EventArgs e)
        {
            if (telvotecBootloaderPacket != null)
            {
                GetTargetInfo();
            }
        }

        /// <summary>
        /// The automatic update runs in Shown rather than Load so the target name filled in by
        /// GetTargetInfo is available to validate the file. Any result other than OK becomes
        /// Cancel, and a file that fails to load also gives Cancel.
        /// </summary>
        private void TelvotecBootloaderForm_Shown(object sender, EventArgs e)
        {
            if (telvotecBootloaderPacket != null &&
                kernelUpdateFilePath != null)
            {
                textBoxUploadFilename.Text = kernelUpdateFilePath;

                kernelUpdateFile = new TelvotecBootloaderKernelUpdateFile();

                if (kernelUpdateFile.Load(kernelUpdateFilePath, textBoxCurrentTargetName.Text) == true)
                {
                    textBoxUploadFilename.Text = Path.GetFileName(kernelUpdateFilePath);
                    textBoxUploadKernelVersion.Text = string.Format("{0}.{1}.{2}.{3}",
                        kernelUpdateFile.KernelVersion[0],
                        kernelUpdateFile.KernelVersion[1],
                        kernelUpdateFile.KernelVersion[2],
                        kernelUpdateFile.KernelVersion[3]);
                    textBoxUploadTarget.Text = kernelUpdateFile.TargetName;

                    // Reuses the button handler with null arguments; that handler sets OK only
                    // when the kernel update succeeds.
                    buttonUpdateTarget_Click(null, null);
                    if (DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                }
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
        }

        private void TelvotecBootloaderForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (telvotecBootloaderPacket.GetTargetCommunications != null)
            {
                telvotecBootloaderPacket.GetTargetCommunications.Exception -= GetTargetCommunications_Exception;
            }
        }

        private void buttonSetSerialNumber_Click(object sender, EventArgs e)
        {
            uint serialNumber;
            TargetCommunications.enumPacketError result;
            string resultDescription;
            // When the box is editable, the typed text is parsed as an unsigned number and sent to
            // the target. A parse failure shows the exception message and sends nothing. On
            // success the box is locked and the button hidden.
            if (textBoxSerialNumber.ReadOnly == false)
            {
                try
                {
                    serialNumber = uint.Parse(textBoxSerialNumber.Text);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message);
                    return;
                }
                if ((result = telvotecBootloaderPacket.SetSerialNumber(serialNumber)) == TargetCommunications.enumPacketError.NoError)
                {
                    buttonSetSerialNumber.Visible = false;
                    textBoxSerialNumber.ReadOnly = true;
                }
                else
                {
                    resultDescription = "Error setting serial number: " + result.ToString();
                    if (result == TargetCommunications.enumPacketError.Nack)
                    {
                        // For a Nack, the last nack code is appended so the user sees why the
                        // target refused.
                        resultDescription += ", Nack: " + telvotecBootloaderPacket.PacketLastNack.ToString();
                    }
                    System.Windows.Forms.MessageBox.Show(this, resultDescription);
                }
                return;
            }
            else
            {
                // Otherwise the dedicated form does the setting, and the target is queried again
                // afterwards so the shown serial number is current.
                TelvotecBootloaderSetSerialNumberForm setSerialNumberForm = new TelvotecBootloaderSetSerialNumberForm();

                setSerialNumberForm.Init(telvotecBootloaderPacket, supportedTargetOptions, bootloaderDataVersion);
                setSerialNumberForm.ShowDialog();

                GetTargetInfo();
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            if (kernelUpdateDirectory != null &&
                kernelUpdateDirectory.Length > 0)
            {
                openFileDialog.InitialDirectory = kernelUpdateDirectory;
            }

            // The dialog suggests a file named after the current target, for example
            // "Controller.dat" for a target named "Controller". The text boxes change only when
            // Load reports success against that target name.
            openFileDialog.FileName = string.Format("{0}.dat", textBoxCurrentTargetName.Text);
            openFileDialog.RestoreDirectory = false;
            openFileDialog.Filter = "Kernel Update Files|*.dat||";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                kernelUpdateFile = new TelvotecBootloaderKernelUpdateFile();

                if (kernelUpdateFile.Load(openFileDialog.FileName, textBoxCurrentTargetName.Text) == true)
                {
                    textBoxUploadFilename.Text = Path.GetFileName(openFileDialog.FileName);
                    textBoxUploadKernelVersion.Text = string.Format("{0}.{1}.{2}.{3}",
                        kernelUpdateFile.KernelVersion[0],
                        kernelUpdateFile.KernelVersion[1],
                        kernelUpdateFile.KernelVersion[2],
                        kernelUpdateFile.KernelVersion[3]);
                    textBoxUploadTarget.Text = kernelUpdateFile.TargetName;

                }
            }
        }

        private void buttonUpdateTarget_Click(object sender, EventArgs e)
        {
            if (kernelUpdateFile == null)
            {
                System.Windows.Forms.MessageBox.Show("Please select a file to upload");
                return;
            }

            // This form is passed as the owner of the update's own UI. Only a successful update
            // sets OK; a failure leaves DialogResult as it was.
            if (TelvotecBootloaderKernelFileInfo.UpdateKernel(kernelUpdateFile, telvotecBootloaderPacket, this) == true)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void buttonRestartTarget_Click(object sender, EventArgs e)
        {
            // On failure the packet's error description is shown and the form stays open; on
            // success the form closes with OK.
            if (telvotecBootloaderPacket.RestartTarget() != TargetCommunications.enumPacketError.NoError)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("ERROR Restarting Target:\n{0}", telvotecBootloaderPacket.PacketErrorDescription));
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void buttonEraseUserProgram_Click(object sender, EventArgs e)
        {
            TargetCommunications.enumPacketError result;
            if ((result = telvotecBootloaderPacket.EraseUserProgram()) != TargetCommunications.enumPacketError.NoError)
            {
                // A Nack whose last nack code is -2 is reported as unsupported; every other
                // failure gets a generic erase error.
                if (result == TargetCommunications.enumPacketError.Nack &&
                    telvotecBootloaderPacket.PacketLastNack == -2)
                {
                    System.Windows.Forms.MessageBox.Show(this, "ERROR Not supported");
                }
                else
                {   
                    System.Windows.Forms.MessageBox.Show(this, "ERROR Erasing User Program");
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, "User Program Erased");
            }
        }

        private void buttonTargetOptions_Click(object sender, EventArgs e)
        {
            // Uses the options and data version cached by the last GetTargetInfo call, plus the
            // bootloader version read at that time.
            TelvotecBootloaderTargetOptionsForm targetOptionsForm = new TelvotecBootloaderTargetOptionsForm(supportedTargetOptions, bootloaderDataVersion, bootloaderVersion);

            targetOptionsForm.Init(telvotecBootloaderPacket);
            targetOptionsForm.ShowDialog();
        }

        private void textBoxSerialNumber_Enter(object sender, EventArgs e)
        {
            // Clears the "Not Set" placeholder when the box gains focus, so any typing starts from
            // an empty box.
            if (textBoxSerialNumber.ReadOnly == true &&
                textBoxSerialNumber.Text == "Not Set")
            {
                textBoxSerialNumber.Text = "";
            }
        }

        /// <summary>
        /// KeyPreview is set on the form, so these keys reach it even while a child control has
        /// focus.
        /// </summary>
        private void TelvotecBootloaderForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F11 asks for confirmation twice before calling StartDownload, which the messages
            // treat as erasing the kernel. The target is queried again whether or not the call
            // succeeded.
            if (e.KeyCode == System.Windows.Forms.Keys.F11)
            {
                if (System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to erase the kernel", "ERASE KERNEL ?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (System.Windows.Forms.MessageBox.Show(this, "Are your sure?", "ERASE KERNEL ?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (telvotecBootloaderPacket.StartDownload() != TargetCommunications.enumPacketError.NoError)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "ERROR Erasing Kernel.");
                        }
                        GetTargetInfo();
                    }
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.F12)
            {
                // F12 acts only with Alt, Ctrl and Shift all held, and only after one
                // confirmation. The result of EnterISP is not checked.
                if (e.Alt == true &&
                    e.Control == true &&
                    e.Shift == true)
                {
                    if (System.Windows.Forms.MessageBox.Show(this, "Are your sure you want to continue?", "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        telvotecBootloaderPacket.EnterISP();
                    }
                }
            }
        }
    }
}
