/*
 * Generates the C code for a character LCD from its Rows, Columns and LcdController settings.
 * WriteGlobalVarDefs writes the display buffers and the stParamLcd initializer. The other
 * overrides write the init call at ladder start, a clear on stop, and an update before the end of
 * each scan. DisplayProperties opens the settings dialog.
 */
using Telvotec.LDDLL;
using LDVerify.Compile;
using System.Text;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device 
{
	/// <summary>
	/// Summary description for Lcd.
	/// </summary>
	internal class Lcd : Device
	{
		#region Public Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plchipDevice"></param>
		public Lcd( PlchipDevice plchipDevice) : base( plchipDevice)
		{
		}
		#endregion

		#region Public overriden methods
		/// <summary>
		/// Write global settings.
		/// </summary>
		/// <param name="generateTargetCode"></param>
		/// <param name="deviceTypeList"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		internal override bool WriteGlobalVarDefs( GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// Get the settings.
			DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
			// If any one of the three keys is missing, an error is logged and the write fails.
			if( deviceSetting == null || !deviceSetting.ContainsKey("Rows") || !deviceSetting.ContainsKey("Columns") || !deviceSetting.ContainsKey("LcdController"))
			{
				generateTargetCode.WriteLogOut( string.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
				return false;
			}
			int rows;
			int cols;
			// A value that fails to parse leaves 0. Rows or Columns of 0 gives zero-length buffers
			// and a one-char print buffer.
			int.TryParse( deviceSetting["Rows"], out rows);
			int.TryParse( deviceSetting["Columns"], out cols);

			// Global variables.
			generateTargetCode.Write(string.Format("char chLcdDisplayBuffer[{0}];", rows*cols));
			// Example: 2 rows and 16 columns give two 32-char buffers and a 17-char print buffer,
			// one more than the column count.
			generateTargetCode.Write(string.Format("char chLcdDisplayImage[{0}];", rows*cols));
			generateTargetCode.Write(string.Format("char chLcdPrintBuffer[{0}];", cols+1));
			
			// Write the stParamLcd
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("stPARAM_LCD stParamLcd = {");
			stringBuilder.Append("chLcdDisplayBuffer, chLcdDisplayImage, ");
			// The match is exact. Only "HD44780" adds the "1, " field; any other controller leaves
			// it out, so the initializer has one element fewer.
			if( deviceSetting["LcdController"] == "HD44780")
			{
				stringBuilder.Append("1, ");
			}
			stringBuilder.Append( string.Format("{0}, {1}, ", rows, cols));
			stringBuilder.Append("0};");
			generateTargetCode.Write( stringBuilder.ToString());
			return true;
		}

		/// <summary>
		/// Ladder main start code
		/// </summary>
		/// <param name="generateTargetCode"></param>
		/// <returns></returns>
		internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			generateTargetCode.Write("EZLadder_InitLcdPrint();");
			return true;
		}

		/// <summary>
		/// LDStop() function reset code.
		/// </summary>
		/// <param name="generateTargetCode"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		internal override bool WriteLDStop_ResetCode( GenerateCCode generateTargetCode, int index)
		{
			generateTargetCode.Write("EZLadderDisplay_LcdClear();");
			return true;
		}
		internal override bool WriteLDEndLadderScan( GenerateCCode generateTargetCode, int index, bool pre)
		{
			// The update call is written only for the pre pass; the other pass writes nothing.
			if( pre)
			{
				generateTargetCode.Write("EZLadderDisplay_LcdUpdate();");
			}
			return true;
		}
#endregion

#region Internal static methods
		internal static bool DisplayProperties( TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
		{
			VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.LcdPropertiesForm lcdPropertiesForm = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.LcdPropertiesForm( plchipConfig, deviceSetting, plchipDevice);
			// Returns true only when the dialog closes with OK.
			if( lcdPropertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return true;
			}
			return false;
		}
#endregion
	}
}
