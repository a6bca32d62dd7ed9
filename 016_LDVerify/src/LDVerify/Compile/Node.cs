/*
 * Models an abstract tree node with a name, an optional value and an ordered child list that is
 * created only when the first child is added. Children are read and replaced through a
 * bounds-tolerant indexer. Equals compares two subtrees recursively by Text and child order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LDVerify.Compile
{
    public abstract class Node
    {
        /// <summary>
        /// Stays null until AddChildNode runs, so a fresh node has no list at all.
        /// </summary>
        protected List<Node> children;
        protected object value;
        protected string name;

        [IndexerName("Children")]
        public virtual Node this[int idx]
        {
            get
            {
                // An index past the end gives null instead of throwing.
                if (children != null && idx < children.Count)
                {
                    return children[idx];
                }
                return null;
            }
            set
            {
                // The setter only replaces an existing slot and silently ignores other indexes, so
                // it never grows the list; use AddChildNode for that.
                if (children != null && idx < children.Count)
                {
                    children[idx] = value;
                }
            }
        }

        public void AddChildNode(Node node)
        {
            if (children == null)
            {
                children = new List<Node>();
            }
            children.Add(node);
        }

        public int ChildrenCount
        {
            get
            {
                // -1 means no list exists yet, which is distinct from an existing but empty list.
                if (children == null)
                    return -1;
                else
                    return children.Count;
            }
        }

        public virtual object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public virtual string Text
        {
            get { return name; }
        }

        public Node(string name) => this.name = name;

        /// <summary>
        /// Value is not compared, so two childless nodes named "X" holding 1 and 2 are equal.
        /// </summary>
        public virtual bool Equals(Node node)
        {
            if (node != null && Text == node.Text)
            {
                // Case null == null
                if (children == null && node.children == null)
                {
                    return true;
                }

                // Case null != !null or !null != null
                if (((children == null) && (node.children != null)) ||
                    ((children != null) && (node.children == null)))
                {
                    return false;
                }

                // Compare if count are equal
                if (children.Count != node.children.Count)
                {
                    return false;
                }

                for (var i = 0; i < children.Count; ++i)
                {
                    if (!children[i].Equals(node.children[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
