/*
 * Holds one hardware device description read from an XML catalogue. Load walks the reader forward
 * from inside a Device element until its end tag. It stores each known child element's text in the
 * protected fields that the read-only properties expose, and hands a Pins child to PlchipPins.Load
 * to build the pin list. A Class child is read as a nested group whose Type, Name, Driver, Driver2
 * and Bus children fill the Class fields. Load reports whether the DCPN child matched the
 * requested part number, but fills the fields either way.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
  using Telvotec.LDDLL;

  using System;
  using System.Xml;

  internal class PlchipDevice
	{
    protected String _Name;
    protected String _Description;
    protected String _InitFunction;
    protected String _ResetFunction;

    protected String _ClassType;

    protected String _ClassName;
    protected String _ClassDriver;
    protected String _ClassDriver2;
    protected String _ClassBus;

    protected Boolean _Display;

    protected Boolean _Shared;

    protected String _Flags;

    /// <summary>
    /// Set from the integer VarType element by a plain cast, so any integer is stored even if it
    /// matches no enumVariableAttribute member.
    /// </summary>
    protected enumVariableAttribute _VarType;

    // device is composed of these pins
    internal PlchipPins plchipPins;

    #region PROPERTIES
    internal String Name
    {
      get { return _Name; }
    }

    internal String Description
    {
      get { return _Description; }
    }

    internal String InitFunction
    {
      get { return _InitFunction; }
    }

    internal String ResetFunction
    {
      get { return _ResetFunction; }
    }

    internal String ClassType
    {
      get { return _ClassType; }
    }

    internal String ClassName
    {
      get { return _ClassName; }
    }

    internal String ClassDriver
    {
      get { return _ClassDriver; }
    }

    internal String ClassDriver2
    {
      get { return _ClassDriver2; }
    }

    internal String ClassBus
    {
      get { return _ClassBus; }
    }

    internal Boolean Display
    {
      get { return _Display; }
    }

    internal Boolean Shared
    {
      get { return _Shared; }
    }

    internal String Flags
    {
      get { return _Flags; }
    }

    internal enumVariableAttribute VarType
    {
      get { return _VarType; }
    }
    #endregion

    internal PlchipDevice()
    {
    }

    /// <summary>
    /// Expects the reader to be inside a Device element. Returns true only when a DCPN child equals
    /// dcpn, compared case-sensitively. Every field it meets is overwritten on each call, so a
    /// device read for a part that does not match still holds that part's values.
    /// </summary>
    internal Boolean Load(String dcpn, XmlReader xml)
    {
      Boolean fRet = false;

      while (xml.Read())
      {
        if (xml.NodeType == XmlNodeType.EndElement &&
            xml.Name == "Device")
        {
          break;
        }

        // ReadElementContentAsString leaves the reader on the node after the element's end tag.
        // This inner loop therefore keeps handling sibling elements that follow directly, and any
        // other node kind falls back to the outer Read.
        while (xml.NodeType == XmlNodeType.Element)
        {
          if (xml.Name == "DCPN")
          {
            String DCPN;

            DCPN = xml.ReadElementContentAsString();

            if (String.Compare(DCPN, dcpn) == 0)
            {
              fRet = true;
            }
          }
          else if (xml.Name == "Name")
          {
            _Name = xml.ReadElementContentAsString();
          }
          else if (xml.Name == "Description")
          {
            _Description = xml.ReadElementContentAsString();
          }
          else if (xml.Name == "InitFunction")
          {
            _InitFunction = xml.ReadElementContentAsString();
          }
          else if (xml.Name == "ResetFunction")
          {
            _ResetFunction = xml.ReadElementContentAsString();
          }
          else if (xml.Name == "Display")
          {
            // ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1 and 0 and
            // throws on anything else; Load does not catch it.
            _Display = xml.ReadElementContentAsBoolean();
          }
          else if (xml.Name == "Flags")
          {
            _Flags = xml.ReadElementContentAsString();
          }
          else if (xml.Name == "VarType")
          {
            _VarType = (enumVariableAttribute)xml.ReadElementContentAsInt();
          }
          else if (xml.Name == "Pins")
          {
            // A device without a Pins element keeps plchipPins null, which callers such as
            // IsDevicePinsUsed test for.
            plchipPins = new PlchipPins();
            plchipPins.Load(xml);
          }
          else if (xml.Name == "Class")
          {
            // An empty Class element has no children and no end tag to wait for, so the inner loop
            // is left and the outer Read moves on.
            if (xml.IsEmptyElement)
            {
              break;
            }

            // Steps into the Class content; the nested loop below then runs until the matching
            // Class end tag.
            if (!xml.Read())
            {
              continue;
            }

            while (!xml.EOF &&
              (!(xml.NodeType == XmlNodeType.EndElement &&
                 xml.Name == "Class")))
            {
              if (xml.NodeType == XmlNodeType.Element)
              {
                if (xml.Name == "Type")
                {
                  _ClassType = xml.ReadElementContentAsString();
                }
                else if (xml.Name == "Name")
                {
                  // A Name inside Class sets ClassName, not the device Name, because this nested
                  // loop reads it before the outer branch can.
                  _ClassName = xml.ReadElementContentAsString();
                }
                else if (xml.Name == "Driver")
                {
                  _ClassDriver = xml.ReadElementContentAsString();
                }
                else if (xml.Name == "Driver2")
                {
                  _ClassDriver2 = xml.ReadElementContentAsString();
                }
                else if (xml.Name == "Bus")
                {
                  _ClassBus = xml.ReadElementContentAsString();
                }
                else
                {
                  // Unknown elements inside Class are stepped into rather than skipped whole, so
                  // their children are also seen by this loop.
                  xml.Read();
                }
              }
              else
              {
                xml.Read();
              }
            }

          }
          else if (xml.Name == "Shared")
          {
            _Shared = xml.ReadElementContentAsBoolean();
          }
          else
          {
            // Unknown top-level elements are entered the same way; a failed Read at the end of
            // input ends the inner loop.
            if (!xml.Read())
            {
              break;
            }
          }
        }
      }

      return fRet;
    }
	}
}
