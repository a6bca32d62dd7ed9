/*
 * Builds one EqualNode expression tree per rung and keeps the kept rungs in order in
 * listCompileNodes. ProcessRung resets the per-rung fields, grows the tree through Process from
 * the rung's link, then drops the tree, folds it into the previous equal entry, or appends it.
 * FindDuplicates shares repeated subtrees under OR nodes through temporaries, and
 * ReplaceEdgeDetectNode swaps an edge-detect function node for a temporary.
 */
using System;
using System.Collections.Generic;
using Telvotec.EZLadder.LDVerify;
using Telvotec.EZLadder.LDVerify.Compile;

namespace LDVerify.Compile
{
    public partial class Compile : IDisposable
    {
		/// <summary>
		/// Kept rungs in order; ProcessRung appends each new EqualNode or folds it into the last
		/// entry when both assign and compare equal.
		/// </summary>
		protected List<EqualNode> listCompileNodes;
		protected EdgeDetectList edgeDetectList;
		protected VerticalLinkList verticalLinkList;
		protected EqualNode equalNode;
        protected AndNode andNode;
        protected OrNode orNode;
        protected TmpNode tmpNode;
        protected int maxTmpNodes;
        protected int maxEdgeDetectTmpNodes;
        protected TmpItemList tmpItemList;
        protected List<Node> procVerLinkFifo;
		protected unsafe CLink *pHorLinkSegStart;
		protected unsafe CLink *pHorLinkSegEnd;
		protected unsafe CLink *pVerLinkSegStart;
		protected unsafe CLink *pVerLinkSegEnd;
		protected unsafe CLink *pHorLinkProcessing;
		protected unsafe CLink *pVerLinkProcessing;
		protected unsafe CLDData* m_pLdData;
		protected GenerateTargetCode generateTargetCode;
		protected unsafe CFunctionBlockList *m_plsFunctionBlockList;

		/// <summary>
		/// Called by the unmanaged code that wraps this class.
		/// </summary>
		unsafe public bool ProcessRung(int rungNum, CLink *pLink)
		{
			System.Diagnostics.Debug.Assert(pLink->nType == 2);
			andNode = null;
			orNode = null;
			equalNode = new EqualNode(rungNum);
			procVerLinkFifo = new List<Node>();
			if (!Process(equalNode, pLink, true))
			{
				equalNode = null;
				return false;
			}
			// A node whose child, temporary, edge-detect and latch counts are all -1 is not kept,
			// yet the rung still reports success.
			if (equalNode.ChildrenCount == -1 && equalNode.TmpNodesCount == -1 && equalNode.EdgeDetectTmpNodesCount == -1 && equalNode.LatchNodesCount == -1)
			{
				equalNode = null;
				return true;
			}
			// Consecutive rungs that both assign and compare equal share one entry: the new rung's
			// assignments join the previous node, and its references are removed from
			// edgeDetectList.
			if (listCompileNodes.Count >= 1 && listCompileNodes[listCompileNodes.Count-1].AssignmentNodesCount > 0 && equalNode.AssignmentNodesCount > 0 && listCompileNodes[listCompileNodes.Count-1].Equals(equalNode))
			{
				listCompileNodes[listCompileNodes.Count-1].AddAssignmentNode(equalNode);
				if(edgeDetectList != null) edgeDetectList.RemoveReference(equalNode);
			}
			else
				listCompileNodes.Add(equalNode);
			equalNode = null;
			return true;
		}

		unsafe public bool Process(Node parentNode, CLink *pLink, bool rightToLeft)
        {
			System.Diagnostics.Debug.Assert(pLink != null);
            return Process(parentNode, pLink, rightToLeft, pLink->ulOriginTopLeft, pLink->ulDestTopLeft, pLink->ulOriginBottomRight, pLink->ulDestBottomRight);
        }

		public unsafe void ReplaceEdgeDetectNode(Node node, EdgeDetect edgeDetect, TmpNode tmpNode)
		{
			// Every matching child is replaced, not only the first; function nodes are searched
			// through their input nodes rather than through Children.
			for(int i=0; i<node.ChildrenCount; i++)
			{
				if (node.Children[i].GetType() == typeof(LDObjFunctionNode))
				{
					if (((LDObjFunctionNode) node.Children[i]).pObj == edgeDetect.EdgeDetectNode.pObj)
					{
						node.Children[i] = tmpNode;
					}
					else
					{
						LDObjFunctionNode ldObjFuncNode = node.Children[i] as LDObjFunctionNode;
						for (int j=0; j<ldObjFuncNode.LdInputNodesCount; j++)
							ReplaceEdgeDetectNode(ldObjFuncNode.LdInputNodes[j], edgeDetect, tmpNode);
					}
				}
				else if(node.Children[i].ChildrenCount > 0)
					ReplaceEdgeDetectNode(node.Children[i], edgeDetect, tmpNode);
			}
		}

