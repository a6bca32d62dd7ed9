// Stand-in for Irony's interpreter AST classes (Irony.Interpreter.Ast: AstNode, AstNodeList,
// NullNode, IdentifierNode, IAstVisitor, IVisitableNode), which NuGet's Irony 1.5.3 does not hold.
// Only the members ST_1131's nodes call: a tree node built by Irony's AstBuilder from a parse node.
using System.Collections.Generic;
using Irony.Ast;
using Irony.Parsing;

namespace Irony.Interpreter.Ast
{
    public interface IAstVisitor
    {
        void BeginVisit(IVisitableNode node);
        void EndVisit(IVisitableNode node);
    }

    public interface IVisitableNode
    {
        void AcceptVisitor(IAstVisitor visitor);
    }

    public class AstNodeList : List<AstNode> { }

    /// <summary>An AST node: the term, text and place of its parse node, and its child nodes.</summary>
    public class AstNode : IAstNodeInit, IVisitableNode
    {
        public AstNode Parent;
        public BnfTerm Term;
        public SourceSpan Span;
        public string Role;
        public string AsString;
        public readonly AstNodeList ChildNodes = new AstNodeList();

        public SourceLocation Location { get { return Span.Location; } }

        public virtual void Init(AstContext context, ParseTreeNode treeNode)
        {
            Term = treeNode.Term;
            Span = treeNode.Span;
            treeNode.AstNode = this;
            AsString = treeNode.Token != null ? treeNode.Token.Text : treeNode.Term.Name;
        }

        /// <summary>Adds the AST node of a child parse node (a NullNode when it has none).</summary>
        protected AstNode AddChild(string role, ParseTreeNode childParseNode)
        {
            var child = childParseNode.AstNode as AstNode ?? new NullNode(childParseNode.Term);
            child.Role = role;
            child.Parent = this;
            ChildNodes.Add(child);
            return child;
        }

        public virtual void AcceptVisitor(IAstVisitor visitor)
        {
            visitor.BeginVisit(this);
            foreach (var child in ChildNodes)
                child.AcceptVisitor(visitor);
            visitor.EndVisit(this);
        }

        public override string ToString()
        {
            return AsString;
        }
    }

    /// <summary>Stands for a parse node that has no AST node of its own.</summary>
    public class NullNode : AstNode
    {
        public NullNode(BnfTerm term)
        {
            Term = term;
            AsString = term.Name;
        }
    }

    /// <summary>AST node of an identifier: its name.</summary>
    public class IdentifierNode : AstNode
    {
        public string Symbol;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Symbol = treeNode.Token.ValueString;
            AsString = Symbol;
        }
    }
}
