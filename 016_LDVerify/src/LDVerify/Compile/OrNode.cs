/*
 * Renders a disjunction node as its children's strings joined by the node's Text, always wrapped
 * in parentheses, and returns null when there is no child list.
 */
using System;
using System.Collections.Generic;

namespace LDVerify.Compile
{
    public sealed class OrNode : Node
    {
        public sealed override string ToString()
        {
            List<Node> list = this.children;
            if (list != null)
            {
                string text = "";
                int i = 0;
                if (0 < list.Count)
                {
                    do
                    {
                        // A null or empty accumulated string means there is no piece yet, so the
                        // next child starts the text without a separator.
                        if (text != null && text.Length > 0)
                        {
                            text = text + base.Text + this.children[i].ToString();
                        }
                        else if (base.ChildrenCount > 0)
                        {
                            text = this.children[i].ToString();
                        }
                        i++;
                    }
                    while (i < this.children.Count);
                }
                // Unlike AndNode, a single child still gets brackets, and an empty list gives ().
                return "(" + text + ")";
            }
            return null;
        }
    }
}
