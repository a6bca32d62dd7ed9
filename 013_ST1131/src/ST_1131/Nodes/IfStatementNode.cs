/*
 * Builds an IF / ELSIF / ELSE statement from fixed parse-tree positions and writes it as a braced
 * C-style if chain. The ELSIF conditions and bodies are kept in two parallel lists that are
 * allocated only when the ELSIF list is non-empty. The else body is stored only when the ELSE part
 * has children.
 */
using Irony.Parsing;
using ST_1131.Visitor;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ST_1131.Nodes {
    public class IfStatementNode : ST_1131AstNode {
        public ST_1131AstNode ifExpression;
        public StatementListNode ifStatementList;
        /// <summary>
        /// Same length and order as elseIfStatementList; entry n is the condition for body n.
        /// </summary>
        public List<Irony.Interpreter.Ast.AstNode> elseIfExpression;
        public List<StatementListNode> elseIfStatementList;
        /// <summary>
        /// Despite the name, this holds the ELSE branch's body (the last child of the ELSE part),
        /// not a condition.
        /// </summary>
        public ST_1131AstNode elseExpression;

        public IfStatementNode() {
        }

        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            AsString = "IFStatement "; ;
            // Resetting to null means "no ELSIF" and "no ELSE" are checked with null tests later.
            this.elseIfExpression = null;
            this.elseIfStatementList = null;
            this.elseExpression = null;

            
            // Index 1 is the condition, index 3 is the THEN body, index 4 is the ELSIF list and
            // index 5 is the ELSE part. Within each ELSIF item, the condition and body likewise
            // sit at indexes 1 and 3.
            ifExpression = AddChild("ifExpression", treeNode.ChildNodes[1]) as ST_1131AstNode;
            ifStatementList = AddChild("ifStatements", treeNode.ChildNodes[3]) as StatementListNode;
            if (treeNode.ChildNodes[4].ChildNodes.Count > 0) {//ElseIfList
                this.elseIfExpression = new List<Irony.Interpreter.Ast.AstNode>();
                this.elseIfStatementList = new List<StatementListNode>();
                foreach (var cd in treeNode.ChildNodes[4].ChildNodes) {
                    this.elseIfExpression.Add(AddChild("ElseIFExpression", (cd.ChildNodes[1])));
                    this.elseIfStatementList.Add(AddChild("ElseIfStatements", (cd.ChildNodes[3])) as StatementListNode);
                }
            }
            if (treeNode.ChildNodes[5].ChildNodes.Count > 0) {//ElseList
                this.elseExpression = AddChild("ElseExpression", (treeNode.ChildNodes[5].LastChild)) as ST_1131AstNode;
            }
        }


        /// <summary>
        /// Each branch is written as a condition in parentheses followed by a braced body, with the
        /// indentation level raised inside the braces. For example, an IF with one ELSIF and an
        /// ELSE yields if(...){...}, then else if(...){...}, then else{...}.
        /// </summary>
        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration icode) {
            icode.Append("if(", true);
            ifExpression.AcceptVisitor(icode);
            icode.Append(")" + Environment.NewLine);
            icode.Append("{" + Environment.NewLine, true);
            icode.AddTab();
            ifStatementList.AcceptVisitor(icode);
            icode.RemoveTab();
            icode.Append("}" + Environment.NewLine, true);
            // Both lists are null or both are set, since Init allocates them together.
            if ((this.elseIfExpression != null) && (this.elseIfStatementList != null)) {
                for (int n = 0; n < this.elseIfExpression.Count; n++) {
                    icode.Append("else if(", true);
                    elseIfExpression[n].AcceptVisitor(icode);
                    icode.Append(")" + Environment.NewLine);
                    icode.Append("{" + Environment.NewLine, true);
                    icode.AddTab();
                    elseIfStatementList[n].AcceptVisitor(icode);
                    icode.RemoveTab();
                    icode.Append("}" + Environment.NewLine, true);
                }
            }
            if (this.elseExpression != null) {
                icode.Append("else" + Environment.NewLine, true);
                icode.Append("{" + Environment.NewLine, true);
                icode.AddTab();
                elseExpression.AcceptVisitor(icode);
                icode.RemoveTab();
                icode.Append("}" + Environment.NewLine, true);
            }
        }
    }
}
