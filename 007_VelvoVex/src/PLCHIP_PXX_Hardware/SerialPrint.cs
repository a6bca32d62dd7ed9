/*
 * Generates serial-print buffers in two phases that share the uarts and sizes fields.
 * WriteGlobalVarDefs reads the comma-separated Uarts setting and each UART's BufferSize, then
 * emits one buffer-descriptor array plus one char buffer per UART. WriteLdMainStartInit then links
 * each array slot to its buffer and length. The definitions must therefore be written first on the
 * same instance, or the init writer logs an error and returns false.
 */
using System;
using Telvotec.Collections;
using Telvotec.LDDLL;
using LDVerify.Compile;
using Telvotec.Forms;
using Telvotec.Util;
using System.Windows.Forms;
using SampleTarget;



namespace VelvoVex.PLCHIP_PXX_Hardware
{
	namespace PLCHIP_PXX_Device
	{

		class SerialPrint : Device
		{
			public SerialPrint(PlchipDevice plchipDevice)
				: base(plchipDevice)
			{
			}

			internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
			{
				Forms.SerialPrintPropertiesForm sppf = new Forms.SerialPrintPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
				if(sppf.ShowDialog() == DialogResult.OK)
					return true;
				return false;
			}

			/// <summary>
			/// Index i in both arrays refers to the same UART, which is also slot i of
			/// serialPrintBuffers in the generated code.
			/// </summary>
			string[] uarts;
			string[] sizes;

			internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
			{

				DeviceSetting ds = ((GenerateTargetCode)generateTargetCode).DeviceSettings.GetProperties(plchipDevice.Name);
				if(ds == null)
				{
					((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
					return false;
				}

				if(!ds.ContainsKey("Uarts"))
				{
					((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("ERROR Uarts not found for {0}, check project settings", plchipDevice.Name));
					return false;
				}

				// Example: "UART0,UART1" gives two names, so this writes serialPrintBuffers[2].
				// Split does not trim, so any spaces stay in the generated names.
				uarts = ds["Uarts"].Split(',');
				sizes = new string[uarts.Length];
				generateTargetCode.Write(String.Format("SerialPrintBuffer_t serialPrintBuffers[{0}];", uarts.Length));

				for(int i = 0; i < uarts.Length; i++)
				{
					
					// BufferSize is looked up under each UART's own name. If a UART has no
					// BufferSize, the method stops and returns false after some lines have already
					// been written.
					if(!Device.GetSetting(ds, uarts[i], "BufferSize", out sizes[i]))
					{
						((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("ERROR BufferSize not found for {0}, check project settings", uarts[i]));
						return false;
					}

					
					generateTargetCode.Write(String.Format("char {0}_Buffer[{1}];", uarts[i], sizes[i]));
				}

				return true;

			}

			internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
			{
				// Null fields mean WriteGlobalVarDefs has not reached its array setup on this
				// instance.
				if(uarts == null || sizes == null)
				{
					((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("ERROR Generating init code for {0}", plchipDevice.Name));
					return false;
				}
				for(int i = 0; i < uarts.Length; i++)
				{
					// With UART0 sized 64, slot 0 gets "pBuffer = UART0_Buffer;" and "bufferLen =
					// 64;".
					generateTargetCode.Write(String.Format("serialPrintBuffers[{0}].pBuffer = {1}_Buffer;", i, uarts[i]));
					generateTargetCode.Write(String.Format("serialPrintBuffers[{0}].bufferLen = {1};", i, sizes[i]));

				}
				return true;
			}
		}
	}

}
