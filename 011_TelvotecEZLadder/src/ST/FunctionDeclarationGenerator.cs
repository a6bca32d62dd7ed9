/*
 * Checks whether a parsed Structured Text function can be called from a ladder diagram, and builds
 * its pin lists. The constructor switches the shared ST_1131 generator to the function_declaration
 * grammar root. After the base Parse runs, Name and ReturnType read the function's name and
 * declared return type from the shared parse tree. CheckLdCallable requires a BOOL return, maps it
 * to an output pin named Q, and then adds the VAR_INPUT and VAR_OUTPUT variables.
 */
using System;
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
    public class FunctionDeclarationGenerator : Generator, IGenerator
    {
        public FunctionDeclarationGenerator() : base()
        {
            // This root stays in effect on the static generator for all later parses until another
            // generator is constructed.
            ST_1131.Generator.Generator.SetGrammarRoot("function_declaration");
        }

        public override string Name
        {
            get
            {
                Irony.Parsing.ParseTree pt = ST_1131.Generator.Generator.generator.ParseTree;
                if ((pt != null)&&(pt.Root.AstNode != null))
                {
                    return (pt.Root.AstNode as FunctionDeclarationNode).FunctionName;
                }
                return null;
            }
        }

        public override string ReturnType
        {
            get 
            {
                Irony.Parsing.ParseTree pt = ST_1131.Generator.Generator.generator.ParseTree;
                if ((pt != null)&&(pt.Root.AstNode != null))
                {
                    // Returns the text of the declared return type, for example BOOL, which
                    // CheckLdCallable also requires.
                    return (pt.Root.AstNode as FunctionDeclarationNode).GetVarTypeName();
                }
                return null;
            }
        }

        /// <summary>
        /// Callable only when the function has at least one I/O section, returns BOOL, and has
        /// every input and output mapping to BOOL, DINT or REAL. A function with no I/O sections is
        /// rejected.
        /// </summary>
        protected override bool CheckLdCallable(ST_1131AstNode astNode)
        {
            FunctionDeclarationNode fdn = astNode as FunctionDeclarationNode;

            if (fdn.IoVarDecls != null && fdn.IoVarDecls.ChildNodes.Count > 0)
            {
                // The return value drives the ladder output, so only BOOL functions qualify.
                if (fdn.GetVarTypeName() != "BOOL")
                {
                    return false;
                }

                // Q comes first in outputs, so any VAR_OUTPUT variables follow it. For a function
                // with output x : REAL, the list is Q (Boolean) then x (Real).
                outputs = new List<VarInfo>();
                outputs.Add(new VarInfo() { Name = "Q", VarType = enumVariableAttributes.Boolean });

                List<VarInfo> to;
                List<VariableDeclarationNode> vdl;
                enumVariableAttributes var_type;
                foreach (var io in fdn.IoVarDecls.ChildNodes)
                {
                    IoVarDeclarationsNode n = (IoVarDeclarationsNode)io;

                    to = null;
                    vdl = null;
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
                        // outputs was just created above, so this branch always appends to the
                        // list that starts with Q.
                        if (outputs == null)
                        {
                            outputs = new List<VarInfo>();
                        }
                        to = outputs;
                        vdl = n.varDeclNode;
                    }
                    else if (n.ioVarDeclType == "VAR" || n.ioVarDeclType == "VAR_EXTERNAL" || n.ioVarDeclType == "VAR_TEMP")
                    {
                        // Internal, external and temporary variables are not pins and are passed
                        // over.
                        continue;
                    }
                    else
                    {
                        // An unrecognised section kind rejects the function, and Parse nulls the
                        // lists this method has partly filled.
                        return false;
                    }

                    if (to != null && vdl != null)
                    {
                        string ty;
                        foreach (VariableDeclarationNode vd in vdl)
                        {
                            // Each declared name becomes its own pin, and all of them share the
                            // declaration's type.
                            foreach (string varName in vd.varNames.Keys)
                            {
                                if (vd.varType != null)
                                {
                                    ty = vd.varType;
                                }
                                else if (vd.arrayType != null)
                                {
                                    ty = vd.arrayType.AsString;
                                }
                                else
                                {
                                    ty = "";
                                }
                                var_type = GetLdVarType(ty);
                                // Stops at the first variable whose type has no ladder equivalent.
                                // Earlier entries remain until Parse clears them.
                                if (var_type == enumVariableAttributes.Undefined)
                                {
                                    return false;
                                }
                                to.Add(new VarInfo() { Name = varName, VarType = var_type });
                            }
                        }
                    }
                }   
                return true;
            }
            return false;
        }
    }
}
