/*
 * A sorted list of devices keyed by name, used both as a catalogue and as a selection. Parse
 * rebuilds entries from a comma-separated name string by copying matching devices out of an
 * existing selection, and ToString writes the names back in that form. The Add and Delete
 * overloads route through _PlchipConfig, so the config's selected devices and used pins change
 * together with this list.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
  using Telvotec.LDDLL;
  using LDVerify.Compile;

  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;

  internal class PlchipDevices : SortedList<String, PlchipDevice>
  {
    /// <summary>
    /// Empty or null input counts as success. Names are split on commas without trimming, so "A, B"
    /// looks up " B". Each missing name makes the result false and is reported to the code
    /// generator's log when one is given, otherwise in a message box. Exceptions, such as the one
    /// Add throws for a name listed twice, are swallowed and do not affect the result.
    /// </summary>
    internal Boolean Parse(GenerateCCode pGenerateTargetCode, String devices, PlchipDevices selectedPlchipDevices)
    {
      if (String.IsNullOrEmpty(devices))
      {
        return true;
      }

      Int32 i;
      Boolean fOk;
      String[] deviceNames;

      fOk = true;
      deviceNames = devices.Split(',');

      for (i = 0; i < deviceNames.Length; ++i)
      {
        try
        {
          if (selectedPlchipDevices.ContainsKey(deviceNames[i]))
          {
            Add(deviceNames[i], selectedPlchipDevices[deviceNames[i]]);
          }
          else
          {
            if (pGenerateTargetCode != null)
            {
              pGenerateTargetCode.WriteLogOut(String.Format("Device not found: {0}", deviceNames[i]));

              fOk = false;
            }
            else
            {
              MessageBox.Show(String.Format("Device not found: {0}", deviceNames[i]));

              fOk = false;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      return fOk;
    }

    /// <summary>
    /// Joins device names in sorted key order, e.g. keys B and A give "A,B"; an empty list gives an
    /// empty string.
    /// </summary>
    internal new String ToString()
    {
      String devices = "";

      for (Int32 i = 0; i < Count; ++i)
      {
        if (i > 0)
        {
          devices += ",";
        }

        devices += Values[i].Name;
      }

      return devices;
    }

    /// <summary>
    /// Keys the entry by the device's Name; Add throws if that name is already present.
    /// </summary>
    internal new void Add(PlchipDevice device)
    {
      this.Add(device.Name, device);
    }

    internal void Add(TargetFunctionInfo targetFunctionInfo, String [] devices, _PlchipConfig plchipConfig, enumVariableType varType)
    {
      for (Int32 i = 0; i < devices.Length; ++i)
      {
        // Names that are not in the chip's supported list are skipped without notice.
        if (plchipConfig.plchip.supportedPlchipDevices.ContainsKey(devices[i]))
        {
          PlchipDevice plchipDevice = plchipConfig.plchip.supportedPlchipDevices[devices[i]];

          // add device
          plchipConfig.AddSelectedDevice(targetFunctionInfo, plchipDevice, varType);

          Add(devices[i], plchipDevice);
        }
      }
    }

    internal void Delete(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, String device)
    {
      // also need to remove device from config
      if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, device))
      {
        this.Remove(device);
      }
    }

    /// <summary>
    /// With checkOkDeleteOnly true this only asks the config whether removal would succeed and
    /// leaves this list unchanged; the return value is that answer.
    /// </summary>
    internal Boolean Delete(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
    {
      // also need to remove device from config
      if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice, checkOkDeleteOnly))
      {
        if (!checkOkDeleteOnly)
        {
          this.Remove(plchipDevice.Name);
        }

        return true;
      }

      return false;
    }
  }
}
