/*
 * Device type for J1939. It adds only a static helper that shows J1939PropertiesForm modally; all
 * code generation is inherited from Device.
 */
using Telvotec.LDDLL;
using LDVerify.Compile;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;


namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device 
{
	/// <summary>
	/// Summary description for J1939.
	/// </summary>
	internal class J1939 : Device
	{
		#region Public Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plchipDevice"></param>
		public J1939( PlchipDevice plchipDevice) : base( plchipDevice)
		{
		}
#endregion

#region Internal static methods
		/// <summary>
		/// Returns true only when ShowDialog gives OK; Cancel or closing the window gives false.
		/// </summary>
		internal static bool DisplayProperties( TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
		{
			J1939PropertiesForm j1939PropertiesForm = new J1939PropertiesForm( plchipConfig, deviceSetting, plchipDevice);
			if( j1939PropertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return true;
			}
			return false;
		}
#endregion
	}
}
