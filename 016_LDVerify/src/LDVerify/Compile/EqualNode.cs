/*
 * Holds the LDObj targets one assignment writes, the temporary nodes it needs and targets moved to
 * a separate latch list, and provides structural equality over these. Each list is created only on
 * its first add, so the Count properties return -1 for a list never created. Equals relies on this
 * by comparing counts first. AddNewLatchNode moves a target out of the assignment list, so
 * AddAssignmentNode must have run before it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvotec.LDDLL;

namespace LDVerify.Compile
{
    public sealed class EqualNode : Node
    {
        private List<LDObj> assignmentNodes;
        private List<TmpNode> tmpNodes;
        private List<LDObj> latchNodes;
        /// <summary>
        /// Read through RungNumber, and EdgeDetect uses it for FirstRung and LastRung.
        /// </summary>
        private int rungNum;
        public string latchTmpNodeName;

        public int RungNumber
        {
            get
            {
                return this.rungNum;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when no targets were added or idx is past the end.
        /// </summary>
        public LDObj get_AssignmentNodes(int idx)
        {
            List<LDObj> list = this.assignmentNodes;
            if (list != null && idx < list.Count)
            {
                return this.assignmentNodes[idx];
            }
            return null;
        }

        public int AssignmentNodesCount
        {
            get
            {
                List<LDObj> list = this.assignmentNodes;
                if (list == null)
                {
                    // A value of -1 marks a list that was never created, which is distinct from a
                    // count of zero.
                    return -1;
                }
                return list.Count;
            }
        }

        /// <summary>
        /// Copies the other node's targets onto the end of this list in their order. If the other
        /// node has no list, nothing happens and this list may stay uncreated.
        /// </summary>
        public void AddAssignmentNode(EqualNode node)
        {
            if (node.assignmentNodes != null)
            {
                if (this.assignmentNodes == null)
                {
                    this.assignmentNodes = new List<LDObj>();
                }
                int i = 0;
                if (0 < node.assignmentNodes.Count)
                {
                    do
                    {
                        this.assignmentNodes.Add(node.assignmentNodes[i]);
                        i++;
                    }
                    while (i < node.assignmentNodes.Count);
                }
            }
        }

        public void AddAssignmentNode(LDObj node)
        {
            if (this.assignmentNodes == null)
            {
                this.assignmentNodes = new List<LDObj>();
            }
            this.assignmentNodes.Add(node);
        }

        public TmpNode get_TmpNodes(int idx)
        {
            List<TmpNode> list = this.tmpNodes;
            if (list != null && idx < list.Count)
            {
                return this.tmpNodes[idx];
            }
            return null;
        }

        public int TmpNodesCount
        {
            get
            {
                List<TmpNode> list = this.tmpNodes;
                if (list == null)
                {
                    return -1;
                }
                return list.Count;
            }
        }

        public void AddTmpNode(TmpNode tmpNode)
        {
            if (this.tmpNodes == null)
            {
                this.tmpNodes = new List<TmpNode>();
            }
            this.tmpNodes.Add(tmpNode);
        }

        /// <summary>
        /// Creates a temporary node with the current list length as its first argument and places
        /// it just before tmpNode if tmpNode is in the list, else at the end. With [A, B] and
        /// tmpNode B, the new node gets 2 and the list becomes [A, new, B]. With tmpNode null or
        /// absent, the list becomes [A, B, new].
        /// </summary>
        public TmpNode AddTmpNode(TmpNode tmpNode, Node node)
        {
            if (this.tmpNodes == null)
            {
                this.tmpNodes = new List<TmpNode>();
            }
            TmpNode tmpNode2 = new TmpNode(this.tmpNodes.Count, node);
            if (tmpNode != null)
            {
                int i = 0;
                if (0 < this.tmpNodes.Count)
                {
                    do
                    {
                        // Matching is by reference, so only that exact instance counts.
                        if (this.tmpNodes[i] == tmpNode)
                        {
                            this.tmpNodes.Insert(i, tmpNode2);
                            return tmpNode2;
                        }
                        i++;
                    }
                    while (i < this.tmpNodes.Count);
                }
            }
            this.tmpNodes.Add(tmpNode2);
            return tmpNode2;
        }

        /// <summary>
        /// Moves pObj from the assignment targets to the latch targets, and the assignment list
        /// must already exist. If pObj was not in that list, it is still added as a latch.
        /// </summary>
        public void AddNewLatchNode(LDObj pObj)
        {
            this.assignmentNodes.Remove(pObj);
            if (this.latchNodes == null)
            {
                this.latchNodes = new List<LDObj>();
            }
            this.latchNodes.Add(pObj);
        }

        [IndexerName("LatchNodes")]
        public LDObj this[int idx]
        {
            get
            {
                List<LDObj> list = this.latchNodes;
                if (list != null && idx < list.Count)
                {
                    return this.latchNodes[idx];
                }
                return null;
            }
        }

        public int LatchNodesCount
        {
            get
            {
                List<LDObj> list = this.latchNodes;
                if (list == null)
                {
                    return -1;
                }
                return list.Count;
            }
        }

        /// <summary>
        /// Two nodes match only when they have the same Text, the same exact runtime type, the same
        /// temporary nodes and latch targets in the same order, and then pass base equality.
        /// Assignment targets and rung number are not compared here.
        /// </summary>
        public sealed override bool Equals(Node node)
        {
            if (node != null && !(this.Text != node.Text))
            {
                if (base.GetType() != node.GetType())
                {
                    return false;
                }
                EqualNode equalNode = node as EqualNode;
                // Counts are compared before the loops, so a missing list (-1) matches only
                // another missing list, and the loop below is skipped for it.
                if (this.TmpNodesCount != equalNode.TmpNodesCount)
                {
                    return false;
                }
                int i = 0;
                if (i < this.TmpNodesCount)
                {
                    do
                    {
                        if (!this.get_TmpNodes(i).Equals(equalNode.get_TmpNodes(i)))
                        {
                            return false;
                        }
                        i++;
                    }
                    while (i < this.TmpNodesCount);
                }
                if (this.LatchNodesCount != equalNode.LatchNodesCount)
                {
                    return false;
                }
                int j = 0;
                if (j < this.LatchNodesCount)
                {
                    do
                    {
                        // Latch targets use object equality, not the Node overload.
                        if (!((object)this[j]).Equals((object)equalNode[j]))
                        {
                            return false;
                        }
                        j++;
                    }
                    while (j < this.LatchNodesCount);
                }
                return base.Equals(node);
            }
            return false;
        }
    }
}
