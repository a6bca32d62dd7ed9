/*
 * Wraps a native CLDObj pointer together with its numbered input and output connection nodes.
 * Inputs and outputs are kept in lists created on first add, in insertion order. The Count
 * properties return -1 until that first add, the indexed getters return null when out of range,
 * and the Get methods scan for the first node whose number matches. EdgeDetectList uses the
 * pointer to group references to the same object, while Equals compares structure.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    public sealed unsafe class LDObjFunctionNode : Node
    {
        private CLDObj* _pObj;
        private List<LDInputNode> ldInputNodes;
        private List<LDOutputNode> ldOutputNodes;

        public CLDObj* pObj
        {
            get
            {
                return this._pObj;
            }
        }

        public LDInputNode get_LdInputNodes(int idx)
        {
            List<LDInputNode> list = this.ldInputNodes;
            if (list != null && idx < list.Count)
            {
                return this.ldInputNodes[idx];
            }
            return null;
        }

        public int LdInputNodesCount
        {
            get
            {
                List<LDInputNode> list = this.ldInputNodes;
                if (list == null)
                {
                    return -1;
                }
                return list.Count;
            }
        }

        public void AddLdInputNode(LDInputNode node)
        {
            if (this.ldInputNodes == null)
            {
                this.ldInputNodes = new List<LDInputNode>();
            }
            this.ldInputNodes.Add(node);
        }

        /// <summary>
        /// A linear scan returns the first input with this number, or null, so any duplicate number
        /// after it is never returned. The input list must already have been created by
        /// AddLdInputNode, since it is read here without a null check.
        /// </summary>
        public LDInputNode GetLdInputNode(int ldInputNum)
        {
            int i = 0;
            if (0 < this.ldInputNodes.Count)
            {
                do
                {
                    if (this.ldInputNodes[i].ldInputNum == ldInputNum)
                    {
                        return this.ldInputNodes[i];
                    }
                    i++;
                }
                while (i < this.ldInputNodes.Count);
            }
            return null;
        }

        [IndexerName("LdOutputNodes")]
        public LDOutputNode this[int idx]
        {
            get
            {
                List<LDOutputNode> list = this.ldOutputNodes;
                if (list != null && idx < list.Count)
                {
                    return this.ldOutputNodes[idx];
                }
                return null;
            }
        }

        public int LdOutputNodeCount
        {
            get
            {
                List<LDOutputNode> list = this.ldOutputNodes;
                if (list == null)
                {
                    return -1;
                }
                return list.Count;
            }
        }

        public void AddLdOutputNode(LDOutputNode node)
        {
            if (this.ldOutputNodes == null)
            {
                this.ldOutputNodes = new List<LDOutputNode>();
            }
            this.ldOutputNodes.Add(node);
        }

        /// <summary>
        /// Works the same way for outputs: the first match wins, the result is null when none
        /// match, and at least one AddLdOutputNode call must come first.
        /// </summary>
        public LDOutputNode GetLdOutputNode(int ldOutputNum)
        {
            int i = 0;
            if (0 < this.ldOutputNodes.Count)
            {
                do
                {
                    if (this.ldOutputNodes[i].ldOutputNum == ldOutputNum)
                    {
                        return this.ldOutputNodes[i];
                    }
                    i++;
                }
                while (i < this.ldOutputNodes.Count);
            }
            return null;
        }

        /// <summary>
        /// Equality requires matching Text and exact runtime type, then the same inputs and outputs
        /// pairwise in list order, then base equality. The native pointer itself is not compared in
        /// this method.
        /// </summary>
        public sealed override bool Equals(Node node)
        {
            if (node != null && !(this.Text != node.Text))
            {
                if (base.GetType() != node.GetType())
                {
                    return false;
                }
                LDObjFunctionNode lDObjFunctionNode = node as LDObjFunctionNode;
                // Counts include -1 for an uncreated list, so -1 matches only -1, and the loop is
                // skipped when both are -1.
                if (this.LdInputNodesCount != lDObjFunctionNode.LdInputNodesCount)
                {
                    return false;
                }
                int i = 0;
                if (i < this.LdInputNodesCount)
                {
                    do
                    {
                        // Compares both nodes' private lists element by element at the same index,
                        // so the same inputs added in a different order can compare unequal.
                        if (!this.ldInputNodes[i].Equals(lDObjFunctionNode.ldInputNodes[i]))
                        {
                            return false;
                        }
                        i++;
                    }
                    while (i < this.LdInputNodesCount);
                }
                if (this.LdOutputNodeCount != lDObjFunctionNode.LdOutputNodeCount)
                {
                    return false;
                }
                int j = 0;
                if (j < this.LdOutputNodeCount)
                {
                    do
                    {
                        // Outputs go through the indexer, which stays in range here because both
                        // counts were checked equal.
                        if (!this[j].Equals(lDObjFunctionNode[j]))
                        {
                            return false;
                        }
                        j++;
                    }
                    while (j < this.LdOutputNodeCount);
                }
                return base.Equals(node);
            }
            return false;
        }
    }
}
