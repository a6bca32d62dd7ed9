/*
 * Tracks which devices of one Plchip are selected for a target and which pins they occupy.
 * Selecting a device checks its pins against plchipUsedPins, records it in selectedPlchipDevices,
 * marks each pin used and creates verifier variables through LDData. Removing a device runs the
 * checks first and only then deletes device entries, variables, used pins and the selection. The
 * query methods fill WinForms combo boxes or return pin data from the selected set, with
 * inUseDevices deciding which non-shared devices are still offered as buses.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
  using Telvotec.LDDLL;
  using LDVerify;

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;

  public class _PlchipConfig
  {
    public static ILdObjInterface iLdObjInterface;

    internal Plchip plchip;
    internal PlchipDevices selectedPlchipDevices;
    internal PlchipDevices inUseDevices;
    internal PlchipUsedPins plchipUsedPins;

    internal _PlchipConfig(Plchip plchip)
    {
      this.plchip = plchip;

      selectedPlchipDevices = new PlchipDevices();
      inUseDevices = new PlchipDevices();

      plchipUsedPins = new PlchipUsedPins();
    }

    /// <summary>
    /// Shares the other config's collections rather than copying them, so selections made through
    /// either object are seen by both.
    /// </summary>
    internal _PlchipConfig(_PlchipConfig plchipConfig)
    {
      plchip = plchipConfig.plchip;
      selectedPlchipDevices = plchipConfig.selectedPlchipDevices;
      inUseDevices = plchipConfig.inUseDevices;
      plchipUsedPins = plchipConfig.plchipUsedPins;
    }

    ~_PlchipConfig()
    {
      plchip = null;

      if (selectedPlchipDevices != null)
      {
        selectedPlchipDevices = null;
      }

      if (plchipUsedPins != null)
      {
        plchipUsedPins = null;
      }
    }

    #region DEVICES

    /// <summary>
    /// Compares each pin's Pin1 against the used-pin keys. AddSelectedDevice fills those keys from
    /// the pin list's keys, which are Pin1 values when loaded by PlchipPins.Load.
    /// </summary>
    internal bool IsDevicePinsUsed(PlchipDevice plchipDevice)
    {
      if (plchipDevice.plchipPins == null)
      {
        return false;
      }

      for (Int32 i = 0; i < plchipDevice.plchipPins.Count; ++i)
      {
        if (plchipUsedPins.ContainsKey(plchipDevice.plchipPins.Values[i].Pin1))
        {
          return true;
        }
      }

      return false;
    }

    internal bool IsDeviceSelected(String deviceName)
    {
      return selectedPlchipDevices.ContainsKey(deviceName);
    }

    internal bool IsDeviceClassNameSelected(String className)
    {
      for (Int32 i = 0; i < selectedPlchipDevices.Count; ++i)
      {
        if (selectedPlchipDevices.Values[i].ClassName == className)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// With fMatchExact the only possible hit is deviceName itself. Otherwise every selected name
    /// starting with deviceName is added, so an empty deviceName adds all of them. Items are
    /// appended to whatever the combo box already holds.
    /// </summary>
    public void GetSelectedDevices(ComboBox comboBox, String deviceName, Boolean fMatchExact)
    {
      var v = selectedPlchipDevices.Keys.Where(delegate(String dev)
      {
        if (fMatchExact && dev == deviceName)
        {
          return true;
        }
        else
        {
          if (!fMatchExact)
          {
            return dev.StartsWith(deviceName);
          }
        }

        return false;
      });

      if (v.Count() > 0)
      {
        comboBox.Items.AddRange(v.ToArray());
      }
    }

    public void GetSelectedDevices_ByClassName(ComboBox comboBox, String className)
    {
      var v = selectedPlchipDevices.Values.Where(delegate(PlchipDevice dev)
      {
        return (dev.ClassName == className);
      });

      if (v.Count() > 0)
      {
        foreach (PlchipDevice plchipDevice in v)
        {
          comboBox.Items.Add(plchipDevice.Name);
        }
      }
    }

    /// <summary>
    /// Checks selection by name but reads the device from the chip's supported list. Returns Pin1,
    /// Pin2 and Pin3 of the pin with the lowest key, since the pin list is sorted; e.g. a first pin
    /// read from "12,3" yields {12, 3, 0}. Returns false with pins null when the device has no
    /// pins.
    /// </summary>
    internal Boolean GetSelectedDevicePins(String deviceName, out Int32[] pins)
    {
      pins = null;

      if (!IsDeviceSelected(deviceName))
      {
        return false;
      }

      PlchipDevice plchipDevice = plchip.supportedPlchipDevices[deviceName];

      if ((plchipDevice.plchipPins != null) &&
          (plchipDevice.plchipPins.Count > 0))
      {
        Int32[] pinsLocal = new Int32[3] 
        {
          plchipDevice.plchipPins.Values[0].Pin1,
          plchipDevice.plchipPins.Values[0].Pin2,
          plchipDevice.plchipPins.Values[0].Pin3
        };

        pins = pinsLocal;

        return true;
      }

      return false;
    }

    /// <summary>
    /// Offers a device only if it is displayed, its ClassName equals busName, and it is either
    /// shared or not yet in inUseDevices.
    /// </summary>
    internal void GetSelectedBus(String busName, ComboBox comboBox)
    {
      var v = selectedPlchipDevices.Where(delegate(KeyValuePair<String, PlchipDevice> dev) 
      {
        return (
          (dev.Value.Display && 
          (dev.Value.Shared ||
        ((!dev.Value.Shared) && (!inUseDevices.ContainsKey(dev.Key))))) &&
        (dev.Value.ClassName == busName));
      });

      foreach (var kvp in v)
      {
        comboBox.Items.Add(kvp.Value.Name);
      }
    }

    /// <summary>
    /// Refuses the device if any of its pins is already taken. Adding a name that is already
    /// selected makes the underlying SortedList.Add throw.
    /// </summary>
    internal Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, enumVariableType varType)
    {
      if (IsDevicePinsUsed(plchipDevice))
      {
        return false;
      }

      selectedPlchipDevices.Add(plchipDevice.Name, plchipDevice);

      // ADD PLCHIP PIN VARIABLES
      if (plchipDevice.plchipPins != null)
      {
        // Each pin is marked used under its pin-list key. Variables are made only when a target
        // function is given and the device's VarType is not none.
        for (Int32 i = 0; i < plchipDevice.plchipPins.Count; ++i)
        {
          plchipUsedPins.Add(plchipDevice.plchipPins.Keys[i], new PlchipUsedPin(plchipDevice, plchipDevice.plchipPins.Values[i]));

          if (targetFunctionInfo != null)
          {
            // add verifier variables
            if (targetFunctionInfo != null && plchipDevice.VarType != enumVariableAttribute.enumVarAtt_none)
            {
              // A multi-pin device gets one variable per pin, named after the pin; a single-pin
              // device gets one variable named after the device.
              if (plchipDevice.plchipPins.Count > 1)
              {
                LDData.VarDef_Add(targetFunctionInfo, plchipDevice.plchipPins.Values[i].Name, plchipDevice.VarType, varType);
              }
              else
              {
                // adjust varType
                if ((plchipDevice.plchipPins.Count == 1) && 
                     (varType == enumVariableType.enumVarType_variable) && (plchipDevice.VarType == enumVariableAttribute.enumVarAtt_readWrite))
                {
                  // For a single-pin read/write device requested as a plain variable, the pin's
                  // IODir narrows the type: OUTPUT gives write, INPUT gives read, and any other
                  // value keeps variable.
                  if (plchipDevice.plchipPins.Values[0].IODir == "OUTPUT")
                  {
                    varType = enumVariableType.enumVarType_write;
                  }
                  else if (plchipDevice.plchipPins.Values[0].IODir == "INPUT")
                  {
                    varType = enumVariableType.enumVarType_read;
                  }
                }

                LDData.VarDef_Add(targetFunctionInfo, plchipDevice.Name, plchipDevice.VarType, varType);
              }
            }
          }
        }
      }

      return true;
    }

    internal Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, String deviceName, enumVariableType varType)
    {
      if (plchipUsedPins == null)
      {
        plchipUsedPins = new PlchipUsedPins();
      }

      // Returns false for a name the chip does not support; otherwise returns the result of the
      // device overload.
      if (!plchip.supportedPlchipDevices.ContainsKey(deviceName))
      {
        return false;
      }

      return AddSelectedDevice(targetFunctionInfo, plchip.supportedPlchipDevices[deviceName], varType);
    }

    /// <summary>
    /// With checkNotUsedOnly true nothing is changed: it only reports false, after a message box,
    /// if a variable of a pin with an IODir is still used. Otherwise it deletes those variables and
    /// frees every pin. It stops at the first used variable with earlier pins already freed, which
    /// is why RemoveSelectedDevice runs the check pass first.
    /// </summary>
    private Boolean DeleteVarDefs(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, bool checkNotUsedOnly)
    {
      if (plchipDevice.plchipPins != null)
      {
        for (Int32 i = 0; i < plchipDevice.plchipPins.Count; ++i)
        {
          // delete ioVarDefs
          if (targetFunctionInfo != null &&
              targetFunctionInfo != null &&
              !String.IsNullOrEmpty(plchipDevice.plchipPins.Values[i].IODir))
          {
            String ioVarDef = null;

            VarDef varDef;

            // Variables are looked up by the names AddSelectedDevice gave them: the pin name for
            // multi-pin devices, the device name otherwise.
            if (plchipDevice.plchipPins.Count > 1)
            {
              varDef = LDData.VarDef_FindIONum(targetFunctionInfo, plchipDevice.plchipPins.Values[i].Name);
            }
            else
            {
              varDef = LDData.VarDef_FindIONum(targetFunctionInfo, plchipDevice.Name);
            }

            if (varDef != null)
            {
              ioVarDef = varDef.sName;
            }

            // is var def use?
            if (LDData.VarDef_IsVarDefUsed(targetFunctionInfo, ioVarDef))
            {
              MessageBox.Show(String.Format("ERROR {0} is used and can not be deleted", ioVarDef));

              return false;
            }

            if (!checkNotUsedOnly)
            {
              LDData.VarDef_Delete(targetFunctionInfo, ioVarDef);
            }
          }

          // Pins are freed even when they have no IODir and so no variable.
          if (!checkNotUsedOnly)
          {
            plchipUsedPins.Remove(plchipDevice.plchipPins.Keys[i]);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// With checkOkDeleteOnly true both checks run, and true means the device could be removed;
    /// nothing is changed.
    /// </summary>
    internal Boolean RemoveSelectedDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
    {
      Boolean fOk = false;

      // these steps are ones that actually have 
      // VarDef's created and registered for the
      // target function.
      //
      // if it is being deleted these steps MUST 
      // succeed in order to remove the plchipDevice
      // from the selectedPlchipDevices.
      //
      // otherwise we will leave a dangling device
      // with VarDef's that will be invalid
      //

      // are the device var defs still being used?
      if (!DeleteVarDefs(targetFunctionInfo, plchipDevice, true))
      {
        return false;
      }

      // first, delete devices
      if (!DeviceTypeList.RemoveDevice(targetFunctionInfo, this, plchipDevice, true))
      {
        return false;
      }

      fOk = true;

      if (!checkOkDeleteOnly)
      {
        // The single & does not short-circuit, so every removal step runs even after an earlier
        // one reports false. The result is true only if all steps succeeded.
        fOk = fOk & DeviceTypeList.RemoveDevice(targetFunctionInfo, this, plchipDevice, false);
      }

      // second delete device's var defs 
      if (!checkOkDeleteOnly)
      {
        fOk = fOk & DeleteVarDefs(targetFunctionInfo, plchipDevice, false);
        // Remove returns false if the name was not in the selection.
        fOk = fOk & selectedPlchipDevices.Remove(plchipDevice.Name);
      }

      return fOk;
    }

    /// <summary>
    /// Returns false when the name is not selected; otherwise performs the full removal, not just
    /// the check.
    /// </summary>
    internal Boolean RemoveSelectedDevice(TargetFunctionInfo targetFunctionInfo, String deviceName)
    {
      if (selectedPlchipDevices.ContainsKey(deviceName))
      {
        PlchipDevice plchipDevice = selectedPlchipDevices[deviceName];

        return RemoveSelectedDevice(targetFunctionInfo, plchipDevice, false);
      }

      return false;
    }

    /// <summary>
    /// varDef.sIONum is used as the device name. With deleteVarDef the full removal runs first and
    /// its result is ignored. If the device is still selected afterwards, it is dropped from the
    /// selection without touching variables. A device with no pin list makes this step throw, and
    /// the method then returns false.
    /// </summary>
    internal Boolean RemoveGpioDevice(TargetFunctionInfo targetFunctionInfo, VarDef varDef, Boolean deleteVarDef)
    {
      if (deleteVarDef)
      {
        RemoveSelectedDevice(targetFunctionInfo, varDef.sIONum);
      }

      // remove from used pins
      if (selectedPlchipDevices.ContainsKey(varDef.sIONum))
      {
        try
        {
          PlchipDevice plchipDevice = selectedPlchipDevices[varDef.sIONum];

          // Takes the first pin by position and removes it by its first pin number.
          plchipUsedPins.Remove(plchipDevice.plchipPins.Values[0].Pin1);

          selectedPlchipDevices.Remove(varDef.sIONum);
        }
        catch (Exception)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns the pin name only for a selected device with exactly one pin; returns null for
    /// unknown names.
    /// </summary>
    public String GetDevicePinName(String device)
    {
      if (selectedPlchipDevices.ContainsKey(device) && selectedPlchipDevices[device].plchipPins.Count == 1)
      {
        return selectedPlchipDevices[device].plchipPins.Values[0].Name;
      }
      else
      {
        return null;
      }
    }
    #endregion
  }
}
