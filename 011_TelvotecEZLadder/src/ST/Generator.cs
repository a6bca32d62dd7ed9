/*
 * Provides the shared parsing step and type mapping for the Structured Text generators. Every
 * parse goes through one static ST_1131 generator, whose grammar root was set by the most recently
 * constructed subclass, so construct the right subclass before calling Parse. Parse(STFunction)
 * resets the pin lists, asks the subclass's CheckLdCallable whether the root node can be used on a
 * ladder diagram, and exposes the result through Inputs and Outputs. The other two overloads only
 * report whether the text parsed without messages.
 */
using System;
using System.Text;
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
    /// <summary>
    /// One ladder pin: the variable name and its mapped ladder type.
    /// </summary>
    public class VarInfo
    {
        public enumVariableAttributes VarType;
        public string Name;
    }

    public abstract class Generator : IGenerator
    {
        public abstract string Name { get; }
        public abstract string ReturnType { get; }

        /// <summary>
        /// Filled by CheckLdCallable and reset to null at the start of each Parse(STFunction).
        /// </summary>
        protected List<VarInfo> inputs;
        protected List<VarInfo> outputs;
        protected List<VarInfo> internalVars;
        protected abstract bool CheckLdCallable(ST_1131AstNode node);

        public List<VarInfo> Inputs
        {
            get
            {
                return inputs;
            }
        }
        public List<VarInfo> Outputs
        {
            get
            {
                return outputs;
            }
        }

        /// <summary>
        /// Builds one line per parser message from the last parse: Syntax ERROR:, then the POU
        /// name, the location and the message. With no messages the result is empty.
        /// </summary>
        public string GetParseErrorMessages(string pou)
        {
            StringBuilder sb = new StringBuilder();

            foreach (LogMessage lm in ST_1131.Generator.Generator.generator.ParserMessages)
            {
                sb.AppendLine(string.Format("Syntax ERROR: {2} {0}: {1}", lm.Location.ToUiString(), lm.Message, pou));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only BOOL, DINT and REAL have ladder equivalents. Any other text, including an empty
        /// string, maps to Undefined, which the subclasses treat as not callable.
        /// </summary>
        protected enumVariableAttributes GetLdVarType(string type)
        {
            switch (type)
            {
                case "BOOL":
                    return enumVariableAttributes.Boolean;
                case "DINT":
                    return enumVariableAttributes.Integer;
                case "REAL":
                    return enumVariableAttributes.Real;
                default:
                    return enumVariableAttributes.Undefined;

            }
        }

        public bool Parse(STFunction stFunc,  string text)
        {
            // Clearing first keeps results from an earlier parse from carrying into this one.
            inputs = outputs = internalVars = null;
            stFunc.IsLdCallable = false;

            ST_1131.Generator.Generator g = ST_1131.Generator.Generator.generator;

            if (g.Parse(text))
            {
                Irony.Parsing.ParseTree pt = g.ParseTree;
                if (pt != null)
                {
                    FunctionDeclarationNode n = pt.Root.AstNode as FunctionDeclarationNode;
                    FunctionBlockDeclarationNode fbdn = pt.Root.AstNode as FunctionBlockDeclarationNode;
                    if (n != null)
                    {
                        // Dispatches on the root node type. A root of neither kind returns false
                        // without further checks.
                        stFunc.IsLdCallable = CheckLdCallable(n);
                    }
                    else if (fbdn != null)
                    {
                        stFunc.IsLdCallable = CheckLdCallable(fbdn);
                    }
                    else
                    {
                        return false;
                    }
                    // When the function is not callable, both the function object's ladder pin
                    // lists and this generator's lists are nulled, discarding anything
                    // CheckLdCallable added before it failed.
                    if (!stFunc.IsLdCallable)
                    {
                        stFunc.LDInputs = null;
                        stFunc.LDOutputs = null;
                        inputs = null;
                        outputs = null;
                        internalVars = null;
                    }
                    // Success needs both a parse result and an empty message list. IsLdCallable
                    // has already been set either way.
                    if (ST_1131.Generator.Generator.generator.ParserMessages.Count == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool Parse(STGlobalVars globalVars, string text)
        {
            ST_1131.Generator.Generator g = ST_1131.Generator.Generator.generator;

            // This overload does no callable check. True means the text parsed and produced no
            // parser messages.
            if (g.Parse(text))
            {
                if (ST_1131.Generator.Generator.generator.ParserMessages.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }


        public bool Parse(STTypeDeclarations typeDecs, string text)
        {
            ST_1131.Generator.Generator g = ST_1131.Generator.Generator.generator;

            if (g.Parse(text))
            {
                if (ST_1131.Generator.Generator.generator.ParserMessages.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
