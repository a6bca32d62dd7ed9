/*
 * Checks whether a parsed Structured Text function block can be placed on a ladder diagram, and
 * collects its interface. The constructor points the shared ST_1131 generator at the
 * function_block_declaration grammar root, so a later base Parse expects a function block. Parse
 * passes the root AST node to CheckLdCallable, which fills the inherited inputs and outputs lists.
 * Name then reads the block name back from that same shared parse tree.
 */
using System.Collections.Generic;
using Irony;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;
using ST_1131.Generator;
using ST_1131.Nodes;
using Telvotec.EZLadder.Framework.LDObjs;


namespace Telvotec.EZLadder.ST
{
    public class FunctionBlockDeclarationGenerator : Generator, IGenerator
    {
        public FunctionBlockDeclarationGenerator() : base()
        {
            // The grammar root is set on a static generator. It stays in force for every later
            // parse until another generator's constructor changes it.
            ST_1131.Generator.Generator.SetGrammarRoot("function_block_declaration");
        }

        public override string Name
        {
            get
            {
                // Reads the tree from the most recent parse on the shared generator. Returns null
                // before any parse, or when the root is not a function block.
                Irony.Parsing.ParseTree pt = ST_1131.Generator.Generator.generator.ParseTree;
                if ((pt != null)&&(pt.Root.AstNode != null))
                {
                    FunctionBlockDeclarationNode fbdn = pt.Root.AstNode as FunctionBlockDeclarationNode;
                    if (fbdn != null)
                    {
                        return fbdn.FunctionName;
                    }
                }
                return null;
            }
        }

        public override string ReturnType
        {
            get
            {
                // Function blocks have no return value in this model, so this is always null.
                return null;
            }
        }

        /// <summary>
        /// Returns true when every VAR_INPUT and VAR_OUTPUT variable has a type that maps to ladder
        /// logic and no unaccepted section kind appears. A block with no I/O sections at all passes
        /// and leaves both lists null.
        /// </summary>
        protected override bool CheckLdCallable(ST_1131AstNode astNode)
        {
            FunctionBlockDeclarationNode fbdn = astNode as FunctionBlockDeclarationNode;
            if (fbdn != null)
            {
                if (fbdn.IoVarDecls != null && fbdn.IoVarDecls.ChildNodes.Count > 0)
                {
                    List<VarInfo> to;
                    List<VariableDeclarationNode> vdl;
                    enumVariableAttributes var_type;

                    foreach (var io in fbdn.IoVarDecls.ChildNodes)
                    {
                        IoVarDeclarationsNode n = (IoVarDeclarationsNode)io;

                        to = null;
                        vdl = null;
                        // Inputs and outputs are appended to lists created on first use, so
                        // several VAR_INPUT sections merge in declaration order.
                        if (n.ioVarDeclType == "VAR_INPUT")
                        {
                            if (inputs == null)
                            {
                                inputs = new List<VarInfo>();
                            }
                            to = inputs;
                            vdl = n.varDeclNode;
                        }
                        else if (n.ioVarDeclType == "VAR_OUTPUT")
                        {
                            if (outputs == null)
                            {
                                outputs = new List<VarInfo>();
                            }
                            to = outputs;
                            vdl = n.varDeclNode;
                        }
                        else if (n.ioVarDeclType == "VAR" || n.ioVarDeclType == "VAR_EXTERNAL" || n.ioVarDeclType == "VAR_TEMP")
                        {
                            // Local, external and temporary variables do not become ladder pins,
                            // so they are skipped rather than rejected.
                            continue;
                        }
                        else
                        {
                            // Any other section kind makes the block not callable, and Parse then
                            // clears the partly filled lists.
                            return false;
                        }

                        if (to != null && vdl != null)
                        {
                            string ty;
                            foreach (var vd in vdl)
                            {
                                // One entry is added per name. A declaration whose varNames holds
                                // a and b with type DINT adds two Integer entries.
                                foreach (string varName in vd.varNames.Keys)
                                {
                                    if (vd.varType != null)
                                    {
                                        ty = vd.varType;
                                    }
                                    else if (vd.arrayType != null)
                                    {
                                        // GetLdVarType maps only BOOL, DINT and REAL, so an array
                                        // variable passes only if its AsString text is exactly one
                                        // of those.
                                        ty = vd.arrayType.AsString;
                                    }
                                    else
                                    {
                                        ty = "";
                                    }
                                    var_type = GetLdVarType(ty);
                                    // One unsupported type rejects the whole block. The entries
                                    // added so far are left for Parse to discard.
                                    if (var_type == enumVariableAttributes.Undefined)
                                    {
                                        return false;
                                    }
                                    to.Add(new VarInfo() { Name = varName, VarType = var_type });
                                }
                            }
                        }
                    }   
                }
                return true;
            }
            // Reached when the root node is not a function block.
            return false;
        }
    }
}
