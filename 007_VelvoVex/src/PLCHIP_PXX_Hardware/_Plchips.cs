/*
 * Abstract sorted map of Plchip entries by string key, with one shared static instance and device
 * loading left to subclasses.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
  using LDVerify.Compile;
  using System;
  using System.Collections.Generic;

  internal abstract class _Plchips : SortedList<String, Plchip>
  {
    internal static _Plchips plchips;

		internal abstract Boolean LoadPlchipDevices(String dcpn);
  }
}
