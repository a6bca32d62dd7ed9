/*
 * Generates the C declarations and call sites for a character LCD from project settings. Buffer
 * sizes come from the Rows and Columns properties, and the start, stop and end-of-scan hooks each
 * write one call. Unlike the keypad, these overrides do not call the base Device versions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.EZLadder.Framework.Targets;
using LDVerify.Compile;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	public class Lcd : Device
	{
		public Lcd(PlchipDevice plchipDevice) :
		base(plchipDevice)
		{
		}
		internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			var deviceSetting = ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);
			// Missing settings, or a missing key among the three, logs an error and stops
			// generation with false.
			if((deviceSetting == null) || !deviceSetting.ContainsKey("Rows") || !deviceSetting.ContainsKey("Columns") || !deviceSetting.ContainsKey("LcdController"))
			{
				generateTargetCode.WriteLogOut($"ERROR Properties not found for {plchipDevice.Name}, check project settings");
				return false;
			}
			int lcdRows;
			// A value that fails to parse leaves 0, producing zero-length arrays. Example: 2 rows
			// and 16 columns give 32-char display buffers and a 17-char print buffer.
			int.TryParse(deviceSetting["Rows"], out lcdRows);
			int lcdCols;
			int.TryParse(deviceSetting["Columns"], out lcdCols);
			generateTargetCode.Write($"char chLcdDisplayBuffer[{lcdRows * lcdCols}];");
			generateTargetCode.Write($"char chLcdDisplayImage[{lcdRows * lcdCols}];");
			generateTargetCode.Write($"char chLcdPrintBuffer[{lcdCols + 1}];");
			var sb = new System.Text.StringBuilder();
			sb.Append("const stPARAM_LCD stParamLcd = {");
			sb.Append("chLcdDisplayBuffer, chLcdDisplayImage, ");
			// Only the HD44780 controller inserts an extra 1 before the row and column counts, so
			// the initializer has one more value for that controller.
			if(deviceSetting["LcdController"] == "HD44780")
				sb.Append("1, ");
			sb.Append($"{lcdRows}, {lcdCols} ");
			sb.Append("};");
			generateTargetCode.Write(sb.ToString());
			return true;
		}
		internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
		{
			generateTargetCode.Write("EZLadder_InitLcdPrint();");
			return true;
		}
		internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
		{
			generateTargetCode.Write("if(!fLowPwrShutdown) EZ_LcdClear();");
			return true;
		}
		internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
		{
			// Only the pre pass writes the update call; both passes return true.
			if(pre)
				generateTargetCode.Write("EZ_LcdUpdate();");
			return true;
		}
		public static bool DisplayProperties(Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig,
		                                     DeviceSetting deviceSetting,
		                                     PlchipDevice plchipDevice)
		{
			var lcdPropertiesForm = new LcdPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
			// Returns true only when the dialog closes with OK.
			if(lcdPropertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return true;
			}
			return false;
		}
		public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig,DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
		{
			// Only a device named LCD loads the four listed option keys; any other name returns
			// false.
			if(plchipDevice.Name == "LCD")
				return plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, new string[]{"Backlight_GPIO", "LcdController", "Rows", "Columns"});
			return false;
		}
	}
}
