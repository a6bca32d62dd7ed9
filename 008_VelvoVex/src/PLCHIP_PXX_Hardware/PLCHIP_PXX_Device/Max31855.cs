/*
 * Sets up MAX31855 readers on SPI buses and generates their C code; the generated read call
 * returns degrees C. Each reader is named by an SPI number and a chip-select pin, taken from the
 * second and third '_' parts of a setting key. Loading parses the "Options" string into these
 * keys, and for each one selects a GPIO output and allocates an analog input variable. Code
 * generation then works from the same keys: WriteGlobalVarDefs emits one sspDevCfg constant per
 * key, ReadAllInputs emits one LD_Max31855_ReadDegC call per reader that refers to that constant
 * through the same spi_cs suffix, and stop code closes the device handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using LDVerify.Compile;

using Telvotec.Collections;
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class MAX31855 : Device 
    {
        public MAX31855(PlchipDevice plchipDevice):base(plchipDevice)
        {
        }

        /// <summary>
        /// Joins the second and third '_' parts of each key, so key "a_1_12" gives "1_12". The
        /// array has one entry per key, in key order. A key with fewer than three parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string[] GetPortCsPrefixes(DeviceSetting deviceSetting)
        {
            string[] csNames;
            string []result = new string [deviceSetting.Keys.Count ];
            int i = 0;
            foreach(string key in deviceSetting.Keys)
            {
                csNames = key.Split('_');
                result [i++] = csNames[1] + "_" + csNames[2];
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the list dialog closes with OK; every device is listed because
        /// ShowDevicesWhere accepts all.
        /// </summary>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.SPIDeviceListPropertiesForm propertiesForm = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.SPIDeviceListPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);

            propertiesForm.AddListViewColumn("Variable", 180);
            
            propertiesForm.ShowDevicesWhere = (d) => true;
            propertiesForm.ShowDevicesItem = (item, prefix)=>
                {
                    string value;
                    // The Var column is filled only when GetSetting finds a value for the row's
                    // prefix; otherwise the row gets no second sub-item.
                    if (Device.GetSetting(deviceSetting, plchipDevice, prefix, "Var", out value))
                        item.SubItems.Add(value);
                };
            // Remove and Properties both treat the row's first two sub-item texts as the pair that
            // identifies the reader.
            propertiesForm.RemoveDevice  = item=>Forms.Max31855PropertiesForm.RemoveDevice (targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, item.SubItems[0].Text ,item.SubItems[1].Text, false );
            propertiesForm.AddClick = ()=>
                {
                    // Add opens the form with null for both identifying texts; Properties passes
                    // the selected row's texts.
                    Forms.Max31855PropertiesForm dlg = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.Max31855PropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, null, null); 
                    dlg.ShowDialog();
                };
            
            propertiesForm.PropertiesClick = item=>
                {
                    Forms.Max31855PropertiesForm dlg = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.Max31855PropertiesForm( targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, item.SubItems [0].Text, item.SubItems [1].Text ); 
                    dlg.ShowDialog();
                };
            
            if (propertiesForm.ShowDialog() == DialogResult.OK)
                return true;  
            return false;
        }

        /// <summary>
        /// Initialize PLCHIP XML device
        /// </summary>
        /// <param name="targetFunctionInfo">the object of ezLadder object calling </param>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            // Options is a comma-separated list of name=value pairs. For example, "x_1_12=Temp1"
            // gives spi "1", cs "12", selects GPIO12, and allocates Temp1 on io TC_1_12.
            string opts = dictOpt["Options"];
            string[] optArr = opts.Split(',');
            
            // The query is lazy and runs inside the foreach. An entry without '=', or with a name
            // of fewer than three '_' parts, throws IndexOutOfRangeException there.
            var tcSettings = from opt in optArr
                             let optPair = opt.Split('=')
                             let optName = optPair[0].Trim()
                             let optValue = optPair[1].Trim()
                             let nameParts = optName.Split('_')
                             let spi = nameParts[1]
                             let cs = nameParts[2]
                             select new { Name = optName, Value = optValue, spi = spi, cs = cs };

            foreach(var row in tcSettings)
            {
                string varName;
                plchipConfig.AddSelectedDevice("GPIO" + row.cs,enumVariableTypes.Output,true );
                varName = string.Format("TC_{0}_{1}", row.spi, row.cs);
                
                    plchipConfig.AddPlchipVariableAddList (new PlchipConfigVariables()
                    {
                        VariableName= row.Value,
                        ioNum = varName,
                        VariableAttribute=enumVariableAttributes.Allocate,
                        VariableType=(enumVariableTypes.Analog | enumVariableTypes.Input)
                    });                                                                            

                    // The full option name becomes the key that GetPortCsPrefixes and
                    // WriteGlobalVarDefs later split.
                    deviceSetting[row.Name] = row.Value;
            }
            return true;
        }

        public override bool ReadAllInputs (GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {  
            DeviceSetting devSetting;
            String strDeviceVariableName;
            string [] csPrefixes;
            bool returnValue = true;

            // Off the SPI bus, nothing is emitted and the method returns true.
            if (plchipDevice.ClassBus == "SPI")
            {
                devSetting = generateTargetCode.DeviceSettings[Name];
                csPrefixes = GetPortCsPrefixes( devSetting);
                if (csPrefixes != null)
                {
                    foreach(string port in csPrefixes)
                    {
                        string buses_csPrefix ;
                        string ladderVariableName;

                        buses_csPrefix = port + "_";
                        // port + "_" is the prefix used to find this reader's Var setting. Readers
                        // without one are skipped without a log entry.
                        if (GetSetting (devSetting , plchipDevice, buses_csPrefix, "Var", out strDeviceVariableName ))
                        {
                            // A missing ladder variable is logged and makes the result false, but
                            // the loop goes on, so every missing variable is reported in one pass.
                            if ((ladderVariableName = generateTargetCode.GetVariableName(strDeviceVariableName)) == null)
                            {
                                generateTargetCode.WriteLogOut (string.Format ("ERROR Variable {0} for device {1} not found, verify project settings."
                                                    , strDeviceVariableName, Name));
                                returnValue = false;
                            }
                            else
                            {
                                // The sspDevCfg_{driver}_{spi}_{cs} name must match the constant
                                // that WriteGlobalVarDefs emits for the same key; index selects
                                // this device's slot in fdDevices.
                                generateTargetCode.Write(string.Format("LD_Max31855_ReadDegC(fdDevices[{0}], &sspDevCfg_{3}_{1}, &{2});", index, port, ladderVariableName, this.plchipDevice.ClassDriver));
                            }
                        }
                    }
                }
            }

            return returnValue;
        }
        
        internal override bool WriteGlobalVarDefs (GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            uint FIO, dataPinNum;
            string code;

            if (base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index) != true)
                return false;
            DeviceSetting deviceSetting = generateTargetCode.DeviceSettings[plchipDevice.Name];
            
            Dictionary<string,string>.KeyCollection spiCsKeys = deviceSetting.Keys;
            string [] keys;
            foreach( string port in spiCsKeys)
            {
                keys = port.Split ('_');
                

                // If the cs part does not parse, TryParse leaves dataPinNum at 0, so the entry
                // points at GPIO block 0, bit 0.
                uint.TryParse(keys[2], out dataPinNum);
                // Pins come in GPIO blocks of 32. Pin 37 gives block 37/32 = 1, so FIO = GpioBase
                // + GpioSize, and the mask becomes 1 << 5 = 0x20.
                FIO = deviceTypeList.plchipConfig.plchip.GpioBase + deviceTypeList.plchipConfig.plchip.GpioSize * (dataPinNum / 32);
                dataPinNum = 1u << (int)(dataPinNum % 32);
                 // The doubled braces emit literal C braces, and FIO and the mask are written in
                 // hex.
                 code = string.Format("const stSspDeviceConfig sspDevCfg_{4}_{0}_{1} = {{ &FD_SPI{0}, 0x{2:X}, 0x{3:X} }};" , keys[1], keys[2], FIO, dataPinNum,this.plchipDevice.ClassDriver);
                generateTargetCode.Write(code);
            }
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            // Stop and reset close this device's driver handle at fdDevices[index].
            generateTargetCode.Write(string.Format("DrvApiClose(fdDevices[{0}]);", index));
            return true;
        }


    }
}
