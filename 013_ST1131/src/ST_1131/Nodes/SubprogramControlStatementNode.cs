/*
 * Handles a statement that is either a function block invocation, kept as the child target, or a
 * bare keyword whose term name is kept in AsString. CheckSymbols reports a RETURN inside a
 * FUNCTION declaration. Code generation turns a RETURN inside a function block into a goto to a
 * cleanup label and then visits the children.
 */
using Irony.Ast;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using ST_1131.Visitor;

namespace ST_1131.Nodes
{
	// 2.6.1
	//========================================================================
	// <statement> ::= RETURN | exit | <subprogram control statement>
	// ------------------------------------------------------------------------
	// <subprogram control statement> ::= <fb invocation>
	// <fb invocation> ::= (<void invocation> | <fb name>) ( <parameter assignment> { , <parameter assignment> } ) 
	//========================================================================

	public class SubprogramControlStatementNode : ST_1131AstNode
	{
		public AstNode target;

		public SubprogramControlStatementNode()
		{
		}

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);

			// A single fbInvocation child becomes target, and any other single child stores its
			// keyword. Other child counts leave both unset.
			if (treeNode.ChildNodes.Count == 1 && treeNode.FirstChild.Term.Name == "fbInvocation")
			{
				target = AddChild("target", treeNode.FirstChild);
			}
			else if (treeNode.ChildNodes.Count == 1)
			{
				AsString = treeNode.FirstChild.Term.Name;
			}
		}

		internal override void CheckSymbols (DependencyChecker analyser, string tag)
		{
			if (target == null && AsString == "RETURN") {
				// The type comparison is exact, so a subclass of FunctionDeclarationNode does not
				// trigger the message.
				if (analyser.GetSymbolUnit () != null && (analyser.GetSymbolUnit ().GetType ()) == typeof(FunctionDeclarationNode)) {
					analyser.AddMessage(this, DependencyChecker.MessageKind.UndefinedStatementInFunction, "RETURN statements must be in a FUNCTION_BLOCK to be used.");
				}
			}
			base.CheckSymbols(analyser, tag);
		}
			
		//========================================================================
		internal override void AcceptVisitor (Visitor.CodeGeneration visitor)
		{
			if (target == null && AsString == "RETURN") {
				FunctionBlockDeclarationNode fdn = visitor.CurrentProgOrgUnit.node as FunctionBlockDeclarationNode;
				if (fdn != null) {
					// With returnVarName "x", the line becomes "\tgoto cleanup_x;"; with null, it
					// becomes "\tgoto cleanup;".
					string strRet = "\tgoto cleanup";
					if (fdn.returnVarName != null) {
						strRet += "_" + fdn.returnVarName;
					}
					strRet += ";";
					visitor.AppendLine(strRet);
				}
			}
			// The children, including target when present, are visited after any goto line.
			base.AcceptVisitor (visitor);
		}
	} // End SubprogramControlStatementNode
} // End namespace ST_1131.Nodes
