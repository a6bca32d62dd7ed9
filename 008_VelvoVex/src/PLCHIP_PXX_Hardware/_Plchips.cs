/*
 * Abstract collection of Plchip objects keyed by string, with one static shared instance and an
 * abstract device loader taking dcpn.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.Controls;
using System.Collections;

#endregion

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    public abstract class _Plchips : SortedList<string, Plchip>
    {
        public static _Plchips plchips;
        public abstract bool LoadPlchipDevices(string dcpn);
    }
}
