/*
 * Tracks one function node together with every EqualNode that references it, in the order they
 * were added, so callers can read the rung span those references cover. EdgeDetectList creates
 * these objects and drives AddReference and RemoveReference on them. The public tmpNum and tmpNode
 * fields are not used by this class beyond tmpNum's starting value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    public sealed class EdgeDetect
    {
        public int tmpNum;
        public TmpNode tmpNode;
        private LDObjFunctionNode node;
        private List<EqualNode> equalNodes;

        public LDObjFunctionNode EdgeDetectNode
        {
            get
            {
                return this.node;
            }
        }

        public int EqualNodesCount
        {
            get
            {
                return this.equalNodes.Count;
            }
        }

        [IndexerName("EqualNodes")]
        public EqualNode this[int idx]
        {
            get
            {
                List<EqualNode> list = this.equalNodes;
                if (list != null && idx < list.Count)
                {
                    return this.equalNodes[idx];
                }
                return null;
            }
        }

        public EdgeDetect(LDObjFunctionNode node)
        {
            // Starts at -1, and nothing in this class changes it afterwards.
            this.tmpNum = -1;
            this.node = node;
            this.equalNodes = new List<EqualNode>();
        }

        /// <summary>
        /// The same EqualNode can be appended more than once, and each copy is a separate entry.
        /// </summary>
        public void AddReference(EqualNode equalNode, Node parentNode)
        {
            this.equalNodes.Add(equalNode);
        }

        public void RemoveReference(EqualNode equalNode)
        {
            int i = 0;
            if (0 < this.equalNodes.Count)
            {
                do
                {
                    if (this.equalNodes[i] == equalNode)
                    {
                        this.equalNodes.Remove(this.equalNodes[i]);
                        // Stepping back keeps the scan on the element that slid into slot i after
                        // the removal, so consecutive matches are all removed.
                        i--;
                    }
                    i++;
                }
                while (i < this.equalNodes.Count);
            }
        }

        public int FirstRung
        {
            get
            {
                // Rung of the earliest-added reference, so the list must be non-empty.
                return this.equalNodes[0].RungNumber;
            }
        }

        public int LastRung
        {
            get
            {
                // Rung of the most recently added reference.
                return this.equalNodes[this.equalNodes.Count - 1].RungNumber;
            }
        }
    }
}
