/*
 * Builds the expression tree for compiled ladder logic: each rung's `EqualNode` assignment holds
 * operator, constant, object and function nodes as children, plus the temporary and latch nodes it
 * needs. `EdgeDetect` and `VerticalLink` record which `EqualNode`s, and so which rungs, share an
 * edge-detect function or a vertical branch link. `TmpItemList` hands out temporary slot numbers
 * and frees a slot once the rung being handled is past the last rung that uses it. Most node lists
 * are created on first add, and their count properties return -1 until then. Comparison goes
 * through the virtual `Equals(Node)` overload, which compares `Text` and then the children in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvotec.EZLadder.LDVerify.Compile
{
    /// <summary>
    /// Base of every tree node. `Text` is the identity that equality compares, and children are
    /// kept in insertion order.
    /// </summary>
    public abstract class Node
    {
        /// <summary>
        /// Stays null until `AddChildNode` first runs, so -1 from `ChildrenCount` means no child
        /// was ever added.
        /// </summary>
        protected List<Node> children;
        /// <summary>
        /// Backing store for `Value`; nothing in `Node` itself reads it.
        /// </summary>
        private object value;
        public virtual IndexedProperty<int, Node> Children { get; protected set; }

        /// <summary>
        /// Appends without checking for duplicates, and the order matters because `Equals` compares
        /// children position by position.
        /// </summary>
        public void AddChildNode(Node node)
        {
            if (children == null)
            {
                children = new List<Node>();
            }
            children.Add(node);
        }

        /// <summary>
        /// Returns -1 rather than 0 when no child was ever added; a loop such as `idx &lt;
        /// ChildrenCount` then runs zero times.
        /// </summary>
        public int ChildrenCount
        {
            get
            {
                if (children == null)
                {
                    return -1;
                }
                return children.Count;
            }
        }

        public virtual object Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Fixed by the constructor; `Text` returns it unless a subclass overrides `Text`, as
        /// `TmpNode` does.
        /// </summary>
        private string name;

        public virtual string Text {
            get { return name; } }
        
        public Node(string name)
        {
            this.name = name;
            // The indexer delegates read the `children` field at call time, so they see the list
            // that `AddChildNode` creates later.
            Children = new IndexedProperty<int, Node>(
                            delegate(int idx)
                            {
                                // An index at or past the end, or no list at all, yields null
                                // instead of an exception; a negative index still reaches the List
                                // indexer.
                                if (children == null || idx >= children.Count)
                                {
                                    return null;
                                }
                                return children[idx];
                            },
                            delegate(int idx, Node value)
                            {
                                // Only replaces an existing slot, and writes past the end are
                                // dropped silently, so this indexer cannot grow the list.
                                if (children == null || idx >= children.Count)
                                {
                                    return;
                                }
                                children[idx] = value;
                            });
        }

        /// <summary>
        /// Structural equality: same `Text`, then the same number of children, each equal in order.
        /// The recursive call dispatches to subclass overrides because this overload is virtual.
        /// </summary>
        public virtual bool Equals(Node node)
        {
            if (node == null || Text != node.Text)
            {
                return false;
            }
            // Two nodes without child lists are equal once their text matches, and a node with
            // children never equals one without.
            if (children == null && node.children == null)
            {
                return true;
            }
            if (children == null || node.children == null)
            {
                return false;
            }
            if (children.Count != node.children.Count)
            {
                return false;
            }
            for (int idx = 0; idx < children.Count; ++idx)
            {
                if (!children[idx].Equals(node.children[idx]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Assignment root of one rung. Every instance has the `Text` "=", so equality depends on its
    /// temp nodes, latch nodes and children.
    /// </summary>
    public sealed class EqualNode : Node
    {
        /// <summary>
        /// Read through `RungNumber` by `FirstRung`, `LastRung` and `TmpItemList.RemoveUnused` to
        /// tell how long a shared temporary stays live.
        /// </summary>
        private int rungNum;
        public string latchTmpNodeName;
        public EqualNode(int rungNum) : base("=")
        {
            this.rungNum = rungNum;
            // AssignmentNodes
            AssignmentNodes = new IndexedGetProperty<int, Telvotec.LDDLL.LDObj>(
                                delegate(int idx)
                                {
                                    if (assignmentNodes == null ||
                                        idx >= assignmentNodes.Count)
                                    {
                                        return null;
                                    }
                                    return assignmentNodes[idx];
                                });

            // TmpNodes
            TmpNodes = new IndexedGetProperty<int, TmpNode>(
                            delegate(int idx)
                            {
                                if (tmpNodes == null ||
                                    idx >= tmpNodes.Count)
                                {
                                    return null;
                                }
                                return tmpNodes[idx];
                            });

            // EdgeDetectTmpNodes
            EdgeDetectTmpNodes = new IndexedGetProperty<int, TmpNode>(
                            delegate(int idx)
                            {
                                if (edgeDetectTmpNodes == null ||
                                    idx >= edgeDetectTmpNodes.Count)
                                {
                                    return null;
                                }
                                return edgeDetectTmpNodes[idx];
                            });
            
            // LatchNode
            LatchNodes = new IndexedGetProperty<int, Telvotec.LDDLL.LDObj>(
                            delegate(int idx)
                            {
                                if (latchNodes == null ||
                                    idx >= latchNodes.Count)
                                {
                                    return null;
                                }
                                return latchNodes[idx];
                            });
        }

        public int RungNumber
        {
            get { return rungNum; }
        }

        /// <summary>
        /// Created on first add; `AddNewLatchNode` takes entries back out of it.
        /// </summary>
        private List<Telvotec.LDDLL.LDObj> assignmentNodes;
        public IndexedGetProperty<int, Telvotec.LDDLL.LDObj> AssignmentNodes { get; private set; }
        public int AssignmentNodesCount
        {
            get
            {
                if (assignmentNodes == null)
                {
                    return -1;
                }
                else
                {
                    return assignmentNodes.Count;
                }
            }
        }
        /// <summary>
        /// Appends without a duplicate check.
        /// </summary>
        public void AddAssignmentNode(Telvotec.LDDLL.LDObj node)
        {
            if (assignmentNodes == null)
            {
                assignmentNodes = new List<Telvotec.LDDLL.LDObj>();
            }
            assignmentNodes.Add(node);
        }

        /// <summary>
        /// Merges another `EqualNode`: its assignment objects are appended after this node's own,
        /// and the source list is left unchanged. If the source has none, this node's list is not
        /// created, so its count can stay -1.
        /// </summary>
        public void AddAssignmentNode(EqualNode node)
        {
            if (node.assignmentNodes == null)
            {
                return;
            }
            if (assignmentNodes == null)
            {
                assignmentNodes = new List<Telvotec.LDDLL.LDObj>();
            }
            for (int idx = 0; idx < node.assignmentNodes.Count; ++idx)
            {
                assignmentNodes.Add(node.assignmentNodes[idx]);
            }
        }

        private List<TmpNode> tmpNodes;
        public IndexedGetProperty<int, TmpNode> TmpNodes { get; private set; }
        public int TmpNodesCount
        {
            get
            {
                if (tmpNodes == null)
                {
                    return -1;
                }
                return tmpNodes.Count;
            }
        }
        /// <summary>
        /// Creates a new `TmpNode` for `node` and places it before `tmpNode` when that node is in
        /// the list, otherwise at the end. For example, with `[__tmp0, __tmp1]`,
        /// `AddTmpNode(__tmp1, n)` creates `__tmp2` and gives `[__tmp0, __tmp2, __tmp1]`.
        /// </summary>
        public TmpNode AddTmpNode(TmpNode tmpNode, Node node)
        {
            if (tmpNodes == null)
            {
                tmpNodes = new List<TmpNode>();
            }
            // The number comes from the count before insertion, not from the position or from the
            // highest number present, so text order and list order can differ.
            TmpNode newNode = new TmpNode(tmpNodes.Count, node);

            // if we specified an tmpNode, find the position where the tmp need to be inserted
            // before.
            if (tmpNode != null)
            {
                for (int idx = 0; idx < tmpNodes.Count; ++idx)
                {
                    // `==` compares references here, because none of these classes defines an
                    // equality operator.
                    if (tmpNodes[idx] == tmpNode)
                    {
                        tmpNodes.Insert(idx, newNode);
                        return newNode;
                    }
                }
            }

            // if we did not specify a tmp node, OR if we did specify a tmp node and 
            // didn't find it...insert at the end
            tmpNodes.Add(newNode);
            return newNode;
        }

        /// <summary>
        /// Appends a node that already exists and keeps its own number.
        /// </summary>
        public void AddTmpNode(TmpNode tmpNode)
        {
            if (tmpNodes == null)
            {
                tmpNodes = new List<TmpNode>();
            }
            tmpNodes.Add(tmpNode);
        }

        /// <summary>
        /// Edge-detect temporaries are kept apart from `TmpNodes` and take no part in `Equals`.
        /// </summary>
        public IndexedGetProperty<int, TmpNode> EdgeDetectTmpNodes { get; private set; }
        public int EdgeDetectTmpNodesCount
        {
            get
            {
                if (edgeDetectTmpNodes == null)
                {
                    return -1;
                }
                return edgeDetectTmpNodes.Count;
            }
        }
        private List<TmpNode> edgeDetectTmpNodes;
        public void AddEdgeDetectTmpNode(TmpNode tmpNode)
        {
            if (edgeDetectTmpNodes == null)
            {
                edgeDetectTmpNodes = new List<TmpNode>();
            }
            edgeDetectTmpNodes.Add(tmpNode);
        }

        private List<Telvotec.LDDLL.LDObj> latchNodes;
        /// <summary>
        /// Moves an object from the assignment list to the latch list. `List.Remove` drops only its
        /// first matching occurrence, using the object's own equality.
        /// </summary>
        public void AddNewLatchNode(Telvotec.LDDLL.LDObj pObj)
        {
            assignmentNodes.Remove(pObj);
            if (latchNodes == null)
            {
                latchNodes = new List<Telvotec.LDDLL.LDObj>();
            }
            latchNodes.Add(pObj);
        }
        public IndexedGetProperty<int, Telvotec.LDDLL.LDObj> LatchNodes { get; private set; }
        public int LatchNodesCount
        {
            get
            {
                if (latchNodes == null)
                {
                    return -1;
                }
                return latchNodes.Count;
            }
        }

        /// <summary>
        /// Checks `Text`, then the runtime type, then the temp nodes and latch nodes in order, then
        /// the children via `base.Equals`. The rung number, assignment nodes and edge-detect
        /// temporaries are not compared.
        /// </summary>
        public override bool Equals(Node node)
        {
            if (node == null || Text != node.Text)
            {
                return false;
            }

            // check tmp nodes are the same
            if (this.GetType() != node.GetType())
            {
                return false;
            }
            EqualNode eqNode = node as EqualNode;
            if (this.TmpNodesCount != eqNode.TmpNodesCount)
            {
                return false;
            }
            // The counts already match, so both sides have the same length; with -1 the loop does
            // not run.
            for (int idx = 0; idx < this.TmpNodesCount; ++idx)
            {
                // `TmpNode` has no `Equals` override, so this compares the generated "__tmpN" text
                // and any added children; `ChildNode` takes no part.
                if (!this.TmpNodes[idx].Equals(eqNode.TmpNodes[idx]))
                {
                    return false;
                }
            }

            if (this.LatchNodesCount != eqNode.LatchNodesCount)
            {
                return false;
            }
            for (int idx = 0; idx < this.LatchNodesCount; ++idx)
            {
                if (!this.LatchNodes[idx].Equals(eqNode.LatchNodes[idx]))
                {
                    return false;
                }
            }
            // Repeats the text check and then compares the child lists.
            return base.Equals(node);
        }
    }

    /// <summary>
    /// One edge-detect function node together with every `EqualNode` that references it. `tmpNum`
    /// starts at -1 until a temporary number is given to it.
    /// </summary>
    public sealed class EdgeDetect
    {
        LDObjFunctionNode node;
        List<EqualNode> equalNodes;
        public int tmpNum { get; set; }
        public TmpNode tmpNode { get; set; }

        /// <summary>
        /// The reference list is created here, so `EqualNodesCount` returns 0, not -1, before any
        /// reference is added.
        /// </summary>
        public EdgeDetect(LDObjFunctionNode node)
        {
            tmpNum = -1;
            this.node = node;
            equalNodes = new List<EqualNode>();

            EqualNodes = new IndexedGetProperty<int, EqualNode>(
                            delegate(int idx)
                            {
                                if (equalNodes == null ||
                                    idx >= equalNodes.Count)
                                {
                                    return null;
                                }
                                return equalNodes[idx];
                            });
        }

        public LDObjFunctionNode EdgeDetectNode
        {
            get { return node; }
        }

        public int EqualNodesCount
        {
            get { return equalNodes.Count; }
        }
        public IndexedGetProperty<int, EqualNode> EqualNodes { get; private set; }

        /// <summary>
        /// Appends even if the same `EqualNode` is already listed; `RemoveReference` then removes
        /// every copy.
        /// </summary>
        public void AddReference(EqualNode equalNode, Node parentNode)
        {
            equalNodes.Add(equalNode);
        }

        /// <summary>
        /// Removes every entry that is this same instance. `Remove` finds the one at `idx`, because
        /// earlier matches were already removed.
        /// </summary>
        public void RemoveReference(EqualNode equalNodeToRemove)
        {
            for (int idx = 0; idx < equalNodes.Count; ++idx)
            {
                if (equalNodes[idx] == equalNodeToRemove)
                {
                    equalNodes.Remove(equalNodes[idx]);
                    // Steps back so the element that shifted into `idx` is examined too. For `[A,
                    // B, B, C]` with B, both Bs go and the result is `[A, C]`.
                    idx -= 1;
                }
            }
        }
        /// <summary>
        /// Both properties need at least one reference, otherwise the List indexer throws. They use
        /// the order in which references were added, so `LastRung` is the highest rung only if
        /// references came in rung order.
        /// </summary>
        public int FirstRung
        {
            get { return equalNodes[0].RungNumber; }
        }
        public int LastRung
        {
            get { return equalNodes[equalNodes.Count - 1].RungNumber; }
        }
    }

    /// <summary>
    /// Keeps one `EdgeDetect` per function object, so all rungs that share that object are grouped
    /// together.
    /// </summary>
    public sealed class EdgeDetectList : List<EdgeDetect>
    {
        /// <summary>
        /// Adds to the group whose function node has the same `LDObj` (compared with `==`), or
        /// starts a new group when none matches.
        /// </summary>
        public unsafe void AddReference(LDObjFunctionNode node, EqualNode equalNode, Node parentNode)
        {
            for (int idx = 0; idx < this.Count; ++idx)
            {
                if (this[idx].EdgeDetectNode.LDObj == node.LDObj)
                {
                    this[idx].AddReference(equalNode, parentNode);
                    return;
                }
            }
            EdgeDetect newNode = new EdgeDetect(node);
            Add(newNode);
            newNode.AddReference(equalNode, parentNode);
        }

        /// <summary>
        /// Drops the `EqualNode` from every group and discards groups left empty, so each remaining
        /// group still has a rung for `FirstRung` and `LastRung`.
        /// </summary>
        public void RemoveReference(EqualNode equalNode)
        {
            for (int idx = 0; idx < this.Count; ++idx)
            {
                this[idx].RemoveReference(equalNode);
                if (this[idx].EqualNodesCount == 0)
                {
                    Remove(this[idx]);
                    // Re-examines the index after a removal shifts the following group into it.
                    idx -= 1;
                }
            }
        }

    }
    /// <summary>
    /// Table of temporary slots: an entry's index is its temporary number and null marks a free
    /// slot. Entries are nulled rather than removed, so the indices of live entries never shift.
    /// </summary>
    public class TmpItemList : List<Object>
    {
        /// <summary>
        /// Frees the slots of `EdgeDetect` and `VerticalLink` entries whose last rung is before
        /// this `EqualNode`'s rung; entries of any other type stay.
        /// </summary>
        public void RemoveUnused(EqualNode equalNode)
        {
            int curRung = equalNode.RungNumber;
            for (int idx = 0; idx < this.Count; ++idx)
            {
                if (this[idx] != null)
                {
                    // remove edge detect tmps
                    if (this[idx] is EdgeDetect)
                    {
                        EdgeDetect edgeDetect = this[idx] as EdgeDetect;
                        // Strictly less than, so an entry still used on the current rung is kept:
                        // with `curRung` 4, an entry whose last rung is 3 is freed but one whose
                        // last rung is 4 is not.
                        if (edgeDetect.LastRung < curRung)
                        {
                            this[idx] = null;
                        }
                    }
                    // lets also remove horizontal tmp links 
                    else if (this[idx] is VerticalLink)
                    {
                        VerticalLink verLink = this[idx] as VerticalLink;
                        if (verLink.LastRung < curRung)
                        {
                            this[idx] = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the slot already holding `obj` (by reference); otherwise reuses the first free
        /// slot, or appends. For `[A, null, B]`: B gives 2, and a new C goes into slot 1.
        /// </summary>
        public int GetTmpIndex(object obj)
        {
            if (this.Count == 0)
            {
                Add(obj);
                return 0;
            }
            int availableSpot = -1;
            for (int idx = 0; idx < this.Count; ++idx)
            {
                // The first free slot is only remembered while the scan goes on, because `obj` may
                // already sit at a later index.
                if (this[idx] == null && availableSpot == -1)
                {
                    availableSpot = idx;
                }
                else if (this[idx] != null && this[idx] == obj)
                {
                    return idx;
                }
            }
            // No free slot and no match, so the table grows by one and the new index equals the
            // old count.
            if (availableSpot == -1)
            {
                availableSpot = this.Count;
                Add(obj);
            }
            else
            {
                this[availableSpot] = obj;
            }
            return availableSpot;
        }
    }

    /// <summary>
    /// A vertical branch link shared across rungs, holding the horizontal links that feed it and
    /// the `EqualNode`s that use it. `TmpNum` is -1 until a temporary is given to it.
    /// </summary>
    public sealed class VerticalLink
    {
        List<EqualNode> equalNodes;

        List<Telvotec.LDDLL.Link> horLink;
        Telvotec.LDDLL.Link verLink;
        Node node;

        public int TmpNum { get; set; }

        public List<Telvotec.LDDLL.Link> HorLink { get { return horLink; } }
        public Telvotec.LDDLL.Link VerLink { get { return verLink; } }
        public Node Node { get { return node; } }

        /// <summary>
        /// Starts with one `EqualNode` and one horizontal link, and nothing removes them, so
        /// `FirstRung` and `LastRung` always have an entry.
        /// </summary>
        public VerticalLink(EqualNode equalNode, Telvotec.LDDLL.Link horLink, Telvotec.LDDLL.Link verLink, Node node)
        {
            equalNodes = new List<EqualNode>();
            equalNodes.Add(equalNode);
            this.horLink = new List<Telvotec.LDDLL.Link>();
            this.horLink.Add(horLink);
            this.verLink = verLink;
            this.node = node;
            TmpNum = -1;
        }

        /// <summary>
        /// Matches on the vertical link, and also on node `Text` when a node is given. Both
        /// arguments null never match.
        /// </summary>
        public bool Equals(Telvotec.LDDLL.Link link, Node node)
        {
            if (link == null && node == null)
            {
                return false;
            }
            if (node != null)
            {
                if (verLink.Equals(link))
                {
                    return this.node.Text == node.Text;
                }
                return false;
            }
            return verLink.Equals(link);
        }

        /// <summary>
        /// Horizontal links are kept without duplicates, but the `EqualNode` is appended every
        /// time.
        /// </summary>
        public void AddHorLink(EqualNode equalNode, Telvotec.LDDLL.Link horLink)
        {
            if (this.horLink.IndexOf(horLink) == -1)
            {
                this.horLink.Add(horLink);
            }
            equalNodes.Add(equalNode);
        }

        /// <summary>
        /// Taken in the order `EqualNode`s were added, the same as in `EdgeDetect`.
        /// </summary>
        public int FirstRung
        {
            get { return equalNodes[0].RungNumber; }
        }

        public int LastRung
        {
            get { return equalNodes[equalNodes.Count - 1].RungNumber; }
        }
    }

    public sealed class VerticalLinkList : List<VerticalLink>
    {
        /// <summary>
        /// Calls `List&lt;T&gt;.Find` with a predicate; the result is the first match or null.
        /// </summary>
        public VerticalLink Find(Telvotec.LDDLL.Link link, Node node)
        {
            return this.Find(delegate(VerticalLink cmp) { return cmp.Equals(link, node); });
        }

        /// <summary>
        /// Returns the existing entry for this vertical link and node after recording the new
        /// horizontal link and rung, or adds and returns a new one. Two calls with the same
        /// `verLink` and node therefore share one `VerticalLink`.
        /// </summary>
        public VerticalLink AddVerticalLink(EqualNode equalNode, Telvotec.LDDLL.Link horLink, Telvotec.LDDLL.Link verLink, Node node)
        {
            VerticalLink ver = Find(verLink, node);
            if (ver == null)
            {
                ver = new VerticalLink(equalNode, horLink, verLink, node);
                Add(ver);
            }
            else
            {
                ver.AddHorLink(equalNode, horLink);
            }
            return ver;
        }

    }

    /// <summary>
    /// Temporary value node. The base name "TMP" is never seen through `Text`, which is generated
    /// from the number.
    /// </summary>
    public sealed class TmpNode : Node
    {
        int tmpNum;
        private Node childNode;
        private string text;
        /// <summary>
        /// Number 2 gives the `Text` "__tmp2".
        /// </summary>
        public TmpNode(int tmpNum, Node node) : base("TMP")
        {
            this.tmpNum = tmpNum;
            this.childNode = node;
            text = String.Format("__tmp{0}", this.tmpNum);
        }
        /// <summary>
        /// The prefix is given: name "t" with number 4 gives "t4".
        /// </summary>
        public TmpNode(int tmpNum, string name, Node node) : base("TMP")
        {
            this.tmpNum = tmpNum;
            this.childNode = node;
            text = String.Format("{0}{1}", name, this.tmpNum);
        }
        public override string Text
        {
            get { return text; }
        }
        public Node ChildNode
        {
            get { return this.childNode; }
        }
    }

    /// <summary>
    /// Leaf for one ladder object, named by its variable name.
    /// </summary>
    public sealed class LDObjNode : Node
    {
        Telvotec.LDDLL.LDObj ldObj;
        private LDObjNode(Telvotec.LDDLL.LDObj ldObj) : base(ldObj.sVarName)
        {
            this.ldObj = ldObj;
        }
        public Telvotec.LDDLL.LDObj LDObj { get { return ldObj; } }

        /// <summary>
        /// Besides text and children, requires the other node to be an `LDObjNode` with the same
        /// `lType`.
        /// </summary>
        public override bool Equals(Node node)
        {
            if (node == null || Text != node.Text)
            {
                return false;
            }
            LDObjNode objNode = node as LDObjNode;
            if (objNode == null || objNode.LDObj.lType != LDObj.lType)
            {
                return false;
            }
            return base.Equals(node);
        }
    }

    /// <summary>
    /// Boolean constant whose `Text` is "True" or "False". The value is stored in this class's own
    /// `value` property, not in `Node.Value`.
    /// </summary>
    public sealed class ConstantNode : Node
    {
        public object value { get; private set; }
        public ConstantNode(bool val) : base(val.ToString())
        {
            value = val;
        }
    }

    /// <summary>
    /// Series section of a rung. The four links mark where it starts and ends, and take no part in
    /// `Equals`.
    /// </summary>
    public sealed class AndNode : Node
    {
        public AndNode() : base("AND")
        {
        }

        public Telvotec.LDDLL.Link StartHorLink { get; set; }
        public Telvotec.LDDLL.Link StartVerLink { get; set; }
        public Telvotec.LDDLL.Link EndHorLink { get; set; }
        public Telvotec.LDDLL.Link EndVerLink { get; set; }
    }

    /// <summary>
    /// Parallel section of a rung, with the same start and end links as `AndNode`.
    /// </summary>
    public sealed class OrNode : Node
    {
        public OrNode() : base("OR")
        {
        }

        public Telvotec.LDDLL.Link StartHorLink { get; set; }
        public Telvotec.LDDLL.Link StartVerLink { get; set; }
        public Telvotec.LDDLL.Link EndHorLink { get; set; }
        public Telvotec.LDDLL.Link EndVerLink { get; set; }
    }

    /// <summary>
    /// Function-block node with numbered input and output pins, each list created on first add.
    /// </summary>
    public sealed class LDObjFunctionNode : Node
    {
        Telvotec.LDDLL.LDObj ldObj;
        List<LDInputNode> ldInputNodes;
        List<LDOutputNode> ldOutputNodes;

        public LDObjFunctionNode(Telvotec.LDDLL.LDObj ldObj) : base(ldObj.sVarName)
        {
            LdInputNodes = new IndexedGetProperty<int, LDInputNode>(
                                    delegate(int idx)
                                    {
                                        if (ldInputNodes == null ||
                                            idx >= ldInputNodes.Count)
                                        {
                                            return null;
                                        }
                                        return ldInputNodes[idx];
                                    });

            LdOutputNodes = new IndexedGetProperty<int, LDOutputNode>(
                                    delegate(int idx)
                                    {
                                        if (ldOutputNodes == null ||
                                            idx >= ldOutputNodes.Count)
                                        {
                                            return null;
                                        }
                                        return ldOutputNodes[idx];
                                    });

            this.ldObj = ldObj;
        }

        public Telvotec.LDDLL.LDObj LDObj
        {
            get
            {
                return ldObj;
            }
        }



        public IndexedGetProperty<int, LDInputNode> LdInputNodes { get; private set; }
        public int LdInputNodesCount
        {
            get
            {
                if (ldInputNodes == null)
                {
                    return -1;
                }
                return ldInputNodes.Count;
            }
        }

        public void AddLdInputNode(LDInputNode node)
        {
            if (ldInputNodes == null)
            {
                ldInputNodes = new List<LDInputNode>();
            }
            ldInputNodes.Add(node);
        }

        /// <summary>
        /// Linear search by pin number that returns the first match or null. It expects
        /// `AddLdInputNode` to have run at least once.
        /// </summary>
        public LDInputNode GetLdInputNode(int ldInputNum)
        {
            for (int idx = 0; idx < ldInputNodes.Count; ++idx)
            {
                if (ldInputNodes[idx].ldInputNum == ldInputNum)
                {
                    return ldInputNodes[idx];
                }
            }
            return null;
        }

        public IndexedGetProperty<int, LDOutputNode> LdOutputNodes { get; private set; }
        public int LdOutputNodeCount
        {
            get
            {
                if (ldOutputNodes == null)
                {
                    return -1;
                }
                return ldOutputNodes.Count;
            }
        }

        public void AddLdOutputNode(LDOutputNode node)
        {
            if (ldOutputNodes == null)
            {
                ldOutputNodes = new List<LDOutputNode>();
            }
            ldOutputNodes.Add(node);
        }

        /// <summary>
        /// Unlike the input lookup, this returns null when no output was ever added.
        /// </summary>
        public LDOutputNode GetLdOutputNode(int ldOutputNum)
        {
            if (ldOutputNodes == null)
            {
                return null;
            }
            for (int idx = 0; idx < ldOutputNodes.Count; ++idx)
            {
                if (ldOutputNodes[idx].ldOutputNum == ldOutputNum)
                {
                    return ldOutputNodes[idx];
                }
            }
            return null;
        }

        /// <summary>
        /// Compares text, type, input pins and output pins in order, then the children.
        /// </summary>
        public override bool Equals(Node node)
        {
            if (node == null || Text != node.Text)
            {
                return false;
            }
            if (this.GetType() != node.GetType())
            {
                return false;
            }
            LDObjFunctionNode funcNode = node as LDObjFunctionNode;
            if (this.LdInputNodesCount != funcNode.LdInputNodesCount)
            {
                return false;
            }
            for (int idx = 0; idx < this.LdInputNodesCount; ++idx)
            {
                // Pins compare through `Node.Equals`, whose `Text` holds the pin number, so this
                // matches pin numbers and children.
                if (!ldInputNodes[idx].Equals(funcNode.ldInputNodes[idx]))
                {
                    return false;
                }
            }

            if (this.LdOutputNodeCount != funcNode.LdOutputNodeCount)
            {
                return false;
            }
            for (int idx = 0; idx < this.LdOutputNodeCount; ++idx)
            {
                if (!this.LdOutputNodes[idx].Equals(funcNode.LdOutputNodes[idx]))
                {
                    return false;
                }
            }
            return base.Equals(node);
        }

    }

    /// <summary>
    /// Node for a jump label, named by the object's variable name.
    /// </summary>
    public sealed class LDObjJumpLabelNode : Node
    {
        Telvotec.LDDLL.LDObj ldObj;
        private LDObjJumpLabelNode(Telvotec.LDDLL.LDObj ldObj) : base(ldObj.sVarName)
        {
            this.ldObj = ldObj;
        }
    }

    public sealed class LDInputNode : Node
    {
        public int ldInputNum { get; private set; }
        /// <summary>
        /// Pin 2 gives the `Text` "LdInputNode 2", so equal text means equal pin numbers.
        /// </summary>
        public LDInputNode(int ldInputNum) : base(String.Format("LdInputNode {0}", ldInputNum))
        {
            this.ldInputNum = ldInputNum;
        }
    }

    public sealed class LDOutputNode : Node
    {
        public int ldOutputNum { get; private set; }
        /// <summary>
        /// Pin 2 gives the `Text` "LdOutputNode 2".
        /// </summary>
        public LDOutputNode(int ldOutputNum) : base(String.Format("LdOutputNode {0}", ldOutputNum))
        {
            this.ldOutputNum = ldOutputNum;
        }
    }

    public sealed class LDOutputNodeGlobal : Node
    {
        Telvotec.LDDLL.LDObj ldObj;
        public int ldOutputNum { get; private set; }
        public int funcOutputNum { get; private set; }
        /// <summary>
        /// The `Text` combines both numbers and the function output name that `ldObj` reports for
        /// `funcOutputNum`.
        /// </summary>
        private LDOutputNodeGlobal(Telvotec.LDDLL.LDObj ldObj, int ldOutputNum, int funcOutputNum)
            : base(String.Format("LDOutputNodeGlobal {0}, {1}, {2}", ldOutputNum, funcOutputNum, ldObj.GetFunctionOutputName(funcOutputNum)))
        {
            this.ldObj = ldObj;
            this.ldOutputNum = ldOutputNum;
            this.funcOutputNum = funcOutputNum;
        }
    }
}