		public bool FindDuplicates(EqualNode equalNode, Node parentNode1, Node parentNode2, Node childNode1, Node childNode2)
		{
			// The same reference, two leaves (count -1), or two single-child wrappers around
			// leaves are never merged, so only larger subtrees get a temporary.
			if (childNode1 == childNode2)
				return false;
			if (childNode1.ChildrenCount == -1 && childNode2.ChildrenCount == -1)
				return false;
			if (childNode1.ChildrenCount == 1 && childNode2.ChildrenCount == 1 && childNode1.Children[0].ChildrenCount == -1 && childNode2.Children[0].ChildrenCount == -1)
				return false;
			// Vertical link nodes are never merged themselves, only searched below.
			if (childNode1.GetType() != typeof(VerticalLinkNode) && childNode1.Equals(childNode2))
			{
				TmpNode tmpNode1 = tmpNode;
				#region //	Replace all instances of childNode1 and childNode2 with the new tmp node.
				// Both parents get the new temporary in the first slot holding the duplicate; the
				// temporary's own subtree is then searched, and that result does not change the
				// true returned.
				tmpNode = (TmpNode)equalNode.AddTmpNode(tmpNode1, childNode1);
				for (int i = 0; i < parentNode1.ChildrenCount; i++)
				{
					if (parentNode1.Children[i] == childNode1)
					{
						parentNode1.Children[i] = tmpNode;
						break;
					}
				}
				for (int i = 0; i < parentNode2.ChildrenCount; i++)
				{
					if (parentNode2.Children[i] == childNode2)
					{
						parentNode2.Children[i] = tmpNode;
						break;
					}
				}
				#endregion
				FindDuplicates(equalNode, tmpNode.ChildNode);
				return true;
			}
			else
			{
				// Tries every child of one side against every child of the other and stops at the
				// first merge; 2 and 3 children give 6 pairs.
				for (int i = 0; i < childNode1.ChildrenCount; i++)
				{
					for (int j = 0; j < childNode2.ChildrenCount; j++)
					{
						if (FindDuplicates(equalNode, childNode1, childNode2, childNode1.Children[i], childNode2.Children[j]))
							return true;
					}
				}
			}
			return false;
		}

		public bool FindDuplicates(EqualNode equalNode, Node node)
		{
			// Skips a chain of single-child nodes down to the first node whose count is not 1.
			if (node.ChildrenCount == 1)
			{
				do
				{
					node = node.Children[0];
				}
				while (node.ChildrenCount == 1);
			}
			// Each unordered pair is compared once: with 3 children the pairs are (0,1), (0,2) and
			// (1,2).
			for (int i = 0; i < node.ChildrenCount-1; i++)
			{
				for (int j = i+1; j < node.ChildrenCount; j++)
				{
					if (FindDuplicates(equalNode, node, node, node.Children[i], node.Children[j]))
						return true;
				}
			}
			return false;
		}

		public bool FindDuplicates(EqualNode equalNode)
		{
			Node node;
			// Searches OR nodes directly under the equal node or as a vertical link's sole child,
			// then OR trees held by edge-detect temporaries; it stops at the first merge, so
			// further duplicates need another call.
			for (int i = 0; i < equalNode.ChildrenCount; i++)
			{
				node = equalNode.Children[i];
				if (node.GetType() == typeof(OrNode))
				{
					if (FindDuplicates(equalNode, node))
						return true;
				}
				else if (node.GetType() == typeof(VerticalLinkNode))
				{
					if (node.ChildrenCount == 1 && node.Children[0].GetType() == typeof(OrNode) && FindDuplicates(equalNode, node.Children[0]))
						return true;
				}
			}
			for (int i = 0; i < equalNode.EdgeDetectTmpNodesCount; i++)
			{
				TmpNode tmpNode = equalNode.EdgeDetectTmpNodes[i] as TmpNode;
				if (tmpNode != null && tmpNode.ChildNode.GetType() == typeof(OrNode) && FindDuplicates(equalNode, tmpNode.ChildNode))
					return true;
			}
			return false;
		}

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
