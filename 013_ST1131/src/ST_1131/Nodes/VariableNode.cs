/*
 * Represents a variable reference in Structured Text and turns it into target code in three steps.
 * Init reads the parse tree and records one of three things: an enum literal (an optional type
 * name plus the value text), a plain identifier, or a multi-element access that is later handed to
 * MultiElementVariableNode. CheckSymbols then decides whether a bare identifier is an enum value
 * or a variable. It resolves the name through the generator's symbol tables and reports undeclared
 * names or invalid enum values to the DependencyChecker. AcceptVisitor has to run after
 * CheckSymbols, because it writes out the symbol, enum or flattened array index that the check
 * stored in the shared fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ST_1131;
using Irony;
using Irony.Parsing;
using Irony.Interpreter.Ast;
using System.Management.Instrumentation;
using Irony.Ast;

namespace ST_1131.Nodes
{
    /// <summary>
    /// Variable in a Body
    /// </summary>
    public class VariableNode : ST_1131AstNode
    {
        /// <summary>
        /// fieldInstance holds either the identifier node or a multi-element node that is later
        /// cast to MultiElementVariableNode; fieldSelector holds the member after a dot and is
        /// assigned only in FieldInstanceArray.
        /// </summary>
        private AstNode fieldInstance, fieldSelector;
        /// <summary>
        /// Holds one index expression per array dimension, in source order; AcceptVisitor writes a
        /// subscript only when this list is not null.
        /// </summary>
        private List<ST_1131AstNode> arrayIndexExpression;
        /// <summary>
        /// Holds the result of script.FindVariable in CheckSymbols; it stays null when the checker
        /// did not find the identifier, which ends in an undeclared-variable message if resolution
        /// gets that far.
        /// </summary>
        private ST_1131AstNode astNode;

        /// <summary>
        /// These receive the out results of TryFindMemberVariable in ResolveVariable; if
        /// symbolArray is set after a failed first lookup, the type-declaration fallback is tried.
        /// </summary>
        private SymbolTable.SymbolVariable symbolArray;
        private SymbolTable.Symbol symbol1;
        /// <summary>
        /// The resolved symbol read by code generation: a variable, the current program unit
        /// (written as "this"), or the symbol taken over from a MultiElementVariableNode.
        /// </summary>
        private SymbolTable.Symbol symbol;

        // only when enum:
        private string enumSymbolName;
        /// <summary>
        /// Init fills these from a VariableWithExtension node, or CheckSymbols fills them when a
        /// bare identifier matches exactly one enum.
        /// </summary>
        private string enumValueText;

        public VariableNode()
        {
        }

        public SymbolTable.Symbol Symbol { get { return symbol; } }
        /// <summary>
        /// Returns null unless both instance and selector are known, so plain identifiers and enum
        /// literals report no selector.
        /// </summary>
        public string FieldSelector { get { if (fieldInstance != null && fieldSelector != null) return fieldSelector.AsString; else return null; } }
        public string VariableName 
        { 
            get 
            {
                // Example: instance "motor" with selector "speed" gives ".motor.speed"; an enum
                // literal has no instance and yields null.
                if (fieldInstance != null && fieldSelector != null) return string.Format(".{0}.{1}", fieldInstance.AsString, fieldSelector.AsString);
                else if (fieldInstance != null) return fieldInstance.AsString;
                else return null;
            } 
        }

        /// <summary>
        /// Descends recursively through nested fieldInstance terms until an Identifier is reached,
        /// so the innermost name ends up in fieldInstance; any other term shape throws
        /// NotImplementedException.
        /// </summary>
        private void FieldInstanceArray(ParsingContext parsingContext, ParseTreeNode parseTreeNode)
        {
            // this one can be handled by the AddChild() method:
            if (parseTreeNode.FirstChild.FirstChild.Term.Name == "Identifier") 
                fieldInstance = AddChild(string.Empty, parseTreeNode.FirstChild.FirstChild);

            else if (parseTreeNode.FirstChild.FirstChild.Term.Name == "fieldInstance" && parseTreeNode.FirstChild.FirstChild.FirstChild.Term.Name == "fieldInstanceArray")
                FieldInstanceArray(parsingContext, parseTreeNode.FirstChild.FirstChild.FirstChild);

            else if (parseTreeNode.FirstChild.FirstChild.Term.Name == "fieldInstance" && parseTreeNode.FirstChild.FirstChild.FirstChild.Term.Name == "fieldInstanceDot")
                FieldInstanceDot(parsingContext, parseTreeNode.FirstChild.FirstChild.FirstChild);
            else
                throw new NotImplementedException();

            // The last child is the member selected after the array access.
            fieldSelector = AddChild(string.Empty, parseTreeNode.LastChild);

            // The bracket text contains no index values, only a comma between each pair of
            // indices; with two indices it is "[,]", which gives AsString "(a[,].b)".
            string aie = string.Empty;
            if (arrayIndexExpression != null)
            {
                aie = ("[");
                for (int ix = 0; ix < arrayIndexExpression.Count; ix++)
                {
                    if (ix > 0) aie += (","); 
                }
                aie += ("]");
            }

            AsString = ("(") + string.Concat(fieldInstance.AsString, aie, "." + fieldSelector.AsString) + (")");
        }

        /// <summary>
        /// Performs the same recursive descent as FieldInstanceArray, then collects the subscript
        /// expressions of the array access.
        /// </summary>
        private void FieldInstanceDot(ParsingContext parsingContext, ParseTreeNode parseTreeNode)
        {
            // this one can be handled by the AddChild() method:
            if (parseTreeNode.FirstChild.FirstChild.Term.Name == "Identifier") 
                fieldInstance = AddChild(string.Empty, parseTreeNode.FirstChild.FirstChild);

            else if (parseTreeNode.FirstChild.FirstChild.Term.Name == "fieldInstance" && parseTreeNode.FirstChild.FirstChild.FirstChild.Term.Name == "fieldInstanceArray")
                FieldInstanceArray(parsingContext, parseTreeNode.FirstChild.FirstChild.FirstChild);

            else if (parseTreeNode.FirstChild.FirstChild.Term.Name == "fieldInstance" && parseTreeNode.FirstChild.FirstChild.FirstChild.Term.Name == "fieldInstanceDot")
                FieldInstanceDot(parsingContext, parseTreeNode.FirstChild.FirstChild.FirstChild);

            else
                throw new NotImplementedException();
            arrayIndexExpression = new List<ST_1131AstNode>();
            // The first index is taken from the first child of the index list, and the remaining
            // ones from position 1 onward of its last child.
            arrayIndexExpression.Add(AddChild(string.Empty, parseTreeNode.LastChild.FirstChild.FirstChild) as ST_1131AstNode);
            for (int ix = 1; ix < parseTreeNode.LastChild.LastChild.ChildNodes.Count; ix++)
            {
                arrayIndexExpression.Add(AddChild(string.Empty, parseTreeNode.LastChild.LastChild.ChildNodes[ix]) as ST_1131AstNode);
            }

            // With three indices this builds "][][", giving AsString "(a[][][])"; the index text
            // itself is not included.
            string aie = string.Empty;
            for (int ix = 0; ix < arrayIndexExpression.Count; ix++)
            {
                if (ix > 0) aie += ("][");
            }

            AsString = ("(") + fieldInstance.AsString + ("[") + aie + ("])") + ("");
        }

        /// <summary>
        /// Looks the node up first in the symbol table and then among the global variables. For
        /// dotted names, success depends instead on a member match, and the type declarations are
        /// tried only when the first member lookup returned a symbolArray.
        /// </summary>
        internal bool ResolveVariable(SymbolTable.SymbolProgOrgUnit symbolCurrentProgOrgUnit)
        {
            bool b = false;

            if ((symbol = Generator.Generator.generator.symbolTable.FindSymbolVariable(symbolCurrentProgOrgUnit, this)) == null)
                symbol = Generator.Generator.generator.symbolGlobalVariables.FindSymbolVariable(symbolCurrentProgOrgUnit, this);

            // contains a dot
            if (fieldInstance != null && fieldSelector != null)
            {
                if (Generator.Generator.generator.symbolTable.TryFindMemberVariable(symbolCurrentProgOrgUnit, fieldInstance.AsString, fieldSelector.AsString, out symbolArray, out symbol1))
                {
                    b = true;
                }
                else if (symbolArray != null && Generator.Generator.generator.symbolTypeDeclaration.TryFindMemberVariable(symbolCurrentProgOrgUnit, fieldInstance.AsString, fieldSelector.AsString, out symbolArray, out symbol1))
                {
                    b = true;
                }
            }
            else
                b = symbol != null;

            return b;
        }


        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);

            // For an enum literal, one child is the bare value; three children are type name,
            // middle child and value, and the middle one is skipped. Any other child count leaves
            // both fields null.
            if (treeNode.Term.Name == "VariableWithExtension")
            {
                if (treeNode.ChildNodes.Count == 1)
                {
                    enumSymbolName = null;
                    enumValueText = treeNode.FirstChild.Token.Text;
                }
                else if (treeNode.ChildNodes.Count == 3)
                {
                    enumSymbolName = treeNode.FirstChild.Token.Text;
                    enumValueText = treeNode.ChildNodes[2].Token.Text;
                }
            }
            else if (treeNode.FirstChild.Term.Name == "Identifier") 
                fieldInstance = AddChild(string.Empty, treeNode.FirstChild);
            else if(treeNode.FirstChild.Term.Name == "fieldInstance" && treeNode.FirstChild.FirstChild.Term.Name == "Identifier") 
                fieldInstance = AddChild(string.Empty, treeNode.FirstChild.FirstChild);

            // when an declared type is used as variable, just use the type declaration:
            else if (treeNode.FirstChild.Term.Name == "fieldInstance")
            {
                // Any other fieldInstance is kept whole; CheckSymbols and AcceptVisitor cast it to
                // MultiElementVariableNode and delegate to it.
                fieldInstance = AddChild(string.Empty, treeNode.FirstChild);
                AsString = ("(") + fieldInstance.AsString + (")");
            }
            else
                AsString = ("::");
        }

        /// <summary>
        /// A bare identifier is treated as an enum only when the checker cannot find it as a
        /// variable and it belongs to exactly one enum. With no enum match or several matches it
        /// falls through to variable resolution below, and so does an identifier the checker did
        /// find.
        /// </summary>
        internal override void CheckSymbols(DependencyChecker script, string typeName)
        {
            SymbolTable.SymbolEnumerationDeclaration sed;

            #region Enums
            IEnumerable<SymbolTable.SymbolEnumerationDeclaration> l1, l2;
            sed = null;

            // This is an ENUM (within a big bucket):
            if (fieldInstance != null && fieldInstance.Term.Name == "Identifier")
            {
                if ((astNode = script.FindVariable(fieldInstance.AsString)) == null)
                {
                    l1 = from SymbolTable.SymbolEnumerationDeclaration x in Generator.Generator.generator.symbolEnumerationDeclaration.SymbolHashTable
                         where IsEnumOfFieldInstance(x)
                         select x;
                    if (l1.Count() == 1)
                    {
                        sed = l1.First();
                        enumSymbolName = sed.Name;
                        enumValueText = fieldInstance.AsString;
                        if(!sed.IsValidEnumValue(enumValueText))
                            script.AddMessage(this, DependencyChecker.MessageKind.InvalidEnumValue, string.Format("ENUM {0} does not contain a '{1}'", enumSymbolName, enumValueText));
                        return;
                    }
                }
            } // This is an ENUM (alone):
            else if (fieldInstance != null && fieldInstance.Term.Name == "fieldInstance")
            {
                ((MultiElementVariableNode)fieldInstance).ValidateVariable(script, this, typeName);
                // The symbol resolved by the multi-element node is copied here so that the Symbol
                // property exposes it.
                symbol = ((MultiElementVariableNode)fieldInstance).resolvedVariable;
                return;
            }
            else if (enumSymbolName != null || enumValueText != null)
            {
                #region Find ENUM symbol name
                if (enumSymbolName != null) 
                    sed = Generator.Generator.generator.symbolEnumerationDeclaration.FindSymbol(enumSymbolName) as SymbolTable.SymbolEnumerationDeclaration;
                else
                {
                    l2 = from SymbolTable.SymbolEnumerationDeclaration x in Generator.Generator.generator.symbolEnumerationDeclaration.SymbolHashTable
                         where IsEnumOfValueText(x)
                         select x;
                    // Count() re-runs the query over the whole hash table on each call. Exactly
                    // one match fixes the enum; zero or several matches only add a message and
                    // leave sed null.
                    if (l2.Count() == 1) { sed = l2.First(); enumSymbolName = sed.Name; }
                    else if (l2.Count() == 0)
                        script.AddMessage(this, DependencyChecker.MessageKind.InvalidEnumValue, string.Format("ENUM '{0}' is not declare in this module", enumValueText));
                    else if (l2.Count() > 1)
                        script.AddMessage(this, DependencyChecker.MessageKind.InvalidEnumValue, string.Format("ENUM '{0}' is ambiguitiv in this module", enumValueText));
                }
                #endregion
                // When no enum was found, nothing more is reported here, and the node still
                // returns without variable resolution.
                if (sed != null)
                {
                    // verify ENUM value is allowed
                    if (enumValueText == null || !sed.IsValidEnumValue(enumValueText))
                        script.AddMessage(this, DependencyChecker.MessageKind.InvalidEnumValue, string.Format("ENUM {0} does not contain a '{1}'", enumSymbolName, enumValueText));
                }
                return;
            }
            else
                throw new NotImplementedException();
            #endregion

            // This is a Variable:
            if (!ResolveVariable(script.GetSymbolUnit()))
            {
                // Resolution failed in both the unit's table and the global table.
                script.AddMessage(this, DependencyChecker.MessageKind.UndeclaredVariable, string.Format("Variable {0} not declared in this module", VariableName));
                return;
            }

            // Records the dependency on the resolved symbol; for dotted names, symbol may be null
            // even though the member lookup succeeded.
            if (symbol != null) 
                script.NoteSymbol(this, typeName, symbol);

            // might be a function call
            if (astNode == null && fieldInstance != null && fieldInstance.AsString != null && fieldInstance.AsString.ToUpper().StartsWith("ST_GET")) 
            {
                // A name starting with ST_GET, compared after ToUpper, may name a program unit; if
                // that unit exists, it is noted instead of requiring a declared variable.
                SymbolTable.Symbol symbolPOU = Generator.Generator.generator.symbolTable.FindSymbol(fieldInstance.AsString);
                if (symbolPOU != null)
                {
                    script.NoteSymbol(this, typeName, symbolPOU);
                    return;
                }
            }

            // At this point the symbol tables resolved the name but the checker's FindVariable did
            // not, so it is still reported as undeclared.
            if (astNode == null)
            {
                script.AddMessage(this, DependencyChecker.MessageKind.UndeclaredVariable, string.Format("Variable {0} not declared in this module", fieldInstance.AsString));
                return;
            }
        }

        internal override void AcceptVisitor(Visitor.CodeGeneration script)
        {
            if (fieldInstance != null && fieldInstance.Term.Name == "fieldInstance")
            {
                ((MultiElementVariableNode)fieldInstance).AcceptVisitor(script);
                return;
            }
            // A reference to the program unit currently being generated is written as "this".
            if (script.CurrentProgOrgUnit == symbol)
            {
                script.Append("this");
                return;
            }

            SymbolTable.SymbolVariable symbolVar;
            // Variables are written by name and enum literals as "Type.Value"; anything else
            // raises a code generation error through the script.
            if (symbol != null && (symbolVar = symbol as SymbolTable.SymbolVariable) != null)
                script.Append(symbolVar.Name);
            else if (enumSymbolName != null && enumValueText != null)
            {
                script.Append(string.Format("{0}.{1}", enumSymbolName, enumValueText));
            }
            else
                script.ThrowCodeGenerationError(this, Visitor.CodeGeneration.enumCodeGenerationErrorNumbers.Variable_NotDefined, string.Format("Variable {0} not defined", VariableName));

            if (arrayIndexExpression != null)
            {
                // The declaration's subranges give the lower bound [0] and upper bound [1] of each
                // dimension; without a VariableDeclarationNode parent, the indices are written
                // unshifted.
                VariableDeclarationNode variableDeclarationNode = symbol.node.Parent as VariableDeclarationNode;

                script.Append("[");

                // Example: for ARRAY[1..3, 0..4] and a[i,j] the output is
                // "a[(i-1)*(4-0+1)+(j-0)]", which is the row-major position in one flat array.
                if (arrayIndexExpression.Count > 1)
                {
                    // Several indices are combined into one flat index: each is shifted by its
                    // lower bound, multiplied by the lengths of the later dimensions, then
                    // joined with "+".
                    for (int ix = 0; ix < arrayIndexExpression.Count; ix++)
                    {
                        if (ix < arrayIndexExpression.Count - 1)
                        {
                            script.Append("(");

                            arrayIndexExpression[ix].AcceptVisitor(script);

                            if (variableDeclarationNode != null)
                                script.Append("-" + variableDeclarationNode.subranges[ix][0].ToString());

                            script.Append(")");
                            if (variableDeclarationNode != null)
                                for (int ixa = ix + 1; ixa < arrayIndexExpression.Count; ixa++)
                                {
                                    script.Append(string.Format("*({1}-{0}+1)", variableDeclarationNode.subranges[ixa][0], variableDeclarationNode.subranges[ixa][1]));
                                }
                            script.Append("+");
                        }
                        else
                        {
                            script.Append("(");

                            arrayIndexExpression[ix].AcceptVisitor(script);

                            if (variableDeclarationNode != null)
                                script.Append("-" + variableDeclarationNode.subranges[ix][0].ToString());

                            script.Append(")");
                        }
                    }
                }
                else
                {
                    // A single index is only shifted by its lower bound; for example, a[i] with
                    // bounds 1..10 becomes "a[i-1]".
                    arrayIndexExpression[0].AcceptVisitor(script);
                    if (variableDeclarationNode != null)
                        script.Append("-" + variableDeclarationNode.subranges[0][0].ToString());
                }

                script.Append("]");
            }
        }

        private bool IsEnumOfFieldInstance(SymbolTable.SymbolEnumerationDeclaration x)
        {
            // Serves as the filter when a bare identifier is matched against every enum
            // declaration.
            return x.IsValidEnumValue(fieldInstance.AsString);
        }
        private bool IsEnumOfValueText(SymbolTable.SymbolEnumerationDeclaration x)
        {
            return x.IsValidEnumValue(enumValueText);
        }
    } // VariableNode
}
