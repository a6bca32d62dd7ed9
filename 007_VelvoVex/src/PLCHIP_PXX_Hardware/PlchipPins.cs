/*
 * Reads a device's pin table from XML. PlchipPins.Load walks the Pin elements inside a Pins
 * element and has each PlchipPin.Load fill one pin from its Name, Pin and IODir children. Each pin
 * is then filed under its first pin number.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
  using Telvotec.Controls;
  using System;
  using System.Collections.Generic;
  using System.Xml;

  internal class PlchipPin
  {
    internal String Name;
    internal String IODir;
    internal int Pin1;
    internal int Pin2;
    internal int Pin3;
    internal int Pin4;
    internal int Pin5;

    /// <summary>
    /// Starts by stepping past the Pin start tag. Returns false on an unexpected child element,
    /// leaving the reader on it, and stops at the first end tag it lands on.
    /// </summary>
    internal Boolean Load(XmlReader xml)
    {
      if (!xml.Read())
      {
        return false;
      }

      while ((xml.NodeType == XmlNodeType.Element))
      {
        if (xml.Name == "Name")
        {
          Name = xml.ReadElementContentAsString();
        }
        else if (xml.Name == "Pin")
        {
          // The Pin text holds up to five comma-separated integers. Missing entries keep the
          // defaults 0,0,0,0 and 2, e.g. "12,3" gives 12,3,0,0,2. An entry that is present but not
          // a number becomes 0, because TryParse sets its out value to 0 on failure.
          String prswr = xml.ReadElementContentAsString();

          String[] subValues = prswr.Split(',');

          if (subValues != null)
          {
            Pin1 = Pin2 = Pin3 = Pin4 = 0;
            Pin5 = 2;

            if (subValues.Length >= 1)
            {
              Int32.TryParse(subValues[0], out Pin1);
            }

            if (subValues.Length >= 2)
            {
              Int32.TryParse(subValues[1], out Pin2);
            }

            if (subValues.Length >= 3)
            {
              Int32.TryParse(subValues[2], out Pin3);
            }

            if (subValues.Length >= 4)
            {
              Int32.TryParse(subValues[3], out Pin4);
            }

            if (subValues.Length >= 5)
            {
              Int32.TryParse(subValues[4], out Pin5);
            }
          }
        }
        else if (xml.Name == "IODir")
        {
          IODir = xml.ReadElementContentAsString();
        }
        else
        {
          return false;
        }

        if (xml.NodeType == XmlNodeType.EndElement)
        {
          break;
        }
      }

      return true;
    }
  }

  internal class PlchipPins : SortedList<Int32, PlchipPin>
  {
    internal Boolean Load(XmlReader xml)
    {
      while (xml.Read())
      {
        if (xml.NodeType == XmlNodeType.EndElement &&
            xml.Name == "Pins")
        {
          break;
        }

        while (xml.NodeType == XmlNodeType.Element &&
               xml.Name == "Pin")
        {
          try
          {
            PlchipPin plchipPin = new PlchipPin();

            if (plchipPin.Load(xml))
            {
              // Pins are keyed by Pin1, so a second pin with the same Pin1 makes Add throw; the
              // error is shown in a dialog and that pin is dropped. A pin whose Load returns false
              // is dropped silently.
              Add(plchipPin.Pin1, plchipPin);
            }
          }
          catch (Exception e)
          {
            ErrorMessageBox.ShowDialog(e);
          }
        }
      }

      return true;
    }
  }
}
