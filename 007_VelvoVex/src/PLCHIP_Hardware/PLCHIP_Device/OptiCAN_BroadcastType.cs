/*
 * Maps each of the four OptiCAN broadcast modes between a character code, a string code, a display
 * name, a list position and a driver flag value. OptiCAN_BroadcastTypes fills a fixed list in its
 * constructor and every lookup scans that list, returning null or -1 when nothing matches.
 * GetBroadcastFlags switches on the code directly and does not read the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
    class OptiCAN_BroadcastType
    {
        internal char type;
        internal string sType;
        internal string name;

        internal OptiCAN_BroadcastType(char type, string sType, string name)
        {
            this.type = type;
            this.sType = sType;
            this.name = name;
        }
    }

    class OptiCAN_BroadcastTypes
    {
        private List<OptiCAN_BroadcastType> alTypes;

        internal OptiCAN_BroadcastTypes()
        {
            alTypes = new List<OptiCAN_BroadcastType>();
            alTypes.Add(new OptiCAN_BroadcastType('N', "N", "None"));
            alTypes.Add(new OptiCAN_BroadcastType('I', "I", "Specified Interval"));
            alTypes.Add(new OptiCAN_BroadcastType('C', "C", "Change of State"));
            alTypes.Add(new OptiCAN_BroadcastType('B', "B", "Specified Interval & Change of State"));
        }

        internal string GetName(char chType)
        {
            var t = from type in alTypes
                    where type.type == chType
                    select type;
            // Exactly one match is required, so an unknown code, or a code listed twice, yields
            // null.
            if (t.Count() == 1)
                return t.First().name;
            return null;
        }

        internal string GetType(int index)
        {
            if (index >= 0 && index < alTypes.Count)
                return alTypes[index].sType;
            return null;
        }

        internal string GetType(string name)
        {
            var t = from type in alTypes
                    where type.name == name
                    select type;
            if (t.Count() == 1)
                return t.First().sType;
            return null;
        }

        internal int GetIndex(char chType)
        {
            for (int i = 0; i < alTypes.Count; i++)
                if (alTypes[i].type == chType)
                    return i;
            return -1;
        }

        internal int GetIndex(string name)
        {
            for (int i = 0; i < alTypes.Count; i++)
                if (alTypes[i].name == name)
                    return i;
            return -1;
        }

        internal uint GetBroadcastFlags(char chType)
        {
            switch (chType)
            {
                case 'B': return (4 | 8);
                case 'C': return 4;
                case 'I': return 8;
                case 'N': return 0;
            }
            return 0;
        }
    }
}
