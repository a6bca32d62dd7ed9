/*
 * Tells the ST compiler which target functions and device symbols exist for a configured PLCHIP
 * board, and writes the target call text for two variadic data-sending functions. The PlchipConfig
 * property must be set before InitTarget runs. InitTarget then reads the selected-device map, adds
 * an FD_ symbol for each bus or device whose name has no space, registers a set of general
 * functions, and adds each device group only when includeAll is true or the matching device key is
 * selected. Two of the registered functions carry FunctionGenerateCode_CoapSendData as their code
 * callback, so the generator calls back into this class when it emits them. That callback checks
 * argument count and types and writes a value count plus a name, tag and cast for each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ST_1131;
using ST_1131.Nodes;
using ST_1131.Visitor;
using Telvotec.LDDLL;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Generator;
using SymbolFunction = ST_1131.SymbolTable.SymbolFunction;
using SymbolStandardFunction = ST_1131.SymbolTable.SymbolStandardFunction;
using FunctionParamater = ST_1131.SymbolTable.FunctionParamater;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    /// <summary>
    /// Implements the generator's target interface for PLCHIP hardware. The variable list comes in
    /// through the constructor, while the device configuration is assigned later through
    /// PlchipConfig, so a freshly built instance has no configuration until a caller sets it.
    /// </summary>
    public class PlchipStTargetInformation : Generator.ITargetInformation
    {
        /// <summary>
        /// Device selection consulted by InitTarget and by the two selection helpers. It stays null
        /// until the property setter runs, and InitTarget returns false while it is null.
        /// </summary>
        private _PlchipConfig plchipConfig;
        /// <summary>
        /// Source for GetExternVarType; it may be null, in which case type lookups return null
        /// instead of throwing.
        /// </summary>
        private IVarDefList varDefList;

        /// <summary>
        /// Plain get/set with no validation. Setting it after InitTarget has run changes nothing
        /// already registered, because InitTarget reads the selection only while it runs.
        /// </summary>
        public _PlchipConfig PlchipConfig
        {
            get { return plchipConfig; }
            set { plchipConfig = value; }
        }

        /// <summary>
        /// Only stores the reference; no lookups happen here, so a null list is accepted and
        /// handled later in GetExternVarType.
        /// </summary>
        public PlchipStTargetInformation(IVarDefList varDefList)
        {
            this.varDefList = varDefList;
        }

        /// <summary>
        /// Matches by prefix rather than by full name, so one check covers numbered instances:
        /// selected keys "SPI0" or "SPI1" both satisfy prefix "SPI". The comparison is
        /// case-sensitive, so "spi0" would not match. It reads plchipConfig without a null check
        /// and relies on InitTarget having checked it first.
        /// </summary>
        private bool IsDevPreSelected(string prefix)
        {
            // Where/Count walks every key and only asks whether at least one matched. For keys
            // {"UART1", "LCD"} and prefix "UART" the count is 1, so the result is true.
            return (plchipConfig.selectedPlchipDevices.Keys.Where(d => d.StartsWith(prefix)).Count() > 0);
        }

        /// <summary>
        /// Exact, case-sensitive name match, used for device groups that have a single fixed key
        /// such as "LCD" or "Modbus Master". A key "LCD2" would not satisfy IsDevSelected("LCD").
        /// </summary>
        private bool IsDevSelected(string name)
        {
            // Counts keys equal to name; with unique map keys this is 0 or 1, and any count above
            // 0 yields true.
            return (plchipConfig.selectedPlchipDevices.Keys.Where(d => d == name).Count() > 0);
        }

        /// <summary>
        /// Fills the generator's symbol tables for this target. When includeAll is true, every
        /// device group is registered whatever is selected, because includeAll is tested before the
        /// selection helpers and short-circuits them. Returns false only when no configuration has
        /// been assigned.
        /// </summary>
        public bool InitTarget(Generator generator, object ldData, bool includeAll)
        {
            // Guard placed first so that neither the device loop nor the selection helpers
            // dereference a null configuration.
            if (plchipConfig == null)
            {
                // With no configuration, nothing at all is registered, not even the general
                // functions below, and the caller gets false.
                return false;
            }

            // Iterates the device objects (Values), whereas the selection helpers test the map
            // keys; the FD_ symbol name comes from dev.Name, not from the key.
            foreach (PlchipDevice dev in plchipConfig.selectedPlchipDevices.Values)
            {
                // Only entries whose ClassType is exactly "Bus" or "Device" get a symbol; any
                // other class type is passed over.
                if (dev.ClassType == "Bus" || dev.ClassType == "Device")
                {
                    // A name containing a space cannot form a single identifier, so it gets no
                    // symbol. A device named "UART0" becomes FD_UART0, while a device named
                    // "Modbus Master" would be skipped.
                    if(!dev.Name.Contains(' '))
                    {
                        // Registers the name in the general symbol table.
                        // FunctionGenerateCode_CoapSendData searches this same table as its
                        // fallback when it resolves argument variables.
                        generator.symbolTable.AddSymbol(String.Format("FD_{0}", dev.Name));
                    }
                }
            }


            // Add generic functions
            generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_GetTickCount", "UDINT", "Number of milliseconds", new FunctionParamater[] {})
            {
                Description = "Get number of milliseconds elapsed since system start"
            });

            // The general functions are registered on every call that has a configuration,
            // independent of includeAll and of the device selection.
            generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_GetSerialNumber", "UDINT", "Serial Number", new FunctionParamater[] { })
            {
                Description = "Get unit serial number"
            });

            // The pinsel description uses ST base-prefixed literals: 16#100 is hexadecimal 100,
            // decimal 256.
            generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_GPIO_Init", "BOOL", "True if GPIO was initialized properly", new FunctionParamater[] {
                new FunctionParamater("UDINT", "gpioNum", "GPIO pin number"),
                new FunctionParamater("UDINT", "pinsel", "16#100 for digital input or 16#200 for digital output"),
                new FunctionParamater("UDINT", "mode", "1 for pull down or 2 = pull up (internal P13 Chip resistance)")
            })
            {
                Description = "Initialize GPIO Pin"
            });

            generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_GPIO_Read", "BOOL", "Digital input state", new FunctionParamater[]{
                new FunctionParamater("UDINT", "gpioNum", "GPIO pin number")
            })
            {
                Description = "Read GPIO Pin"
            });

            // This overload takes no return-value description, matching the "void" return type.
            generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_GPIO_Write", "void", new FunctionParamater[] {
                new FunctionParamater("UDINT", "gpioNum", "GPIO pin number"),
                new FunctionParamater("BOOL", "state", "Desired output pin state")
            })
            {
                Description = "Write GPIO Pin"
            });

            // Add Spi specific functions
            if (includeAll || IsDevPreSelected("SPI"))
            {
                // Guarded by prefix selection, so any selected key beginning with "SPI" enables
                // this function. The fd argument is described as an SPI port file descriptor,
                // which pairs with the FD_ symbols added per device above.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_SpiWriteData",
                        "DINT",
                        "Negative value for error, else number of bytes transfered",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "SPI port file descriptor"),
                        new FunctionParamater("UDINT", "flags", "Transfer Flags"),
                        new FunctionParamater("UDINT", "clkKhz", "Clock rate in KHz, 10 MHz maximum"),
                        new FunctionParamater("UDINT", "slaveSelectGpioNum", "GPIO Number for chip select"),
                        new FunctionParamater("ARRAY[] OF USINT ", "txBuf", "Transmit buffer"),
                        new FunctionParamater("ARRAY[] OF USINT ", "rxBuf", "Buffer for receive data"),
                        new FunctionParamater("UDINT", "len", "Number of bytes to transfer"),
                    })
                    {
                        Description = "Read / Write data to SPI port"
                    });
            }

            // Add Uart specific functions
            if (includeAll || IsDevPreSelected("UART"))
            {
                // Registered when any key starting with "UART" is selected, or when includeAll is
                // true. The group holds seven functions, and each takes the UART file descriptor
                // as its first argument.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartEnableIsr",
                        "BOOL",
                        "True on success, else false",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                        new FunctionParamater("BOOL", "fEnable", "True to enable interrupts, false to disable interrupts"),
                    })
                    {
                        Description = "Enable or Disable Uart ISR."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartSetBaudRate",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                        new FunctionParamater("UDINT", "baudRate", "Baud Rate"),
                    })
                    {
                        Description = "Set Baud Rate."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartIsTxFinished",
                        "BOOL",
                        "Returns true if previous transmit has completed, false if still transmitting data.",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                    })
                    {
                        Description = "Check to see if uart is still transmitting data"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartGetBytesToRead",
                        "DINT",
                        "Number of bytes available to read",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                    })
                    {
                        Description = "Get number of bytes available to read from receive buffer."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartRead",
                        "DINT",
                        "Number of bytes read from uart",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                        new FunctionParamater("ARRAY[] OF USINT", "buf", "Buffer to receive read data"),
                        new FunctionParamater("DINT", "offset", "Offset into buf to start writing read data"),
                        new FunctionParamater("DINT", "len", "Number of bytes to read")
                    })
                    {
                        Description = "Read data."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartWrite",
                        "DINT",
                        "Number of bytes written",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                        new FunctionParamater("ARRAY[] OF USINT", "buf", "buffer to transmit data from"),
                        new FunctionParamater("DINT", "offset", "Offset into buf to start writing data from"),
                        new FunctionParamater("DINT", "len", "Number of bytes to write")
                    })
                    {
                        Description = "Write data."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_UartWriteStr",
                        "DINT",
                        "Number of bytes written",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File Descriptor of Uart"),
                        new FunctionParamater("STRING", "buf", "String to write")
                    })
                    {
                        Description = "Write string data."
                    });
            }

            // Add Modbus master specific functions
            if (includeAll || IsDevSelected("Modbus Master"))
            {
                // Needs the exact key "Modbus Master". Because that name contains a space, the
                // device loop above would give it no FD_ symbol, so the fd argument has to come
                // from elsewhere in the program.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_ModbusMaster_UartEnableIsr",
                        "BOOL",
                        "True on success, else false",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fd", "File descriptor for Modbus master Uart"),
                        new FunctionParamater("BOOL", "fEnable", "True to enable ISR, false to disable"),
                    })
                    {
                        Description = "Enable or Disable Modbus Master Uart ISR."
                    });
            }


            // Add LCD specific functions
            if (includeAll || IsDevSelected("LCD"))
            {
                // The three LCD functions take no descriptor; the display is addressed only by row
                // and column, both counted from 0 according to the parameter descriptions.
                generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_LcdInit", "void", new FunctionParamater[] { })
                {
                    Description = "Init LCD Display"
                });

                generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_LcdClear", "void", new FunctionParamater[] { })
                {
                    Description = "Clear LCD Display"
                });

                generator.symbolTargetFunctions.AddSymbol(new SymbolFunction("EZ_LcdWrite", "void", new FunctionParamater[] {
                    new FunctionParamater("DINT", "row", "Row to start writing data, starting with 0"),
                    new FunctionParamater("DINT", "col", "Column to start writing data, starting with 0"),
                    new FunctionParamater("STRING", "buf", "String to write to display")
                })
                {
                    Description = "Write string data to LCD"
                });
            }


            // Add SD card specific functions
            if (includeAll || IsDevSelected("SD_CARD"))
            {
                // File functions for the exact key "SD_CARD". EZ_FS_Open returns a status code and
                // delivers the handle through its fileHandle parameter, and every other function
                // in this group takes that handle as its first argument.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Open",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("STRING", "path", "Path to file to open, for SD Card this must start with M:\\"),
                        new FunctionParamater("DINT", "mode", "File open mode"),
                        new FunctionParamater("DINT", "fileHandle", "Variable to receive handle to opened file")
                    })
                    {
                        Description = "Open a file"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Close",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "Handle to file to close, this is handle received from EZ_FS_Open")
                    })
                    {
                        Description = "Close a file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Read",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open"),
                        new FunctionParamater("ARRAY[] OF USINT", "buf", "Buffer to receive read data"),
                        new FunctionParamater("UDINT", "offset", "Offset into buffer to start reading into"),
                        new FunctionParamater("UDINT", "len", "Number of bytes to read"),
                        new FunctionParamater("UDINT", "numRd", "Variable to receive number of bytes read from file.")
                    })
                    {
                        Description = "Read from a file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_ReadStr",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open"),
                        new FunctionParamater("STRING", "str", "Buffer to receive read data"),
                        new FunctionParamater("UDINT", "len", "Number of bytes to read"),
                        new FunctionParamater("UDINT", "numRd", "Variable to receive number of bytes read")
                    })
                    {
                        Description = "Read string from a file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Write",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open"),
                        new FunctionParamater("ARRAY[] OF USINT", "buf", "Buffer to write data from"),
                        new FunctionParamater("UDINT", "offset", "Offset into buffer to start writing from"),
                        new FunctionParamater("UDINT", "len", "Number of bytes to write"),
                        new FunctionParamater("UDINT", "numWr", "Variable to receive number of bytes written")
                    })
                    {
                        Description = "Write to a file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_WriteStr",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open"),
                        new FunctionParamater("STRING", "str", "String to write to file"),
                        new FunctionParamater("UDINT", "numWr", "Variable to receive number of bytes written")
                    })
                    {
                        Description = "Write string to a file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Seek",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open"),
                        new FunctionParamater("UDINT", "offset", "Offset into file to seek to")
                    })
                    {
                        Description = "Seek to offset in file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Truncate",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open")
                    })
                    {
                        Description = "Truncate file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Flush",
                        "DINT",
                        "0 on success, else ERROR",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open")
                    })
                    {
                        Description = "Flush data to file"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_FS_Size",
                        "DINT",
                        "File Size",
                        new FunctionParamater[] {
                        new FunctionParamater("DINT", "fileHandle", "File handle, this is handle received from EZ_FS_Open")
                    })
                    {
                        Description = "Get file size"
                    }
                );
            }

            // Add cellular specific functions
            if (includeAll || IsDevSelected("Cellular"))
            {
                // Cellular group for the exact key "Cellular". Most of these functions return an
                // INT status and pass results back through output parameters, such as the signal
                // strength with its 0-31 and 99 values described in the parameter text.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_ApplyPower",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("BOOL", "applyPower", "True to turn power on, false to turn power off"),
                    })
                    {
                        Description = "Turn On/Off Cell Modem power"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetMEID",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "meid", "Variable to hold returned MEID value. String must be at least 15 bytes or value may be truncated."),
                    })
                    {
                        Description = "Get Cellular MEID"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetIMEI",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "imei", "Variable to hold returned IMEI value. String must be at least 15 bytes or value may be truncated. "),
                    })
                    {
                        Description = "Get Cellular IMEI"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetMDN",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "mdn", "Variable to hold returned MDN (phone #) value. String must be at least 10 bytes or value may be truncated."),
                    })
                    {
                        Description = "Get Cellular MDN"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetIpV4Addr",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("ARRAY[] OF USINT", "ipAddr", "Array to hold returned modem IP address. (Must be 4 bytes or larger) "),
                        new FunctionParamater("ARRAY[] OF USINT", "subnet", "Array to hold returned modem subnet address. (Must be 4 bytes or larger) "),
                        new FunctionParamater("ARRAY[] OF USINT", "dns1", "Array to hold returned modem DNS1 IP address. (Must be 4 bytes or larger) "),
                        new FunctionParamater("ARRAY[] OF USINT", "dns2", "Array to hold returned modem DNS2 IP address. (Must be 4 bytes or larger) "),
                    })
                    {
                        Description = "Get Cellular IP Address. Valid only if connected."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetSignalStrength",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "signalStrength", "Variable to hold returned signal strength.  (0-31) = Some signal detected. 99 = No signal."),
                    })
                    {
                        Description = "Get Cellular Signal Strength"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetRegistration",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "registration", "Variable to hold returned registration value.  (0-5)"),
                    })
                    {
                        Description = "Get Cellular Registration Information"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_Connect",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("BOOL", "connect", "True to connect, false to disconnect"),
                    })
                    {
                        Description = "Start/Stop Cellular Connection"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetState",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "state", "Variable to hold returned value of cell State."),
                    })
                    {
                        Description = "Get State of Cellular Modem."
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_Activate",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[] { })
                    {
                        Description = "Activate Cellular Modem"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_Deactivate",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[] { })
                    {
                        Description = "Deactivate Cellular Modem"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_WriteAPN",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                       new FunctionParamater("STRING", "apn", "APN Name to write."),
                    })
                    {
                        Description = "Write APN String to Cellular Modem"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Cell_GetModelName",
                        "INT",
                        "0 for success, else ERROR",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "modelName", "Variable to hold returned Model Name."),
                    })
                    {
                        Description = "Get Cellular Modem Model Name"
                    });
            }


            // Add VersaCloud specific functions
            if (includeAll || IsDevSelected("VersaCloud"))
            {
                // Cloud group for the exact key "VersaCloud". The first seven entries are ordinary
                // function symbols; the last two are standard functions whose call text is
                // produced by FunctionGenerateCode_CoapSendData.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_Activate",
                        "INT",
                        "Transmission status. Negative on error.",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "response", "Variable to hold VersaCloud response code"),
                    })
                    {
                        Description = "Activate Device on VersaCloud Server"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_ReadCIK",
                        "INT",
                        "0 on success, else Error",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "cik", "String to hold read CIK value"),
                    })
                    {
                        Description = "Read Device CIK"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_WriteCIK",
                        "INT",
                        "0 on success, else Error",
                        new FunctionParamater[]{
                        new FunctionParamater("STRING", "cik", "CIK value to be written"),
                    })
                    {
                        Description = "Write Device CIK"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_EraseCIK",
                        "INT",
                        "0 on success, else Error",
                        new FunctionParamater[] {})
                    {
                        Description = "Erase Device CIK"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_GetServerTime",
                        "INT",
                        "Transmission status. Negative on error.",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "response", "Variable to hold VersaCloud response code"),
                        new FunctionParamater("LINT", "time"),
                    })
                    {
                        // The time parameter is declared with the two-argument FunctionParamater
                        // constructor, so it carries no description, unlike its neighbours.
                        Description = "Get VersaCloud Server Time in UNIX format"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_EnableInterface",
                        "INT",
                        "0 on success, else Error",
                        new FunctionParamater[]{
                        new FunctionParamater("BOOL", "enEthernet", "1 = Enable, 0 = Disable Ethernet interface"),
                        new FunctionParamater("BOOL", "enCellular", "1 = Enable, 0 = Disable Cellular interface")
                    })
                    {
                        Description = "Enable/Disable Ethernet and Cellular Interfaces"
                    });

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_VCloud_GetState",
                        "INT",
                        "Current State of VCloud State Machine",
                        new FunctionParamater[] {})
                    {
                        Description = "Get State of VCloud State Machine"
                    });

                // SymbolStandardFunction binds the code callback, so the generator does not emit a
                // normal call for this name. The "..." parameter type stands for the
                // variable-length item list that the callback checks and expands.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolStandardFunction("EZ_VCloud_SendData",
                        new SymbolTable.delegateFunctionGenerateCode(FunctionGenerateCode_CoapSendData),
                        "INT",
                        "Transmission status. Negative on error.",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "response", "Variable to hold VersaCloud response code"),
                        new FunctionParamater("...", "variables", "List of data items to be sent to VCloud"),
                    }
                    )
                    {
                        Description = "Send data parameters to VCloud."
                    }
                );

                // Shares the same callback as EZ_VCloud_SendData; the callback tells the two apart
                // by symbolFunction.Name, and it treats this one's second argument as the LINT
                // timestamp.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolStandardFunction("EZ_VCloud_SendDataRecord",
                        new SymbolTable.delegateFunctionGenerateCode(FunctionGenerateCode_CoapSendData),
                        "INT",
                        "Transmission status. Negative on error.",
                        new FunctionParamater[]{
                        new FunctionParamater("DINT", "response", "Variable to hold VersaCloud response code"),
                        new FunctionParamater("LINT", "time", "UNIX timestamp to store uploaded data"),
                        new FunctionParamater("...", "variables", "List of data items to be sent to VCloud"),
                    }
                    )
                    {
                        Description = "Send data parameters with timestamp to VCloud."
                    }
                );
            }


            // Add Ethernet specific functions
            if (includeAll || IsDevSelected("Ethernet"))
            {
                // Ethernet group for the exact key "Ethernet". The address arrays are output
                // buffers described as needing at least 4 bytes each, one byte per octet of an
                // IPv4 address.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_GetLinkActive",
                        "BOOL",
                        "True if link is active",
                        new FunctionParamater[] {})
                    {
                        Description = "Check to see if ethernet link is active"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_GetIpV4Addr",
                        "BOOL",
                        "True on success",
                        new FunctionParamater[] {
                            new FunctionParamater("BOOL", "staticIp", "Returns true if using a static ip, false if using a dynamic ip"),
                            new FunctionParamater("ARRAY[] OF USINT", "ipAddr", "Variable to hold IP address, must be at least 4 bytes"),
                            new FunctionParamater("ARRAY[] OF USINT", "subNet", "Variable to hold subnet, must be at least 4 bytes"),
                            new FunctionParamater("ARRAY[] OF USINT", "gateway", "Variable to hold gateway address, must be at least 4 bytes"),
                            new FunctionParamater("ARRAY[] OF USINT", "dns1", "Variable to hold DNS1 address, must be at least 4 bytes"),
                            new FunctionParamater("ARRAY[] OF USINT", "dns2", "Variable to hold DNS2 address, must be at least 4 bytes")
                        })
                    {
                        Description = "Get Ethernet address information"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_SetStaticIpV4Addr",
                        "BOOL", 
                        "True on success",
                        new FunctionParamater[] {
                            new FunctionParamater("ARRAY[] OF USINT", "ipAddr", "IP Address"),
                            new FunctionParamater("ARRAY[] OF USINT", "subNet", "subnet"),
                            new FunctionParamater("ARRAY[] OF USINT", "gateway", "gateway"),
                            new FunctionParamater("ARRAY[] OF USINT", "dns1", "DNS server 1"),
                            new FunctionParamater("ARRAY[] OF USINT", "dns2", "DNS server 2"),
                            new FunctionParamater("bool", "updateBootloader", "True to save settings to bootloader to persist settings on next boot."),
                        })
                    {
                        Description = "Set static IPV4 Address, disables dynamic if it was enabled"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_SetEnableDHCPIpV4",
                        "BOOL",
                        "True on success",
                        new FunctionParamater[] {
                            new FunctionParamater("bool", "updateBootloader", "True to save settings to bootloader to persist settings on next boot."),
                        })
                    {
                        Description = "Enable DHCP"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_DHCPRelease",
                        "BOOL",
                        "True on success",
                        new FunctionParamater[] {})
                    {
                        Description = "Release DHCP Address"
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_Eth_DHCPRenew",
                        "BOOL",
                        "True on success",
                        new FunctionParamater[] {})
                    {
                        Description = "Renew DHCP Address"
                    }
                );


            }

            // Add WiFi specific functions
            if (includeAll || IsDevSelected("WiFi"))
            {
                // WiFi group for the exact key "WiFi". Every function takes an INT error output as
                // its first parameter and returns a separate INT processing status.
                generator.symbolTargetFunctions.AddSymbol(
                   new SymbolFunction("EZ_Wifi_Set_SSID",
                       "INT",
                       "Function processing status. Negative on error.",
                       new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "index", "Index to store this setting"),
                            new FunctionParamater("STRING", "ssid", "SSID to be saved to Wifi module")
                       })
                   {
                       Description = "Save SSID to WiFi Module at specified index"
                   }
               );

                generator.symbolTargetFunctions.AddSymbol(
                   new SymbolFunction("EZ_Wifi_Set_Passcode",
                       "INT",
                       "Function processing status. Negative on error.",
                       new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "index", "Index to store this setting"),
                            new FunctionParamater("STRING", "passcode", "Passcode to be saved to Wifi module")
                       })
                   {
                       Description = "Save Passcode to WiFi Module at specified index"
                   }
               );

                generator.symbolTargetFunctions.AddSymbol(
                   new SymbolFunction("EZ_Wifi_Set_Security",
                       "INT",
                       "Function processing status. Negative on error.",
                       new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "index", "Index to store this setting"),
                            new FunctionParamater("INT", "type", "Security setting to be saved to Wifi module")
                       })
                   {
                       Description = "Save Security Type to WiFi Module at specified index"
                   }
               );

                generator.symbolTargetFunctions.AddSymbol(
                   new SymbolFunction("EZ_Wifi_Set_Channel",
                       "INT",
                       "Function processing status. Negative on error.",
                       new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "channel", "Channel number to be saved to Wifi module"),
                       })
                   {
                       Description = "Save Channel to WiFi Module"
                   }
               );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_SSID",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "index", "Index into Wifi module to read setting from"),
                            new FunctionParamater("STRING", "ssid", "String to hold the received SSID")
                      })
                  {
                      Description = "Read SSID from WiFi Module at specified index"
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Passcode",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module"),
                            new FunctionParamater("INT", "index", "Index into Wifi module to read setting from"),
                            new FunctionParamater("STRING", "passcode", "The string to hold the received passcode")
                      })
                  {
                      Description = "Read Passcode from WiFi Module at specified index"
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Security",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module."),
                            new FunctionParamater("INT", "index", "Index into Wifi module to read setting from."),
                            new FunctionParamater("INT", "type", "The variable to hold the stored security setting")
                      })
                  {
                      Description = "Read Security Type from WiFi Module at specified index"
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Access_Points",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module."),
                            new FunctionParamater("STRING", "ap", "String to hold received AP List item")
                      })
                  {
                      Description = "Read List of Visible Access Points from WiFi Module."
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Connection_Status_1",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module."),
                            new FunctionParamater("INT", "portStat", "Variable to hold received port status"),
                            new FunctionParamater("INT", "xferRate", "Variable to hold received transfer rate of current connection"),
                            new FunctionParamater("INT", "signalLevel", "Variable to hold receive signal level of current connection"),
                            new FunctionParamater("INT", "linkQuality", "Variable to hold received link quality of current connection")
                      })
                  {
                      Description = "Read Connection Status 1 info from WiFi Module."
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Connection_Status_2",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module."),
                            new FunctionParamater("STRING", "status", "String to hold detailed connection status information")
                      })
                  {
                      Description = "Read Connection Status 2 info from WiFi Module."
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Get_Channel",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module."),
                            new FunctionParamater("INT", "channel", "Variable to hold received current channel setting")
                      })
                  {
                      Description = "Read Channel from WiFi Module."
                  }
                );

                generator.symbolTargetFunctions.AddSymbol(
                  new SymbolFunction("EZ_Wifi_Soft_Reset",
                      "INT",
                      "Function processing status. Negative on error.",
                      new FunctionParamater[] {
                            new FunctionParamater("INT", "error", "Error code received from Wifi module.")
                      })
                  {
                      Description = "Perform Soft Reset of WiFi Module."
                  }
                );

            }

            // Add GPS specific functions
            if (includeAll || IsDevSelected("GPS"))
            {
                // GPS group for the exact key "GPS". Each function returns a validity flag and
                // reports through TICKRCV the tick time when the data was last received, which
                // callers can compare with EZ_GetTickCount to judge freshness.
                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_GPS_GetDateTimeUTC",
                        "BOOL",
                        "True if data is valid, else false",
                        new FunctionParamater[] {
                            new FunctionParamater("UDINT", "TICKRCV", "System tick time this message was last received"),
                            new FunctionParamater("DINT", "MON", "Month"),
                            new FunctionParamater("DINT", "DAY", "Day"),
                            new FunctionParamater("DINT", "YR", "Year"),
                            new FunctionParamater("DINT", "HR", "Hours"),
                            new FunctionParamater("DINT", "MIN", "Minutes"),
                            new FunctionParamater("DINT", "SEC", "Seconds"),
                        }
                    )
                    {
                        Description = "Get UTC Date Time."
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_GPS_GetPosition",
                        "BOOL",
                        "True if data is valid, else false",
                        new FunctionParamater[] {
                            new FunctionParamater("UDINT", "TICKRCV", "System tick time this message was last received"),
                            new FunctionParamater("BYTE", "SATS", "Number of satellites used"),
                            new FunctionParamater("LREAL", "LAT", "Latitude"),
                            new FunctionParamater("LREAL", "LON", "Longitude"),
                            new FunctionParamater("REAL", "ALTI", "Altitude in meters")
                        }
                    )
                    {
                        Description = "Get Position Information."
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_GPS_GetMovement",
                        "BOOL",
                        "True if data is valid, else false",
                        new FunctionParamater[] {
                            new FunctionParamater("UDINT", "TICKRCV", "System tick time this message was last received"),
                            new FunctionParamater("REAL", "SPEED", "Speed over the ground in knots"),
                            new FunctionParamater("REAL", "COURSE", "Track angle in degrees"),
                        }
                    )
                    {
                        Description = "Get Movement Information."
                    }
                );

                generator.symbolTargetFunctions.AddSymbol(
                    new SymbolFunction("EZ_GPS_GetPrecision",
                        "BOOL",
                        "True if data is valid, else false",
                        new FunctionParamater[] {
                            new FunctionParamater("UDINT", "TICKRCV", "System tick time this message was last received"),
                            new FunctionParamater("BYTE", "MODE2", "3D fix"),
                            new FunctionParamater("REAL", "PDOP", "Dilution of precision"),
                            new FunctionParamater("REAL", "HDOP", "Horizontal dilution of precision"),
                            new FunctionParamater("REAL", "VDOP", "Vertical dilution of precision")
                        }
                    )
                    {
                        Description = "Get Precision of Measurement Information."
                    }
                );
            }

            // Reached only when a configuration exists; all general functions and every enabled
            // group have been registered by this point.
            return true;
        }

        /// <summary>
        /// Resolves the type of a variable defined outside ST code by delegating to the variable
        /// list supplied to the constructor.
        /// </summary>
        public string GetExternVarType(string varName)
        {
            // Without a list there is nothing to ask, so the null case falls through to return
            // null instead of throwing.
            if (varDefList != null)
            {
                return varDefList.GetVarType(varName);
            }

            // Null means the type is unknown; callers must handle it.
            return null;
        }

        /// <summary>
        /// The PLCHIP target adds no variables of its own to the ST editor's variable list.
        /// </summary>
        public void StFunctionEditor_PopulateVariableList(System.Collections.IList varList)
        {
        }

        /// <summary>
        /// Function to force send data parameter for VCloud functions to be defined as a literal instead of a variable.
        /// </summary>
        private bool FunctionGenerateCode_CoapSendData(CodeGeneration codeGen, SymbolTable.SymbolStandardFunction symbolFunction, Irony.Parsing.SourceLocation sourceLocation, Irony.Interpreter.Ast.AstNodeList paramList)
        {
            // At least two arguments are needed. For EZ_VCloud_SendData that means a response plus
            // one item; for EZ_VCloud_SendDataRecord, a response and a time with zero items passes
            // this check and produces a count of 0.
            if ((paramList == null) || (paramList.Count < 2))
            {
                throw new Exception(String.Format("ERROR: in {0} at Line: {1}: Not Enough arguments", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
            }

            // The limit counts every argument, including the response and, for the record variant,
            // the timestamp. For EZ_VCloud_SendDataRecord, 22 arguments are response, time and 20
            // data items, which matches the message.
            if (paramList.Count > 22)
            {
                throw new Exception(String.Format("ERROR: in {0} at Line: {1}: Too many arguments. Please limit to 20 uploaded parameters.", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
            }
            

            // Declared once and reassigned on each loop pass by the symbol lookup.
            SymbolTable.Symbol varSymbol;
            // Set by the pattern test in the loop condition; it holds the argument's single child
            // when that child is a variable reference.
            VariableNode varNode;

            // Writes the opening of the emitted call. Only the two names below are bound to this
            // callback in this file.
            switch(symbolFunction.Name)
            {
                    // Add response variable for send function
                case "EZ_VCloud_SendData":
                    // Opens the call to the target's SendData routine; the loop then appends the
                    // response, the item count and each item.
                    codeGen.Append("EZ_Coap::SendData(");
                    break;

                // The record variant emits a different routine name; its argument list also
                // carries the timestamp after the count.
                case "EZ_VCloud_SendDataRecord":
                    codeGen.Append("EZ_Coap::SendDataRecord(");
                    break;

                default:
                    break;
            }
            
            // Build function parameters, writing only the variable names.
            for (int i = 0; i < paramList.Count; i++)
            {
                // Add comma separator
                if (i > 0)
                {
                    // The separator is written before each argument after the first, so it is
                    // emitted even when that argument later adds text of its own on a new line.
                    codeGen.Append(", ");
                }

                // Ensure this is a variable node
                if (paramList[i].ChildNodes.Count == 1 && (varNode = paramList[i].ChildNodes[0] as VariableNode) != null)
                {
                    // Lookup symbol to find variable type
                    if ((varSymbol = ST_1131.Generator.Generator.generator.symbolGlobalVariables.FindSymbolVariable(codeGen.CurrentProgOrgUnit, varNode)) == null)
                    {
                        // Global variables are searched first and the general symbol table only
                        // when that finds nothing, so a global match wins over a same-named entry
                        // in the general table. Both lookups go through the static
                        // Generator.generator instance with the current program unit.
                        varSymbol = ST_1131.Generator.Generator.generator.symbolTable.FindSymbolVariable(codeGen.CurrentProgOrgUnit, varNode);
                    }

                    // An argument whose variable is found in neither table writes nothing of its
                    // own and the loop moves to the next argument.
                    if (varSymbol == null)
                        continue;

                    // This is the response variable, write it as is.
                    if (i == 0)
                    {
                        // Ensure type is DINT
                        if(varSymbol.GetTypeName() == "DINT")
                        {
                            // The response variable is followed by the number of data items, and
                            // that count depends on how many fixed arguments lead the list.
                            switch(symbolFunction.Name)
                            {
                                case "EZ_VCloud_SendData":
                                    // Count minus one excludes the response. For
                                    // EZ_VCloud_SendData(resp, a, b) paramList.Count is 3, so this
                                    // writes "resp, 2" after the opening parenthesis.
                                    codeGen.Append(String.Format("{0}, {1}", varSymbol.Name, paramList.Count - 1));
                                    break;

                                case "EZ_VCloud_SendDataRecord":
                                    // Count minus two excludes the response and the timestamp. For
                                    // EZ_VCloud_SendDataRecord(resp, t, a, b, c) paramList.Count
                                    // is 5, so this writes "resp, 3".
                                    codeGen.Append(String.Format("{0}, {1}", varSymbol.Name, paramList.Count - 2));
                                    break;

                                default:break;
                            }
                            // Skips the type switch below, so the response is never also written
                            // as a tagged data item.
                            continue;
                        }
                        else
                        {
                            // Any response type other than DINT stops generation. The message
                            // names the current program unit and the source location from the
                            // parser.
                            throw new Exception(String.Format("ERROR: in {0} at Line: {1}: response must be DINT variable", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
                        }
                    }

                    // Timestamp
                    if(i == 1 && symbolFunction.Name.Equals("EZ_VCloud_SendDataRecord"))
                    {
                        // For the record variant, a variable timestamp is accepted only when its
                        // declared type is LINT.
                        if(varSymbol.GetTypeName() == "LINT")
                        {
                            // Each argument after the response starts on a new line of the emitted
                            // code, after the ", " already written.
                            codeGen.Append("\n");
                            // The timestamp is passed as a plain cast value with no quoted name or
                            // tag, unlike the data items.
                            codeGen.Append(String.Format("(int64_t){0}", varSymbol.Name));
                            continue;
                        }
                        else
                        {
                            // A timestamp variable of any other type, even a different integer
                            // type such as DINT, is rejected instead of being cast.
                            throw new Exception(String.Format("ERROR: in {0} at Line: {1}: Time must be LINT variable", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
                        }
                    }

                    // Append variable name and type.
                    switch (varSymbol.GetTypeName())
                    {
                        // Each data item becomes three arguments: the variable name as a quoted
                        // string, an integer tag chosen by the variable's type group, and the
                        // value cast to that group's C type.
                        case "BOOL":
                        case "USINT":
                        case "UINT":
                        case "UDINT":
                        case "ULINT":

                            codeGen.Append("\n");
                            // The {0} placeholder appears twice, once quoted and once after the
                            // cast. A UDINT variable named counter produces "counter", 1,
                            // (uint64_t)counter.
                            codeGen.Append(String.Format("\"{0}\", {1}, (uint64_t){0}", varSymbol.Name, 1));
                            break;

                        // The bit-string types BYTE, WORD, DWORD and LWORD share the signed group
                        // with SINT through LINT, so they are sent with tag 2 and an int64_t cast.
                        case "SINT":
                        case "INT":
                        case "DINT":
                        case "LINT":
                        case "BYTE":
                        case "WORD":
                        case "DWORD":
                        case "LWORD":
                            codeGen.Append("\n");
                            // A DINT variable named level produces "level", 2, (int64_t)level.
                            codeGen.Append(String.Format("\"{0}\", {1}, (int64_t){0}", varSymbol.Name, 2));
                            break;

                        // Both floating types share one group, so REAL values are widened to
                        // double along with LREAL.
                        case "REAL":
                        case "LREAL":
                            codeGen.Append("\n");
                            // A REAL variable named temp produces "temp", 3, (double)temp.
                            codeGen.Append(String.Format("\"{0}\", {1}, (double){0}", varSymbol.Name, 3));
                            break;

                        case "STRING":
                            codeGen.Append("\n");
                            // STRING items are passed as a const char* cast of the variable with
                            // tag 4; no length travels with them.
                            codeGen.Append(String.Format("\"{0}\", {1}, (const char*){0}", varSymbol.Name, 4));
                            break;

                        default:
                            // Any type outside the four groups, for example TIME or an array,
                            // aborts generation of the whole call.
                            throw new Exception(String.Format("ERROR: in {0} at Line: {1}: Unsupported data type.", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
                    }
                    // Ends handling of a variable argument so it does not reach the constant-value
                    // error below.
                    continue;
                }
                // Manage timestamp for EZ_VCloud_SendDataRecord processing to force value into a literal
                else if (i == 1 && symbolFunction.Name.Equals("EZ_VCloud_SendDataRecord"))
                {
                    // The argument's node writes its own generated code into codeGen, so for
                    // EZ_VCloud_SendDataRecord(resp, 1700, a) the time appears as whatever the
                    // visitor emits for that literal, with no int64_t cast.
                    paramList[i].AcceptVisitor(codeGen);
                    continue;
                }


                // Reached by any other argument that is not a lone variable: a constant or
                // expression used as the response, or as a data item in either function. Data
                // items need a variable because its name is written as the quoted label.
                throw new Exception(String.Format("ERROR: in {0} at Line: {1}: Const data value not allowed.", codeGen.CurrentProgOrgUnit.Name, sourceLocation.ToUiString()));
            }

            // Close paranthesis
            codeGen.Append(")");

            // Reached only when every argument passed its checks; all failures leave by exception,
            // so this callback never returns false.
            return true;
        }
    }
}
