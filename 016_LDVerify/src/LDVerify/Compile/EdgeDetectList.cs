/*
 * Groups EqualNode references by the native object pointer of their function node. It keeps one
 * EdgeDetect per distinct pointer and discards an entry once its last reference is removed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    [DefaultMember("Item")]
    public sealed unsafe class EdgeDetectList : List<EdgeDetect>
    {
        public void AddReference(LDObjFunctionNode node, EqualNode equalNode, Node parentNode)
        {
            int i = 0;
            if (0 < base.Count)
            {
                do
                {
                    // Identity is the raw pointer, not the node's Text or Equals, so two wrappers
                    // around the same native object share one entry.
                    if (this[i].EdgeDetectNode.pObj == node.pObj)
                    {
                        this[i].AddReference(equalNode, parentNode);
                        return;
                    }
                    i++;
                }
                while (i < base.Count);
            }
            // No entry matched, so the first reference creates a new EdgeDetect at the end of the
            // list.
            EdgeDetect edgeDetect = new EdgeDetect(node);
            base.Add(edgeDetect);
            edgeDetect.AddReference(equalNode, parentNode);
        }

        public void RemoveReference(EqualNode equalNode)
        {
            int i = 0;
            if (0 < base.Count)
            {
                do
                {
                    this[i].RemoveReference(equalNode);
                    if (this[i].EqualNodesCount == 0)
                    {
                        base.Remove(this[i]);
                        // Compensates for the removal so the next entry, now at index i, is still
                        // visited.
                        i--;
                    }
                    i++;
                }
                while (i < base.Count);
            }
        }
    }
}
