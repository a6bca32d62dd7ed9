/*
 * Renders a conjunction node as text by joining its children's strings with the node's own Text as
 * the separator, and returns null when the node has no child list.
 */
using System;
using System.Collections.Generic;

namespace LDVerify.Compile
{
    public sealed class AndNode : Node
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
                        // The separator goes only between non-empty pieces, so a first child that
                        // renders as an empty string is not followed by a leading separator.
                        if (text.Length > 0)
                        {
                            text = text + base.Text + this.children[i].ToString();
                        }
                        else
                        {
                            text = this.children[i].ToString();
                        }
                        i++;
                    }
                    while (i < this.children.Count);
                }
                // Parentheses are added only for two or more children: children rendering as a and
                // b give a, Text, b joined and wrapped in brackets. A single child renders bare,
                // and an empty list gives an empty string.
                if (this.children.Count > 1)
                {
                    return "(" + text + ")";
                }
                return text;
            }
            return null;
        }
    }
}
