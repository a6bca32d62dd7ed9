/*
 * Builds, from a target XML element, a three-level model of expansion connectors and the boards
 * that can be fitted to them, and applies a chosen board's GPIO and devices to a _PlchipConfig.
 * PLCHIP_PXX_TargetExpansion.Update records the part number and, the first time one is given,
 * loads each connector, which in turn loads each board element beneath it and adds a placeholder
 * "None" board. A PartNumbers attribute limits a connector or board to the listed part numbers;
 * when it is absent the item fits any part number. When the part number changes, Update removes
 * and deselects any selected board that no longer fits, and AreExpansionBoardsValid reports those
 * items without changing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets
{
    /// <summary>
    /// One board choice for a connector, built from XML by Load or as the empty "None" choice by
    /// CreateNone; AddBoard and RemoveBoard push its GPIO and devices into, or pull them out of,
    /// the configuration.
    /// </summary>
    class PLCHIP_PXX_TargetExpansionBoard
    {
        /// <summary>
        /// Owning connector; CurrentSupportedExpansionBoards follows Parent.Parent to reach the
        /// expansion's part number.
        /// </summary>
        internal readonly PLCHIP_PXX_TargetExpansionConnector Parent;
        string name;
        string description;
        /// <summary>
        /// Null means the board fits any part number; otherwise the attribute is split on commas
        /// only, so "P1,P2" gives the two entries "P1" and "P2", each compared exactly.
        /// </summary>
        string[] partNumbers;

        internal PLCHIP_PXX_TargetExpansionBoard(PLCHIP_PXX_TargetExpansionConnector parent)
        {
            this.Parent = parent;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        internal string[] PartNumbers
        {
            get
            {
                return partNumbers;
            }
        }

        public TargetSupportedGPIOList GPIO { get; protected set; }
        /// <summary>
        /// Filled from the first Devices element; these are the devices AddBoard selects and
        /// RemoveBoard deselects.
        /// </summary>
        public TargetSupportedDevices TargetDevices { get; protected set; }
        /// <summary>
        /// Filled from the first SupportedDevices element; nothing in this file adds or removes
        /// these.
        /// </summary>
        public TargetSupportedDevices TargetSupportedDevices { get; protected set; }
        /// <summary>
        /// Board XML kept by Load so AddDevicesToSelected can find each Device element's settings
        /// again; stays null for the None board.
        /// </summary>
        XElement xElement;

        /// <summary>
        /// Returns null when the element has no Name attribute, so the connector skips it.
        /// Descendants searches the whole subtree, so the first GPIO, Devices or SupportedDevices
        /// element at any depth is used, and a section that is absent leaves its property null.
        /// </summary>
        internal static PLCHIP_PXX_TargetExpansionBoard Load(PLCHIP_PXX_TargetExpansionConnector parent, TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, XElement expBrd)
        {
            var name = expBrd.Attributes().Where(a => { return a.Name == "Name"; }).Select(a => a.Value).FirstOrDefault();
            var description = expBrd.Attributes().Where(a => { return a.Name == "Description"; }).Select(a => a.Value).FirstOrDefault();
            var partNumbers = expBrd.Attributes().Where(a => { return a.Name == "PartNumbers"; }).Select(a => a.Value).FirstOrDefault();

            if (name == null)
            {
                return null;
            }

            var ret = new PLCHIP_PXX_TargetExpansionBoard(parent) { name = name, description = description, partNumbers = partNumbers != null ? partNumbers.Split(',') : null };

            var gpioElement = expBrd.Descendants(PLCHIP_PXX_Target.ns + "GPIO").Select(a => a).FirstOrDefault();
            if (gpioElement != null)
            {
                ret.GPIO = PLCHIP_PXX_Target.LoadTargetGPIO(plchipConfig, gpioElement);
            }

            var devicesElements = expBrd.Descendants(PLCHIP_PXX_Target.ns + "Devices").Select(a => a).FirstOrDefault();
            if (devicesElements != null)
            {
                ret.TargetDevices = new Telvotec.EZLadder.Framework.Targets.TargetSupportedDevices();
                PLCHIP_PXX_Target.LoadTargetSupportedDevices(plchipConfig, devicesElements, ret.TargetDevices);
            }

            var devicesSupportedElements = expBrd.Descendants(PLCHIP_PXX_Target.ns + "SupportedDevices").Select(a => a).FirstOrDefault();
            if (devicesSupportedElements != null)
            {
                ret.TargetSupportedDevices = new Telvotec.EZLadder.Framework.Targets.TargetSupportedDevices();
                PLCHIP_PXX_Target.LoadTargetSupportedDevices(plchipConfig, devicesSupportedElements, ret.TargetSupportedDevices);
            }

            ret.xElement = expBrd;
            return ret;
        }

        /// <summary>
        /// The placeholder board: with no GPIO, devices or part numbers it fits every part number,
        /// and AddBoard and RemoveBoard do nothing for it.
        /// </summary>
        internal static PLCHIP_PXX_TargetExpansionBoard CreateNone(PLCHIP_PXX_TargetExpansionConnector parent)
        {
            return new PLCHIP_PXX_TargetExpansionBoard(parent) { name = "None", description = "No Expansion Board" };
        }

        /// <summary>
        /// For each device key in TargetDevices, finds the Device element whose Name equals the
        /// key, looks up the matching supported device, and loads that element's settings into the
        /// board's settings dictionary for the device; only when that load returns true is the
        /// device added to the selected devices. Keys with no matching element are skipped.
        /// </summary>
        private void AddDevicesToSelected(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            var devicesElements = xElement.Descendants(PLCHIP_PXX_Target.ns + "Devices").Select(a => a).FirstOrDefault();
            if (devicesElements != null)
            {
                foreach (var dev in TargetDevices)
                {
                    var devEl = devicesElements.Descendants(PLCHIP_PXX_Target.ns + "Device").Where(ed =>
                    {
                        if (ed.Attribute("Name") != null)
                        {
                            var devName = ed.Attribute("Name").Value;
                            return devName == dev.Key;
                        }
                        else
                            return false;
                    }).FirstOrDefault();

                    if (devEl != null)
                    {
                        var selectedDev = plchipConfig.plchip.SupportedPlchipDevices[dev.Key];

                        if (DeviceTypeList.PlchipTargetLoadDeviceSettings(targetFunctionInfo, plchipConfig, selectedDev, devEl, TargetDevices.GetDictionary(selectedDev.Name)))
                        {
                            plchipConfig.AddSelectedDevice(null, selectedDev, enumVariableTypes.None);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deselects each device listed in TargetDevices by its key; unlike the add path, it does
        /// not consult the XML.
        /// </summary>
        private void RemoveDevicesFromSelected(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            foreach (var dev in TargetDevices)
            {
                plchipConfig.RemoveSelectedDevice(targetFunctionInfo, dev.Key);
            }
        }

        /// <summary>
        /// Parses the current setting string for this group (Inputs or Outputs) against the
        /// selected devices, deselects each pin the board defines for that group, drops from the
        /// parsed list each one whose deselection succeeded, and writes the list back as a string.
        /// A group missing from the board's GPIO leaves the setting untouched; a group missing from
        /// devSet starts from an empty list and is then written.
        /// </summary>
        private void RemoveGPIO(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, TargetSupportedGPIOList gpio, DeviceSetting devSet, string type)
        {
            if (!gpio.ContainsKey(type))
                return;

            PlchipDevices plchipDevs = new PlchipDevices();

            if (devSet.ContainsKey(type))
            {
                plchipDevs.Parse(null, devSet[type], plchipConfig.selectedPlchipDevices);
            }

            var inputs = gpio[type];
            foreach (var i in inputs)
            {
                if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, i.Key))
                {
                    plchipDevs.Remove(i.Key);
                }
            }
            devSet[type] = plchipDevs.ToString();
        }

        /// <summary>
        /// Applies the board: default GPIO entries are set up only for the Inputs and Outputs
        /// groups the board defines, then its devices are selected.
        /// </summary>
        internal void AddBoard(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            if (GPIO != null)
            {
                var props = targetFunctionInfo.DeviceSettings.GetProperties("GPIO");
                if (GPIO.ContainsKey("Inputs"))
                {
                    PLCHIP_PXX_Target.InitDefaultTargetGPIO(targetFunctionInfo, plchipConfig, GPIO, props, "Inputs", enumVariableTypes.Input);
                }
                if (GPIO.ContainsKey("Outputs"))
                {
                    PLCHIP_PXX_Target.InitDefaultTargetGPIO(targetFunctionInfo, plchipConfig, GPIO, props, "Outputs", enumVariableTypes.Output);
                }
            }

            if (TargetDevices != null)
            {
                AddDevicesToSelected(targetFunctionInfo, plchipConfig);
            }
        }

        /// <summary>
        /// Undoes AddBoard; RemoveGPIO checks for each group itself, so both groups are passed
        /// unconditionally.
        /// </summary>
        internal void RemoveBoard(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            if (GPIO != null)
            {
                var props = targetFunctionInfo.DeviceSettings.GetProperties("GPIO");
                RemoveGPIO(targetFunctionInfo, plchipConfig, GPIO, props, "Inputs");
                RemoveGPIO(targetFunctionInfo, plchipConfig, GPIO, props, "Outputs");
            }

            if (TargetDevices != null)
            {
                RemoveDevicesFromSelected(targetFunctionInfo, plchipConfig);
            }
        }
    }

    /// <summary>
    /// One connector on the target and the boards that fit it; SelectedExpansionBoardName holds the
    /// current choice as a key into SupportedExpansionBoards.
    /// </summary>
    class PLCHIP_PXX_TargetExpansionConnector
    {
        internal readonly PLCHIP_PXX_TargetExpansion Parent;
        string name;
        string description;
        string[] partNumbers;
        /// <summary>
        /// Starts with the "None" board, followed by each loaded board keyed by its Name.
        /// </summary>
        Dictionary<string, PLCHIP_PXX_TargetExpansionBoard> supportedExpansionBoards;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        internal string[] PartNumbers
        {
            get
            {
                return partNumbers;
            }
        }

        public Dictionary<string, PLCHIP_PXX_TargetExpansionBoard> SupportedExpansionBoards
        {
            get
            {
                return supportedExpansionBoards;
            }
        }

        /// <summary>
        /// Builds a new dictionary on each read; the None board has no part numbers, so it is
        /// always kept.
        /// </summary>
        public Dictionary<string, PLCHIP_PXX_TargetExpansionBoard> CurrentSupportedExpansionBoards
        {
            get
            {
                // This filters on the expansion's current part number.
                return supportedExpansionBoards.Where(e => e.Value.PartNumbers == null || e.Value.PartNumbers.Contains(e.Value.Parent.Parent.PartNumber)).ToDictionary(e => e.Key, e => e.Value);
            }
        }

        public IList<string> CurrentSupportedExpansionBoardNames
        {
            get
            {
                return CurrentSupportedExpansionBoards.Keys.ToList();
            }
        }

        /// <summary>
        /// Starts as "None"; LoadTargetExpansionConnector may replace it with a saved value, which
        /// is not checked against the board keys here.
        /// </summary>
        public string SelectedExpansionBoardName { get; set; }

        public PLCHIP_PXX_TargetExpansionConnector(PLCHIP_PXX_TargetExpansion parent)
        {
            this.Parent = parent;
            this.SelectedExpansionBoardName = "None";
        }

        /// <summary>
        /// Returns null when the element has no Name or none of its child elements yields a board,
        /// so a connector is only kept if at least one board loaded. Dictionary.Add throws on a
        /// repeated board name, including a board named "None", which clashes with the placeholder.
        /// </summary>
        internal static PLCHIP_PXX_TargetExpansionConnector Load(PLCHIP_PXX_TargetExpansion parent, TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, XElement expBrd)
        {
            var name = expBrd.Attributes().Where(a => { return a.Name == "Name"; }).Select(a => a.Value).FirstOrDefault();
            var description = expBrd.Attributes().Where(a => { return a.Name == "Description"; }).Select(a => a.Value).FirstOrDefault();
            var partNumbers = expBrd.Attributes().Where(a => { return a.Name == "PartNumbers"; }).Select(a => a.Value).FirstOrDefault();

            if (name == null)
            {
                return null;
            }

            var ret = new PLCHIP_PXX_TargetExpansionConnector(parent) { name = name, description = description, partNumbers = partNumbers != null ? partNumbers.Split(',') : null };

            Dictionary<string, PLCHIP_PXX_TargetExpansionBoard> l = null;

            foreach (var e in expBrd.Elements())
            {
                PLCHIP_PXX_TargetExpansionBoard board;
                if ((board = PLCHIP_PXX_TargetExpansionBoard.Load(ret, targetFunctionInfo, plchipConfig, e)) != null)
                {
                    // The placeholder is added only when the first real board loads, so it is the
                    // first entry added.
                    if (l == null)
                    {
                        l = new Dictionary<string, PLCHIP_PXX_TargetExpansionBoard>();
                        l.Add("None", PLCHIP_PXX_TargetExpansionBoard.CreateNone(ret));
                    }
                    l.Add(board.Name, board);
                }
            }
            
            if (l == null)
                return null;

            ret.supportedExpansionBoards = l;
            return ret;
        }
    }

    /// <summary>
    /// Wraps the target's expansion XML; connectors are loaded lazily by Update and read by the
    /// members below.
    /// </summary>
    class PLCHIP_PXX_TargetExpansion
    {
        XElement expansion;
        Dictionary<string, PLCHIP_PXX_TargetExpansionConnector> supportedExpansion;
        /// <summary>
        /// Part number from the latest Update; null until Update is called with one.
        /// </summary>
        internal string PartNumber { get; private set; }

        /// <summary>
        /// Null until connectors are loaded; otherwise the connectors whose PartNumbers list is
        /// absent or contains PartNumber.
        /// </summary>
        internal IEnumerable<PLCHIP_PXX_TargetExpansionConnector> CurrentSupportedExpansion
        {
            get
            {
                if (supportedExpansion == null)
                    return null;
                return supportedExpansion.Where(e => e.Value.PartNumbers == null || e.Value.PartNumbers.Contains(PartNumber)).Select(e => e.Value);
            }
        }

        public PLCHIP_PXX_TargetExpansion(XElement expansion)
        {
            this.expansion = expansion;
        }

        /// <summary>
        /// Deselection runs before the new part number is stored because the test needs the old
        /// one; on the first call PartNumber is null, so nothing is deselected. For each connector
        /// with a real selection, the board is removed and the choice reset to "None" when the
        /// connector or the selected board lists part numbers that exclude the new one. Example:
        /// old P1, new P2, board PartNumbers "P1" gives RemoveBoard, then "None".
        /// </summary>
        internal void Update(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, string partNumber)
        {
            if (PartNumber != null && PartNumber != partNumber && supportedExpansion != null)
            {
                foreach (var exp in supportedExpansion.Values)
                {
                    if (exp.SelectedExpansionBoardName != "None")
                    {
                        var items = exp.SupportedExpansionBoards;
                        var board = items.Where(e => { return e.Key == exp.SelectedExpansionBoardName; }).Select(e => e.Value).FirstOrDefault();
                        if (exp.PartNumbers != null && !exp.PartNumbers.Contains(partNumber) || board != null && board.PartNumbers != null && !board.PartNumbers.Contains(partNumber))
                        {
                            if (board != null)
                                board.RemoveBoard(targetFunctionInfo, plchipConfig);
                            exp.SelectedExpansionBoardName = "None";
                        }
                    }
                }
            }
            PartNumber = partNumber;
            // Connectors load only once; a later part number change relies on the filtering
            // properties instead of reloading. If no connector loads, supportedExpansion stays
            // null and the next call with a part number tries again.
            if (partNumber != null && supportedExpansion == null)
            {
                foreach (var exp in expansion.Elements())
                {
                    LoadTargetExpansionConnector(targetFunctionInfo, plchipConfig, exp);
                }
            }
        }

        private void LoadTargetExpansionConnector(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, XElement exp)
        {
            var conn = PLCHIP_PXX_TargetExpansionConnector.Load(this, targetFunctionInfo, plchipConfig, exp);
            if (conn != null)
            {
                if (supportedExpansion == null)
                {
                    supportedExpansion = new Dictionary<string, PLCHIP_PXX_TargetExpansionConnector>();
                }
                // The saved board choice is read from the PLCHIP_PXX_TargetExpansion settings
                // group by connector name; when absent the connector keeps "None". Only the name
                // is restored here; AddBoard is not called.
                var settings = targetFunctionInfo.DeviceSettings.GetProperties("PLCHIP_PXX_TargetExpansion");
                string selectedBoard;
                if (settings != null && Device.GetSetting(settings, conn.Name, out selectedBoard))
                {
                    conn.SelectedExpansionBoardName = selectedBoard;
                }
                // Dictionary.Add throws if two connectors share a Name.
                supportedExpansion.Add(conn.Name, conn);
            }
        }

        /// <summary>
        /// Read-only counterpart of Update's check: call it with the new part number before Update,
        /// since once PartNumber equals it the check is skipped and true is returned. Connector
        /// descriptions and board names are collected separately, so one selection can add two
        /// entries; returns true when the list stays null.
        /// </summary>
        internal bool AreExpansionBoardsValid(string partNumber, out List<string> unsupportedItems)
        {
            unsupportedItems = null;
            
            if (PartNumber != null && PartNumber != partNumber && supportedExpansion != null)
            {
                foreach (var exp in supportedExpansion.Values)
                {
                    if (exp.SelectedExpansionBoardName != "None")
                    {
                        var items = exp.SupportedExpansionBoards;
                        var board = items.Where(e => { return e.Key == exp.SelectedExpansionBoardName; }).Select(e => e.Value).FirstOrDefault();
                        if (exp.PartNumbers != null && !exp.PartNumbers.Contains(partNumber))
                        {
                            if (unsupportedItems == null)
                                unsupportedItems = new List<string>();
                            unsupportedItems.Add(exp.Description);
                        }
                        if (board != null && board.PartNumbers != null && !board.PartNumbers.Contains(partNumber))
                        {
                            if (unsupportedItems == null)
                                unsupportedItems = new List<string>();
                            unsupportedItems.Add(board.Name);
                        }
                    }
                }
            }
            return unsupportedItems == null;
        }
    }
}
