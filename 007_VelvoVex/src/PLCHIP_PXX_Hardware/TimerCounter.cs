/*
 * Defines the mode choices for a timer/counter device along with their display strings. It opens
 * the properties dialog for an internal device and checks or removes the device's channels.
 * RemoveDevice reads its channel list from the "Channels" entry under "TimerCounter". It either
 * reports the first channel found in use or deletes all channels.
 */
using System;

using LDVerify.Compile;
using Telvotec.Forms;
using Telvotec.Collections;
using Telvotec.LDDLL;
using Telvotec.Controls;
using Telvotec.Util;
using SampleTarget;
using System.Windows.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
	namespace PLCHIP_PXX_Device
	{
		class TimerCounter : Device
		{
			/// <summary>
			/// Values start at 1, so 0, the enum's default value, matches no named member. The same
			/// holds for the two enums below.
			/// </summary>
			internal enum Mode
			{
				[StringValue("Free Running Timer")]
				FreeRunningTimer = 1,
				[StringValue("Counter")]
				Counter,
				[StringValue("Timer")]
				Timer
			}

			internal enum TimerMode
			{
				[StringValue("Measure Frequency")]
				MeasureFrequency = 1,
				[StringValue("Measure Period")]
				MeasurePeriod
			}

			internal enum CaptureMode
			{
				[StringValue("Rising Edge")]
				RisingEdge = 1,
				[StringValue("Falling Edge")]
				FallingEdge,
				[StringValue("Both Edges")]
				BothEdges
			}


			public TimerCounter(PlchipDevice plchipDevice)
				: base(plchipDevice)
			{
			}

			internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
			{

				if(plchipDevice.ClassBus == "Internal")
				{
					Forms.InternalTimerCounterPropertiesForm itcf = new PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.InternalTimerCounterPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
					if(itcf.ShowDialog() == DialogResult.OK)
						return true;
				}
				return false;

			}

			/// <summary>
			/// Unlike the PWM removal, only the channels are checked, not the parent device. If the
			/// "Channels" entry is missing, the list is empty, so the check passes and nothing is
			/// deleted.
			/// </summary>
			internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
			{

				System.Drawing.Point p = new System.Drawing.Point();
				PlchipDevices pcip = new PlchipDevices();
				if(targetFunctionInfo.DeviceSettings.ContainsKey("TimerCounter"))
					if(targetFunctionInfo.DeviceSettings["TimerCounter"].ContainsKey("Channels"))
						pcip.Parse(null, targetFunctionInfo.DeviceSettings["TimerCounter"]["Channels"], plchipConfig.selectedPlchipDevices);

				if(checkOkDeleteOnly)
				{
					foreach(PlchipDevice pd in pcip.Values)
					{
						if(LdObjInterface.IsDeviceUsed(targetFunctionInfo, (uint)TargetTypes.PLCHIP_PXX.TIMERCOUNTER_CHANNEL, pd.Name, ref p) == 1)
						{
							MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})",
							p.X, p.Y, pd.Name));
							return false;
						}
					}
				}
				else
					while(pcip.Count > 0)
						pcip.Delete(targetFunctionInfo, plchipConfig, pcip.Values[0].Name);


				return true;
			}
		}
	}
}
