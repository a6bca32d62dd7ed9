/*
 * Lets the user view and edit the settings of a WiFi module by polling it through an EZ packet
 * connection with typed get and set requests. The static ShowDialog runs four loaders in a fixed
 * order behind a progress form: security settings, module information, visible access points, then
 * connection status. It then snapshots the loaded settings and binds the controls to the working
 * objects. The button handlers save, refresh, soft-reset or restore factory defaults. Every device
 * exchange uses the same retry loop: sleep, send one request, and stop on success, on a transport
 * error, or after 50 failed attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;

using Telvotec;
using Telvotec.Util;
using Telvotec.Util.ProgressForms;
using Telvotec.Communications.TelvotecEZLadder;
using static Telvotec.Communications.TargetCommunications;

namespace Telvotec.EZLadder.Windows
{
    /// <summary>
    /// Interaction logic for WiFiSetupWindow.xaml
    /// </summary>
    public partial class WiFiSetupWindow : Window
    {
        #region Private members

        /// <summary>
        /// Sleep in milliseconds before every request. The same value, 10, is also the upper bound
        /// of the security-entry loops in GetSecuritySettings and SaveSettings, so those loops
        /// cover entries 0 through 9 and changing this constant changes both.
        /// </summary>
        private const int WIFI_FUNCTION_CALL_DELAY_TIME = 10;  // Delay between wifi function calls in ms
        /// <summary>
        /// Working copy that the channel combobox and the security grid are bound to, so user edits
        /// land here; SaveSettings compares it with the snapshot field below.
        /// </summary>
        private WifiModuleSettings wifiModuleSettings = new WifiModuleSettings();  // Private copy of wifi module settings 
        /// <summary>
        /// Snapshot of the module's settings. ShowDialog replaces it with a Clone of the working
        /// copy after loading, and SaveSettings does the same after a full successful save, so it
        /// holds the last values known to be on the module.
        /// </summary>
        private WifiModuleSettings wifiModuleSettingsOriginal = new WifiModuleSettings();  // Private copy of wifi module settings 
        /// <summary>
        /// Filled by GetModemInformation with model, firmware and a colon-separated MAC, and shown
        /// through the modem information panel's DataContext.
        /// </summary>
        private WifiModuleInfo wifiModuleInfo = new WifiModuleInfo();  // Structure to hold model information
        /// <summary>
        /// Connection that every device request goes through; ShowDialog must set it before any
        /// loader runs.
        /// </summary>
        private TelvotecEZLadderPacket ezPacket;  // The current ez packet read.
        /// <summary>
        /// Cleared and refilled on each GetConnectionInformation call, then rebound to the current
        /// settings panel.
        /// </summary>
        private WifiModuleConnection wifiModuleConnection = new WifiModuleConnection();  // Structure to hold connection information
        /// <summary>
        /// Bound to ListViewAP; FillAccessPointList clears it and appends one string per successful
        /// response.
        /// </summary>
        private List<string> apList = new List<string>();  // List of visible access points

        #endregion

        #region Internal Enumerations

        /// <summary>
        ///    Enumerations for the response codes from the AN104 WiFi module.
        /// </summary>
        internal enum ResponseCodes 
        { 
            /// <summary>
            /// The retry loops treat Complete and, in most reads, Data Available as success.
            /// Processing neither succeeds nor counts as a failed attempt. Any negative value
            /// counts toward the 50-attempt limit.
            /// </summary>
            [StringValue("Complete")]                 Res_Complete = 2,
            [StringValue("Data Available")]           Res_DataAvailable = 1,
            [StringValue("Processing")]               Res_Processing = 0,
            /// <summary>
            /// Negative values are errors; each loop checks only Response &lt; 0 and uses these
            /// names just for the text of the final error message.
            /// </summary>
            [StringValue("WiFi Communication Locked")]   Res_Error_Locked = -1,
            [StringValue("Another Function Processing")] Res_Error_AnotherFunctionProcessing = -2,
            [StringValue("Invalid Parameter")]           Res_Error_InvalidParameter = -3,
            [StringValue("Wifi module in error state")]       Res_Error_ErrorState = -4,
            [StringValue("Wifi module not initialized")]      Res_Error_Initializing = -5,
            [StringValue("Unsupported WiFi module")]     Res_Error_NonSupportedModem = -6
        }

        /// <summary>
        ///    Enumerations for the error status codes from the WiFi module.
        /// </summary>
        internal enum WifiErrorCodes
        {
            /// <summary>
            /// A packet's ErrorCode is cast to this enum only to build message text; the loops
            /// treat an ErrorCode of zero as no error.
            /// </summary>
            [StringValue("Illegal Delimiter")]       WErr_IllegalDelimiter = 41,
            [StringValue("Illegal Value")]           WErr_IllegalValue = 42,
            [StringValue("WPA Passphrase is too short. Must be 8-63 chars.")]   WErr_WPAPassTooShort = 119,
            [StringValue("Invalid WEP Key.")]        WErr_WEPKeyInvalid = 125,
            [StringValue("Command failed because WiFi module is currently busy." )]        WErr_WifiBusy = 406
        }

        #endregion 

        #region Constructor(s)

        /// <summary>
        ///    mandatory contructor
        /// </summary>
        public WiFiSetupWindow()
        {
            // Creates the named controls from the XAML; ShowDialog depends on them existing before
            // it binds data.
            InitializeComponent();
        }

        #endregion

        #region Public function(s)

        /// <summary>
        ///    Shows the WiFi setup dialog box.
        /// </summary>
        /// <param name="parent">The parent windows handle.</param>
        /// <param name="ezPacket">IN- The current EZ packet.</param>
        /// <returns>The dialog results.</returns>
        public static bool ShowDialog(IntPtr parent, TelvotecEZLadderPacket ezPacket)
        {
            // Stays false unless the window closes with a true dialog result; every loader failure
            // returns false before the window is shown.
            bool returnVal = false;
            WiFiSetupWindow wifiSetup = new WiFiSetupWindow();

            // All loaders below call Network_WifiFunction on this packet, so it must be assigned
            // before the first one.
            wifiSetup.ezPacket = ezPacket;

            // Get network security settings
            using (ThreadedProgressFormThread progThread = new ThreadedProgressFormThread())
            {
                // The loaders get this form so they can report errors through it; the later
                // Refresh handler passes null instead, which silences those messages.
                progThread.SetTitle("Loading WiFi Settings");
                progThread.SetStatusText(String.Format("Getting Current WiFi Security Settings."));

                // Each loader returns false after it has already shown its own message, so here
                // the form is only torn down and the dialog is not opened.
                if (!wifiSetup.GetSecuritySettings(progThread))
                {
                    progThread.Destroy();
                    return false;
                }

                // Positions 25, 50, 75 and 100 mark the end of each of the four loaders.
                progThread.SetPosition(25);
                progThread.SetStatusText(String.Format("Getting Current WiFi Module Information."));

                // Fills wifiModuleInfo with model, firmware and MAC address; any one of the three
                // failing stops the whole load.
                if (!wifiSetup.GetModemInformation(progThread))
                {
                    progThread.Destroy();
                    return false;
                }

                progThread.SetPosition(50);
                progThread.SetStatusText(String.Format("Getting Visible Access Point List."));
                // Runs before the ListView's ItemsSource is assigned below, so the Items.Refresh
                // calls inside act on the control before it is bound to apList.
                if (!wifiSetup.FillAccessPointList(progThread))
                {
                    progThread.Destroy();
                    return false;
                }

                progThread.SetPosition(75);
                progThread.SetStatusText(String.Format("Getting Current Connection Information."));
                // Last loader; it also sets the current settings panel's DataContext, which
                // ShowDialog sets again right after.
                if (!wifiSetup.GetConnectionInformation(progThread))
                {
                    progThread.Destroy();
                    return false;
                }

                progThread.SetPosition(100);
                // Closes the progress form on success; the early returns above call Destroy
                // themselves before leaving the using block.
                progThread.Destroy();

            }

            // Make a copy of the original
            wifiSetup.wifiModuleSettingsOriginal = (WifiModuleSettings)wifiSetup.wifiModuleSettings.Clone();

            // Setup the combobox of security types.
            wifiSetup.comboboxSecurityType.ItemsSource = Enum.GetValues(typeof(WifiModuleSettings.enumWifiSecurityType)).Cast<WifiModuleSettings.enumWifiSecurityType>();

            // Fill in Information settings
            wifiSetup.StackPanelModemInformation.DataContext = wifiSetup.wifiModuleInfo;

            // Fill in current connection settings
            wifiSetup.StackPanelCurrentSettings.DataContext = wifiSetup.wifiModuleConnection;

            // Fill in security settings
            wifiSetup.dataGridSecuritySettings.ItemsSource = wifiSetup.wifiModuleSettings.securitySettings;

            // Fill visible access point list
            wifiSetup.ListViewAP.ItemsSource = wifiSetup.apList;

            // Setup combobox for channels
            wifiSetup.ComboBoxChannel.ItemsSource = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
            // The channel combobox offers 0 through 13 and binds to the working copy, so a
            // selection changes wifiModuleSettings.channel, which SaveSettings compares to the
            // snapshot.
            wifiSetup.ComboBoxChannel.DataContext = wifiSetup.wifiModuleSettings;

            // Window.Owner accepts only a WPF Window, so the Win32 handle of the parent is
            // attached through the interop helper to keep the dialog owned by that window.
            WindowInteropHelper helper = new WindowInteropHelper(wifiSetup);
            helper.Owner = parent;

            // Calls the instance Window.ShowDialog, which blocks until close and returns a
            // nullable bool; only an explicit true maps to true here.
            if (wifiSetup.ShowDialog() == true)
                returnVal = true;

            return returnVal;
        }

        #endregion 

        #region Event Handlers

        /// <summary>
        /// Save settings button clicked.
        /// </summary>
        /// <param name="sender">UNUSED</param>
        /// <param name="e">UNUSED</param>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Saves only the fields that differ from the snapshot, after asking the user for
            // confirmation.
            SaveSettings();
        }

        /// <summary>
        /// Refresh clicked
        /// </summary>
        /// <param name="sender">UNUSED</param>
        /// <param name="e">UNUSED</param>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // A null progress form makes both methods skip every message box, so a failed refresh
            // leaves the list and panel as far as they got without telling the user.
            FillAccessPointList(null);
            // Rebuilds wifiModuleConnection and rebinds the current settings panel, so the display
            // shows the new values.
            GetConnectionInformation(null);
        }

        /// <summary>
        /// Reset clicked
        /// </summary>
        /// <param name="sender">UNUSED</param>
        /// <param name="e">UNUSED</param>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // The soft reset is sent only when the user chooses OK; Cancel does nothing.
            if (System.Windows.MessageBox.Show("Are you sure you want to reset the WiFi module? Any open connections will be lost", "Are you sure?", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                ResetWifi();
        }

        /// <summary>
        /// Restore factory defaults clicked.
        /// </summary>
        /// <param name="sender">UNUSED</param>
        /// <param name="e">UNUSED</param>
        private void Defaults_Click(object sender, RoutedEventArgs e)
        {
            // Sends the factory default request only on OK; the warning tells the user a hard
            // reset is needed before WiFi communication returns.
            if (System.Windows.MessageBox.Show("This will restore all Wifi module settings to their factory default. Are you sure you want to do this? "
                                                + "A hard reset will be required before WiFi communication can be restored.", "Factory Default Confirmation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                RestoreFactoryDefaults();
        }

        #endregion

        #region Private function(s)

        /// <summary>
        ///    Gets the wifi security settings.
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        private bool GetSecuritySettings(ThreadedProgressFormThread progThread)
        {
            // These four locals are reused by the five read sections below, so each section must
            // reset complete and code before its loop.
            bool complete;
            int code;
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;

            // Get access point SSIDs
            for (short i = 0; i < WIFI_FUNCTION_CALL_DELAY_TIME; i++)
            {
                // Counts failed attempts for one entry; it is reset for each index, so the
                // 50-attempt limit applies per entry, not across all ten.
                code = 0;
                complete = false;
                // Polls until this entry succeeds or 50 failures pile up. A Processing response
                // (0) leaves both flags unchanged and causes another poll.
                do
                {
                    // Gives the module 10 ms between requests; with 50 failed attempts that is at
                    // least 500 ms of sleeping for one entry.
                    System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                    // The Get request types read a value from the module; SaveSettings writes
                    // with the Set request types. The index i selects which
                    // of the stored entries is returned.
                    returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetSSID, i);

                    // Anything other than NoError is a transport problem with the packet itself;
                    // it is not retried and ends the whole method.
                    if (returnVal == enumPacketError.NoError)
                    {
                        // List reads accept either Complete or Data Available as a finished answer
                        // for the requested index.
                        if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                        {
                            // A nonzero ErrorCode on an otherwise valid response is counted as a
                            // failed attempt and retried, unlike SaveSettings, which gives up at
                            // once.
                            if (receivedPacket.ErrorCode == 0)
                            {
                                // Indexes the working copy directly, so securitySettings must hold
                                // at least ten entries for i values 0 through 9.
                                wifiModuleSettings.securitySettings[i].ssid = receivedPacket.ReceivedString;
                                complete = true;
                            }
                            else
                                code++;
                        }
                        else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                            code++;

                    }
                    else
                    {
                        // The null guard lets Refresh_Click reuse the loaders without a progress
                        // form; the failure result is still returned.
                        if (progThread != null)
                            progThread.ShowMessageBox(String.Format("Invalid packet received GetSecuritySettings Get SSID. {0}", StringEnum.GetStringValue(returnVal)));
                        return false;
                    }

                } while ((!complete) && (code < 50));

                // The message uses the ErrorCode and Response of the last packet received, so it
                // describes the final failed attempt only.
                if (code >= 50)
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Error receiving SSID {0}: {1} : {2}", i, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                    return false;
                }

            }

            // Get access point passcode
            for (short i = 0; i < WIFI_FUNCTION_CALL_DELAY_TIME; i++)
            {
                // Same per-entry retry pattern as the SSID section, but this time for the passcode
                // stored at each index.
                code = 0;
                complete = false;
                do
                {
                    System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                    // GetPasscode with index i returns the passcode of the same entry whose SSID
                    // the previous loop read.
                    returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetPasscode, i);

                    if (returnVal == enumPacketError.NoError)
                    {
                        if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                        {
                            if (receivedPacket.ErrorCode == 0)
                            {
                                // Stored as a string in the working copy; the later Clone in
                                // ShowDialog captures it in the snapshot.
                                wifiModuleSettings.securitySettings[i].passcode = receivedPacket.ReceivedString;
                                complete = true;
                            }
                            else
                                code++;
                        }
                        else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                            code++;

                    }
                    else
                    {
                        if (progThread != null)
                            progThread.ShowMessageBox(String.Format("Invalid packet received GetSecuritySettings Get passcode. {0}", StringEnum.GetStringValue(returnVal)));
                        return false;
                    }

                } while ((!complete) && (code < 50));

                if (code >= 50)
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Error receiving passcode {0}: {1} : {2}", i, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                    return false;
                }

            }

            // Get access point security types
            for (short i = 0; i < WIFI_FUNCTION_CALL_DELAY_TIME; i++)
            {
                code = 0;
                complete = false;
                do
                {
                    System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                    // The security type comes back as a number in ReceivedValue rather than as a
                    // string.
                    returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetSecurityType, i);

                    if (returnVal == enumPacketError.NoError)
                    {
                        if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                        {
                            if (receivedPacket.ErrorCode == 0)
                            {
                                // Cast straight to the security type enum, so a number with no
                                // matching member is kept as an unnamed enum value.
                                wifiModuleSettings.securitySettings[i].securityType = (WifiModuleSettings.enumWifiSecurityType)receivedPacket.ReceivedValue;
                                complete = true;
                            }
                            else
                                code++;
                        }
                        else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                            code++;

                    }
                    else
                    {
                        if (progThread != null)
                            progThread.ShowMessageBox(String.Format("Invalid packet received GetSecuritySettings Get SecType. {0}", StringEnum.GetStringValue(returnVal)));
                        return false;
                    }

                } while ((!complete) && (code < 50));

                if (code >= 50)
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Error receiving security type {0}: {1} : {2}", i, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                    return false;
                }

            }

            // Get access point mode
            code = 0;
            complete = false;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Bridge mode and channel are single values, so no index argument is passed.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetBridgeMode);

                if (returnVal == enumPacketError.NoError)
                {
                    // Unlike the list reads, only Complete counts here; a Data Available response
                    // is neither success nor failure and simply triggers another poll.
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            // ReceivedValue is cast to the mode enum and later compared with the
                            // snapshot in SaveSettings.
                            wifiModuleSettings.apMode = (WifiModuleSettings.enumMode)receivedPacket.ReceivedValue;
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting AP Mode. Aborting. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving AP Mode setting:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }

            // Get current channel.
            code = 0;
            complete = false;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Reads the channel that the channel combobox shows; values outside 0 through 13
                // have no entry in that list.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetSecurityChannel);

                if (returnVal == enumPacketError.NoError)
                {
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            // The number is stored as received; the channel combobox binds to this
                            // value after ShowDialog takes the snapshot.
                            wifiModuleSettings.channel = receivedPacket.ReceivedValue;
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting security channel. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving security channel:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }


            // Reached only when all ten SSIDs, passcodes and security types plus the mode and
            // channel were read.
            return true;
        }


        /// <summary>
        ///    Fills the access point list and displays.
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        private bool FillAccessPointList(ThreadedProgressFormThread progThread)
        {
            bool complete;
            int code;
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;

            // Get access point list
            apList.Clear();
            // Refreshing after Clear makes a bound ListView drop the old entries at once, because
            // a plain List raises no change notifications.
            ListViewAP.Items.Refresh();

            // One retry counter covers the whole scan, not each access point, so 50 failures
            // spread across several entries also end it.
            code = 0;
            complete = false;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Each call returns the next access point; the module reports Data Available while
                // more remain and Complete with the last one.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetAvailableAccessPoints);

                if (returnVal == enumPacketError.NoError)
                {
                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            // Appended for both response kinds, so with three access points the
                            // list grows by one on each of three calls and the third, marked
                            // Complete, ends the loop.
                            apList.Add(receivedPacket.ReceivedString);

                            // Only Complete stops the loop; Data Available keeps polling for the
                            // next entry.
                            if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                                complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received access point list. Aborting. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            // Entries gathered before the failure stay in apList and are shown by the refresh
            // below.
            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving visible access point list:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                // Refreshes even on failure so the partial list is displayed.
                ListViewAP.Items.Refresh();
                return false;
            }

            // A plain List gives no change notification, so the ListView picks up new entries only
            // through this explicit refresh.
            ListViewAP.Items.Refresh();
            return true;

        }
        /// <summary>
        /// Gets the modem information and displays it.
        /// </summary>
        /// <returns></returns>
        private bool GetModemInformation(ThreadedProgressFormThread progThread)
        {
            // These locals are shared by the three read sections below, and each section resets
            // complete and code before its loop.
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;
            bool complete = false;
            int code = 0;


            // Get model number
            complete = false;
            code = 0;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Part number, firmware and MAC are read one after another; a failure in any one
                // returns before the rest are read.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetPartNumber);

                if (returnVal == enumPacketError.NoError)
                {
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            wifiModuleInfo.model = receivedPacket.ReceivedString;
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting WiFi part number. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving WiFi part number:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }



            // Get firmware version
            complete = false;
            code = 0;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Same single-value pattern as the part number; only a Complete response is
                // accepted.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetFirwareVersion);

                if (returnVal == enumPacketError.NoError)
                {
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            wifiModuleInfo.firmware = receivedPacket.ReceivedString;
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting WiFi firmware version. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving WiFi firmware version:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }


            // Get mac address
            complete = false;
            code = 0;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetMacAddress);

                if (returnVal == enumPacketError.NoError)
                {
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        // A MAC reply counts only when it has exactly 12 characters; any other
                        // length is treated as a failed attempt and retried.
                        if ((receivedPacket.ErrorCode == 0) && (receivedPacket.ReceivedStringLength == 12))
                        {
                            // The regex inserts a colon after every pair and TrimEnd removes the
                            // trailing one, so "0123456789AB" becomes "01:23:45:67:89:AB".
                            wifiModuleInfo.mac = System.Text.RegularExpressions.Regex.Replace(receivedPacket.ReceivedString, ".{2}", "$0:").TrimEnd(':');

                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting WiFi MAC address. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving WiFi MAC address:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }

            return true;
        }

        /// <summary>
        ///    Get the current connection information
        /// </summary>
        /// <returns></returns>
        private bool GetConnectionInformation(ThreadedProgressFormThread progThread) 
        {
            // Clear values first
            wifiModuleConnection.Clear();

            // Clear has already reset the connection object, so a failure below leaves it partly
            // filled and not rebound to the panel.
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;
            bool complete = false;
            int code = 0;

            // Get connections status
            complete = false;
            code = 0;
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Status 1 is a comma-separated reply with four numeric fields: port status,
                // transfer rate, signal level and link quality.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetConnectionStatus1);

                if (returnVal == enumPacketError.NoError)
                {
                    if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            // Split keeps empty fields, so a reply such as "1,,3,4" still has four
                            // parts but fails in the Convert calls below.
                            string[] rxVals = receivedPacket.ReceivedString.Split(',');

                            // A reply with the wrong field count is not retried; it ends the read
                            // at once with a parse error.
                            if (rxVals.Length == 4)
                            {
                                // Convert.ToInt16 throws on text that is not a number or is
                                // outside the Int16 range, and nothing in this method catches it.
                                wifiModuleConnection.portStatus = (WifiModuleConnection.enumWifiPortStatus)(Convert.ToInt16(rxVals[0]));
                                wifiModuleConnection.transferRate = Convert.ToInt16(rxVals[1]);
                                wifiModuleConnection.signalLevel = Convert.ToInt16(rxVals[2]);
                                wifiModuleConnection.linkQuality = Convert.ToInt16(rxVals[3]);

                                complete = true;
                            }
                            else
                            {
                                if (progThread != null)
                                    progThread.ShowMessageBox(String.Format("Error parsing connection status 1. Invalid string received. Aborting read. {0}", receivedPacket.ReceivedString));

                                // Returns without setting complete or touching the panel binding,
                                // so the panel keeps its previous DataContext.
                                return false;
                            }
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Invalid packet received getting connection status. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            if (code >= 50)
            {
                if (progThread != null)
                    progThread.ShowMessageBox(String.Format("Error receiving connection status:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                return false;
            }

            // only get extended connection status if connected.
            if (wifiModuleConnection.portStatus == WifiModuleConnection.enumWifiPortStatus.Connected)
            {
                // Get connection status
                complete = false;
                // The second status read is made only when the port status is Connected; otherwise
                // the fields are filled with placeholders.
                code = 0;
                do
                {
                    System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                    // Status 2 carries text fields that are stored as strings without parsing.
                    returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.GetConnectionStatus2);

                    if (returnVal == enumPacketError.NoError)
                    {
                        if (receivedPacket.Response == (Int16)ResponseCodes.Res_Complete)
                        {
                            if (receivedPacket.ErrorCode == 0)
                            {
                                string[] rxVals = receivedPacket.ReceivedString.Split(',');

                                // Six fields include a WPA status in the fourth position; a
                                // five-field reply leaves it out and shifts channel and SNR down
                                // by one.
                                if (rxVals.Length == 6)
                                {
                                    wifiModuleConnection.ssid = rxVals[0];
                                    wifiModuleConnection.bssid = rxVals[1];
                                    wifiModuleConnection.securityType = rxVals[2];
                                    wifiModuleConnection.wpaStatus = rxVals[3];
                                    wifiModuleConnection.channel = rxVals[4];
                                    wifiModuleConnection.snr = rxVals[5];

                                    complete = true;
                                }
                                else if (rxVals.Length == 5)
                                {
                                    // WPA status stays at the value set by Clear because the
                                    // five-field form has no such field.
                                    wifiModuleConnection.ssid = rxVals[0];
                                    wifiModuleConnection.bssid = rxVals[1];
                                    wifiModuleConnection.securityType = rxVals[2];
                                    wifiModuleConnection.channel = rxVals[3];
                                    wifiModuleConnection.snr = rxVals[4];

                                    complete = true;
                                }
                                else
                                {
                                    if (progThread != null)
                                        progThread.ShowMessageBox(String.Format("Error parsing connection status 2. Invalid string received. Aborting read. {0}", receivedPacket.ReceivedString));

                                    // Any other field count ends the read without a retry, just as
                                    // in status 1.
                                    return false;
                                }
                            }
                            else
                                code++;
                        }
                        else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                            code++;

                    }
                    else
                    {
                        if (progThread != null)
                            progThread.ShowMessageBox(String.Format("Invalid packet received getting connection status. {0}", StringEnum.GetStringValue(returnVal)));
                        return false;
                    }

                } while ((!complete) && (code < 50));

                if (code >= 50)
                {
                    if (progThread != null)
                        progThread.ShowMessageBox(String.Format("Error receiving connection status:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));

                    return false;
                }


            }
            else
            {
                // Placeholder values for display when not connected; the other text fields keep
                // what Clear gave them.
                wifiModuleConnection.ssid = "No connection";
                wifiModuleConnection.transferRate = 0;
                wifiModuleConnection.signalLevel = 0;
                wifiModuleConnection.linkQuality = 0;
            }
            // Setting DataContext to the object it already holds raises no change, so it is
            // cleared first to make every binding read the new values.
            StackPanelCurrentSettings.DataContext = null;
            StackPanelCurrentSettings.DataContext = wifiModuleConnection;

            return true;
        }

        /// <summary>
        ///    Save the wifi settings.
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        private bool SaveSettings()
        {
            // These locals are reused by every write section below, and each section resets
            // complete and code first.
            bool complete;
            int code;
            // Counts each field that differs from the snapshot: mode, channel, and SSID, passcode
            // and type for each of ten entries, at most 32. It is used for the prompt and as the
            // progress divisor.
            int changes = 0;
            int progressBarCounter = 0;
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;

            // Comparisons use the snapshot taken after loading or after the last full save, so
            // only those edits are counted.
            if (wifiModuleSettings.apMode != wifiModuleSettingsOriginal.apMode)
                changes++;

            if (wifiModuleSettings.channel != wifiModuleSettingsOriginal.channel)
                changes++;

            // String != compares values, so an SSID edited and then typed back to its original
            // text is not counted.
            for (int i = 0; i < WIFI_FUNCTION_CALL_DELAY_TIME; i++)
            {
                if (wifiModuleSettings.securitySettings[i].ssid != wifiModuleSettingsOriginal.securitySettings[i].ssid)
                    changes++;

                if (wifiModuleSettings.securitySettings[i].passcode != wifiModuleSettingsOriginal.securitySettings[i].passcode)
                    changes++;

                if (wifiModuleSettings.securitySettings[i].securityType != wifiModuleSettingsOriginal.securitySettings[i].securityType)
                    changes++;
            }

            // With nothing changed, no request is sent and the method reports success.
            if (changes <= 0)
            {
                MessageBox.Show("There are no modified values to save.");
                return true;
            }

            // Cancel skips the whole block and falls through to the final return true, so a
            // cancelled save reports success too.
            if (MessageBox.Show(String.Format("{0} setting have been modified. " +
                                                "Are you sure you want to save these settings? " +
                                                "Please note changes may not take place until soft or hard reset occurs.", changes), "Are you sure?", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
            {
                // Writes go in a fixed order: mode, channel, then SSID, passcode and type for
                // entries 0 through 9; a failure stops the rest while earlier writes stay applied
                // on the module.
                using (ThreadedProgressFormThread progThread = new ThreadedProgressFormThread())
                {
                    progThread.SetTitle("Saving WiFi Settings");
                    progThread.SetStatusText(String.Format("Saving"));

                    // Set AP Mode
                    if (wifiModuleSettings.apMode != wifiModuleSettingsOriginal.apMode)
                    {
                        // Each write happens only if that field changed, and the same tests decide
                        // the increments of the progress counter.
                        progThread.SetStatusText(String.Format("Saving AP Mode"));

                        // Per-field retry counter; only negative responses add to it here.
                        code = 0;
                        complete = false;
                        do
                        {
                            System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                            // Writes use the Set request types, the mirror image of the reads.
                            // Unlike the reads, a nonzero ErrorCode here fails immediately instead
                            // of being retried.
                            returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.SetBridgeMode, 0,  (Int16)wifiModuleSettings.apMode);

                            if (returnVal == enumPacketError.NoError)
                            {
                                if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                                {
                                    if (receivedPacket.ErrorCode == 0)
                                    {
                                        // Integer percentage of changed fields written; with 3
                                        // changes the bar goes to 33, 66 and 100.
                                        progThread.SetPosition(++progressBarCounter * 100 / changes);
                                        complete = true;
                                    }
                                    else
                                    {
                                        // Write errors are reported at once and not retried, and
                                        // the form is destroyed before returning.
                                        progThread.ShowMessageBox(String.Format("Error saving AP Mode setting. {0}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode)));
                                        progThread.Destroy();
                                        return false;
                                    }
                                }
                                else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                                    code++;
                            }
                            else
                            {
                                progThread.ShowMessageBox(String.Format("Invalid packet received saving AP Mode setting. {0}", StringEnum.GetStringValue(returnVal)));
                                progThread.Destroy();
                                return false;
                            }

                        } while ((!complete) && (code < 50));


                        // Reached only after 50 negative responses; the message uses the last
                        // packet's codes.
                        if (code >= 50)
                        {
                            progThread.ShowMessageBox(String.Format("Error saving AP Mode setting:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                            progThread.Destroy();
                            return false;
                        }

                    }

                    // Set Channel
                    if (wifiModuleSettings.channel != wifiModuleSettingsOriginal.channel)
                    {
                        // The channel is sent as an Int16 value with index 0, just like the mode.
                        progThread.SetStatusText(String.Format("Saving Channel"));

                        code = 0;
                        complete = false;
                        do
                        {
                            System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                            // The value comes from the working copy that the channel combobox is
                            // bound to.
                            returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.SetSecurityChannel, 0, (Int16)wifiModuleSettings.channel);

                            if (returnVal == enumPacketError.NoError)
                            {
                                if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                                {
                                    if (receivedPacket.ErrorCode == 0)
                                    {
                                        // Shares the progress counter with the other writes, so
                                        // the bar reaches 100 only after the last changed field.
                                        progThread.SetPosition(++progressBarCounter * 100 / changes);
                                        complete = true;
                                    }
                                    else
                                    {
                                        progThread.ShowMessageBox(String.Format("Error saving channel. {0}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode)));
                                        progThread.Destroy();
                                        return false;
                                    }
                                }
                                else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                                    code++;
                            }
                            else
                            {
                                progThread.ShowMessageBox(String.Format("Invalid packet received saving channel. {0}", StringEnum.GetStringValue(returnVal)));
                                progThread.Destroy();
                                return false;
                            }

                        } while ((!complete) && (code < 50));


                        if (code >= 50)
                        {
                            progThread.ShowMessageBox(String.Format("Error saving AP Mode setting:  {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                                StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                            progThread.Destroy();
                            return false;
                        }

                    }



                    // Security settings
                    for (int i = 0; i < WIFI_FUNCTION_CALL_DELAY_TIME; i++)
                    {

                        // SSID
                        if (wifiModuleSettings.securitySettings[i].ssid != wifiModuleSettingsOriginal.securitySettings[i].ssid)
                        {
                            // Status text shows entries as 1-based, so index 0 appears as SSID 1.
                            progThread.SetStatusText(String.Format("Saving SSID {0}. This may take several seconds.", i+1));

                            code = 0;
                            complete = false;
                            do
                            {
                                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                                // SetSSID sends the entry index and the new string together,
                                // writing only that one entry.
                                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.SetSSID, (Int16)i,  wifiModuleSettings.securitySettings[i].ssid);

                                if (returnVal == enumPacketError.NoError)
                                {
                                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                                    {
                                        if (receivedPacket.ErrorCode == 0)
                                        {
                                            // Advances the shared progress counter by one changed
                                            // field.
                                            progThread.SetPosition(++progressBarCounter * 100 / changes);
                                            complete = true;
                                        }
                                        else
                                        {
                                            progThread.ShowMessageBox(String.Format("Error saving SSID {0}. {1}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode)));
                                            progThread.Destroy();
                                            return false;
                                        }

                                    }
                                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                                        code++;

                                }
                                else
                                {
                                    progThread.ShowMessageBox(String.Format("Invalid packet received saving SSID. {0}", StringEnum.GetStringValue(returnVal)));
                                    progThread.Destroy();
                                    return false;
                                }

                            } while ((!complete) && (code < 50));


                            // The message numbers the entry with i + 1 to match the status text.
                            if (code >= 50)
                            {
                                progThread.ShowMessageBox(String.Format("Error saving SSID {0}. {1} : {2}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                                progThread.Destroy();
                                return false;
                            }
                        }
                        
                        // Passcode
                        if (wifiModuleSettings.securitySettings[i].passcode != wifiModuleSettingsOriginal.securitySettings[i].passcode)
                        {
                            progThread.SetStatusText(String.Format("Saving Passcode {0}. This may take several seconds.", i + 1));

                            code = 0;
                            complete = false;
                            do
                            {
                                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                                // The passcode is sent for the same index as its SSID, and only
                                // when that passcode differs from the snapshot.
                                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.SetPasscode, (Int16)i, wifiModuleSettings.securitySettings[i].passcode);

                                if (returnVal == enumPacketError.NoError)
                                {
                                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                                    {
                                        if (receivedPacket.ErrorCode == 0)
                                        {
                                            progThread.SetPosition(++progressBarCounter * 100 / changes);
                                            complete = true;
                                        }
                                        else
                                        {
                                            progThread.ShowMessageBox(String.Format("Error saving Passcode {0}. {1}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode)));
                                            progThread.Destroy();
                                            return false;
                                        }

                                    }
                                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                                        code++;

                                }
                                else
                                {
                                    progThread.ShowMessageBox(String.Format("Invalid packet received saving Passcode. {0}", StringEnum.GetStringValue(returnVal)));
                                    progThread.Destroy();
                                    return false;
                                }

                            } while ((!complete) && (code < 50));


                            if (code >= 50)
                            {
                                progThread.ShowMessageBox(String.Format("Error saving Passcode {0}. {1} : {2}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                                progThread.Destroy();
                                return false;
                            }
                        }

                        // Security Type
                        if (wifiModuleSettings.securitySettings[i].securityType != wifiModuleSettingsOriginal.securitySettings[i].securityType)
                        {
                            progThread.SetStatusText(String.Format("Saving SecurityType {0}. This may take several seconds.", i + 1));

                            code = 0;
                            complete = false;
                            do
                            {
                                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                                // The security type enum is cast to Int16 for the request,
                                // mirroring how GetSecuritySettings read it from ReceivedValue.
                                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.SetSecurityType, (Int16)i, (Int16)wifiModuleSettings.securitySettings[i].securityType);

                                if (returnVal == enumPacketError.NoError)
                                {
                                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                                    {
                                        if (receivedPacket.ErrorCode == 0)
                                        {
                                            progThread.SetPosition(++progressBarCounter * 100 / changes);
                                            complete = true;
                                        }
                                        else
                                        {
                                            progThread.ShowMessageBox(String.Format("Error saving SecurityType {0}. {1}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode)));
                                            progThread.Destroy();
                                            return false;
                                        }

                                    }
                                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                                        code++;

                                }
                                else
                                {
                                    progThread.ShowMessageBox(String.Format("Invalid packet received saving SecurityType. {0}", StringEnum.GetStringValue(returnVal)));
                                    progThread.Destroy();
                                    return false;
                                }

                            } while ((!complete) && (code < 50));


                            // A run of 50 negative responses ends the save here, leaving any later
                            // entries unwritten.
                            if (code >= 50)
                            {
                                progThread.ShowMessageBox(String.Format("Error saving SecurityType {0}. {1} : {2}", i + 1, StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                                    StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                                progThread.Destroy();
                                return false;
                            }
                        }
                    }

                    // Cleanup
                    wifiModuleSettingsOriginal = (WifiModuleSettings)wifiModuleSettings.Clone();
                    // Runs only after every changed field was written; the snapshot was just
                    // refreshed, so a second Save with no new edits finds no changes.
                    progThread.Destroy();

                }
            }

            // Also reached when the user cancels the confirmation, so true here does not by itself
            // mean anything was written.
            return true;
        }

        /// <summary>
        ///    Sends a reset command to the WiFi module
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        private bool ResetWifi()
        {
            // Reset uses plain message boxes instead of a progress form because it is started from
            // a button in the open window.
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;
            bool complete = false;
            int code = 0;

            // Same retry pattern as the reads: at most 50 counted failures, with Processing
            // responses polled again without counting.
            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Only the start of the soft reset is requested; the method returns once the
                // module confirms it, not once the reset is finished.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.StartSoftReset);

                if (returnVal == enumPacketError.NoError)
                {
                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    // A transport error is not retried; the method ends after telling the user.
                    System.Windows.MessageBox.Show(String.Format("Invalid packet received resetting WiFi. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            // The text comes from the last packet's ErrorCode and Response.
            if (code >= 50)
            {
                System.Windows.MessageBox.Show(String.Format("Error receiving reset confirmation. {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                            StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                return false;
            }
            // True means the module accepted the reset request.
            return true;
        }

        /// <summary>
        ///    Send restore factory default command to WiFi module.
        /// </summary>
        /// <returns>True on success, false otherwise.</returns>
        private bool RestoreFactoryDefaults()
        {
            // Same structure as ResetWifi, with a different request type and different messages.
            TelvotecEZLadderPacket.PacketNetworkSpecificWiFi receivedPacket;
            enumPacketError returnVal;
            bool complete = false;
            int code = 0;

            do
            {
                System.Threading.Thread.Sleep(WIFI_FUNCTION_CALL_DELAY_TIME);

                // Sent only after the user confirmed in Defaults_Click; the working copy and
                // snapshot are not changed here.
                returnVal = ezPacket.Network_WifiFunction(out receivedPacket, TelvotecEZLadderPacket.enumPacketTypeTargetSpecificNetworkWifi.RestoryFactoryDefaults);

                if (returnVal == enumPacketError.NoError)
                {
                    if ((receivedPacket.Response == (Int16)ResponseCodes.Res_Complete) || (receivedPacket.Response == (Int16)ResponseCodes.Res_DataAvailable))
                    {
                        if (receivedPacket.ErrorCode == 0)
                        {
                            complete = true;
                        }
                        else
                            code++;
                    }
                    else if (receivedPacket.Response < 0)  // This indicates some sort of error.
                        code++;

                }
                else
                {
                    // A transport error is reported and not retried.
                    System.Windows.MessageBox.Show(String.Format("Invalid packet received resetting defaults. {0}", StringEnum.GetStringValue(returnVal)));
                    return false;
                }

            } while ((!complete) && (code < 50));

            // After 50 counted failures the last packet's codes are shown.
            if (code >= 50)
            {
                System.Windows.MessageBox.Show(String.Format("Error receiving set default confirmation. {0} : {1}", StringEnum.GetStringValue((WifiErrorCodes)receivedPacket.ErrorCode),
                                                                                            StringEnum.GetStringValue((ResponseCodes)receivedPacket.Response)));
                return false;
            }
            // True means the module confirmed the request; the values shown in the window are not
            // reloaded.
            return true;
        }


        #endregion

    }
}
