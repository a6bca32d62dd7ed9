/*
 * Maps each broadcast type code character to a display name, a one-letter string code, a list
 * position and hardware flag bits. The constructor builds a fixed four-entry list, and the lookups
 * read that list: by code, by name or by position. Lookups by name or code return the entry's
 * position, or -1 when nothing matches. The other lookups return null on no match, or when more
 * than one entry matches. GetBroadcastFlags does not read the list; it switches on the code
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
    class OptiCAN_BroadcastTypes
    {
        private List<OptiCAN_BroadcastType> alTypes;

        internal OptiCAN_BroadcastTypes()
        {
            // Insertion order fixes the indices: N=0, I=1, C=2, B=3.
            alTypes = new List<OptiCAN_BroadcastType>();
            alTypes.Add(new OptiCAN_BroadcastType('N', "N", "None"));
            alTypes.Add(new OptiCAN_BroadcastType('I', "I", "Specified Interval"));
            alTypes.Add(new OptiCAN_BroadcastType('C', "C", "Change of State"));
            alTypes.Add(new OptiCAN_BroadcastType('B', "B", "Specified Interval & Change of State"));
        }

        internal string[] GetNames()
        {
            return alTypes.Select(t => t.name).ToArray();
        }

        internal string GetName(char chType)
        {
            var selected = alTypes.Where(t => t.type == chType);
            // Count() must be exactly 1, so duplicate codes would yield null here rather than the
            // first match.
            if (selected.Count() == 1)
            {
                return selected.First().name;
            }
            return null;
        }

        internal string GetType(int index)
        {
            // Out-of-range indices, including negatives, return null rather than throwing.
            if ((index >= 0) && (index < alTypes.Count))
            {
                return alTypes[index].sType;
            }
            return null;
        }

        internal string GetType(string name)
        {
            var selected = alTypes.Where(t => t.name == name);
            if (selected.Count() == 1)
            {
                return selected.First().sType;
            }
            return null;
        }

        internal int GetIndex(char chType)
        {
            for (int i = 0; i < alTypes.Count; i++)
            {
                if (alTypes[i].type == chType)
                {
                    return i;
                }
            }
            return -1;
        }

        internal int GetIndex(string name)
        {
            for (int i = 0; i < alTypes.Count; i++)
            {
                if (alTypes[i].name == name)
                {
                    return i;
                }
            }
            return -1;
        }

        internal uint GetBroadcastFlags(char chType)
        {
            switch (chType)
            {
                case 'B':
                    // B combines both modes, so its value is the OR of C (0x04) and I (0x08):
                    // 0x0C.
                    return 0x0C;
                case 'C':
                    return 0x04;
                case 'I':
                    return 0x08;
                case 'N':
                    return 0x00;
                // An unknown code yields the same 0x00 as 'N'.
                default:
                    return 0x00;
            }
        }
    }
}
