using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Telvotec.Collections;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.WatchList;
using static ST_1131.SymbolTable;
using TargetInformation = ST_1131.Generator.Generator.ITargetInformation;

namespace Telvotec.EZLadder.ST
{
    /// <summary>
    /// The ST parsers as the editor and the compile use them.
    /// </summary>
    public interface IGenerator
    {
        string Name { get; }
        string ReturnType { get; }
        List<VarInfo> Inputs { get; }
        List<VarInfo> Outputs { get; }
        string GetParseErrorMessages(string pou);
    }

    public enum STFunctionType
    {
        Function,
        FunctionBlock,
    }

    /// <summary>
    /// The source of one ST item and the password that guards its editing (null for none).
    /// </summary>
    public class StringText
    {
        public string Text;
        public string Password;
    }

    /// <summary>
    /// A user function or function block: its name, source, and when it can be called from
    /// ladder, its ladder inputs and outputs.
    /// </summary>
    public class STFunction
    {
        public StringText stringText = new StringText();

        public STFunction()
        {
        }

        public STFunction(string functionName, STFunctionType functionType)
        {
            FunctionName = functionName;
            FunctionType = functionType;
        }

        public string FunctionName { get; set; }
        public STFunctionType FunctionType { get; set; }
        public string Text { get { return stringText.Text; } set { stringText.Text = value; } }
        public bool IsLdCallable { get; set; }
        public List<VarInfo> LDInputs { get; set; }
        public List<VarInfo> LDOutputs { get; set; }
    }

    /// <summary>
    /// The functions, or the function blocks, of the project.
    /// </summary>
    public class STFunctions
    {
        public STFunctions(STFunctionType functionType)
        {
            FunctionType = functionType;
            Functions = new ObservableCollection<STFunction>();
        }

        public STFunctionType FunctionType { get; private set; }
        public ObservableCollection<STFunction> Functions { get; private set; }

        /// <summary>
        /// The base name followed by the lowest number (from 1) that no function of the list has.
        /// </summary>
        public string GetUniqueName(string baseName)
        {
            for (int n = 1; ; n++)
            {
                string name = baseName + n;
                if (!Functions.Any(f => f.FunctionName == name)) return name;
            }
        }

        public STFunction Find(string name)
        {
            return Functions.FirstOrDefault(f => f.FunctionName == name);
        }
    }

    /// <summary>
    /// Shared by the global variables and the type declarations: a text parsed by its generator.
    /// </summary>
    public abstract class STDeclarations
    {
        public StringText stringText = new StringText();
        public string Text { get { return stringText.Text; } set { stringText.Text = value; } }

        protected abstract string Title { get; }
        protected abstract bool Parse(Generator generator, string text);

        /// <summary>
        /// Parses the given text with the generator last created; an empty text passes. Parser
        /// messages are added to errors.
        /// </summary>
        public bool Parse(string text, ref string errors)
        {
            if (string.IsNullOrWhiteSpace(text)) return true;
            Generator generator = this is STGlobalVars ? (Generator)new GlobalVariableGenerator() : new TypeDeclarationsGenerator();
            if (Parse(generator, text)) return true;
            errors += generator.GetParseErrorMessages(Title);
            return false;
        }

        public bool Parse(ref string errors)
        {
            return Parse(Text, ref errors);
        }
    }

    public class STGlobalVars : STDeclarations
    {
        protected override string Title { get { return "Global Variables"; } }
        protected override bool Parse(Generator generator, string text) { return generator.Parse(this, text); }
    }

    public class STTypeDeclarations : STDeclarations
    {
        protected override string Title { get { return "Type Declarations"; } }
        protected override bool Parse(Generator generator, string text) { return generator.Parse(this, text); }
    }

    /// <summary>
    /// What the user declares in ST, in the order the editor's tree shows it.
    /// </summary>
    public class STUserDeclarations : IEnumerable<object>
    {
        public STGlobalVars GlobalVariables = new STGlobalVars();
        public STTypeDeclarations UserTypeDeclarations = new STTypeDeclarations();
        public STFunctions Functions = new STFunctions(STFunctionType.Function);
        public STFunctions FunctionBlocks = new STFunctions(STFunctionType.FunctionBlock);

        public void Delete(STFunction func)
        {
            Functions.Functions.Remove(func);
            FunctionBlocks.Functions.Remove(func);
        }

        public IEnumerator<object> GetEnumerator()
        {
            yield return GlobalVariables;
            yield return UserTypeDeclarations;
            yield return Functions;
            yield return FunctionBlocks;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A group of the ST editor's variable tree: its title and its variables.
    /// </summary>
    public class VariableTuple : Tuple<string, List<object>>
    {
        public VariableTuple(string title) : base(title, new List<object>())
        {
        }
    }

    /// <summary>
    /// The project's structured text: user declarations, their parse through the ST_1131
    /// compiler, and the symbols the watch list resolves through it.
    /// </summary>
    public class STRoot
    {
        public LDData ldData;
        private bool parsed;
        private TargetInformation parsedFor;

        public STRoot(LDData ldData)
        {
            this.ldData = ldData;
            UserDeclarations = new STUserDeclarations();
        }

        public STUserDeclarations UserDeclarations { get; private set; }

        public List<string> FunctionNames { get { return UserDeclarations.Functions.Functions.Select(f => f.FunctionName).ToList(); } }
        public List<string> FunctionBlockNames { get { return UserDeclarations.FunctionBlocks.Functions.Select(f => f.FunctionName).ToList(); } }
        public List<string> FunctionNames_LdCallable { get { return UserDeclarations.Functions.Functions.Where(f => f.IsLdCallable).Select(f => f.FunctionName).ToList(); } }
        public List<string> FunctionBlockNames_LdCallable { get { return UserDeclarations.FunctionBlocks.Functions.Where(f => f.IsLdCallable).Select(f => f.FunctionName).ToList(); } }

        public STFunction GetFunction(string name) { return UserDeclarations.Functions.Find(name); }
        public STFunction GetFunctionBlock(string name) { return UserDeclarations.FunctionBlocks.Find(name); }

        /// <summary>
        /// Orders the functions, or the function blocks, by name.
        /// </summary>
        public void Sort(STFunctionType functionType)
        {
            var funcs = functionType == STFunctionType.Function ? UserDeclarations.Functions : UserDeclarations.FunctionBlocks;
            funcs.Functions.Sort((a, b) => StringComparer.OrdinalIgnoreCase.Compare(a.FunctionName, b.FunctionName));
        }

        /// <summary>
        /// Parses the type declarations, the global variables and every function and function
        /// block, verifies them and generates their code. Each function's ladder inputs and
        /// outputs are updated from its parse. Returns the generated code, or null with the
        /// messages in errors.
        /// </summary>
        public string GenerateFunctionCode(TargetInformation targetInformation, out string errors, bool init, bool includeAll)
        {
            errors = "";
            parsed = false;
            parsedFor = targetInformation;
            if (init || ST_1131.Generator.Generator.generator == null)
                ST_1131.Generator.Generator.Init(typeof(ST_1131.Generator.GeneratorC), targetInformation, ldData, includeAll);
            ST_1131.Generator.Generator.Reset();

            bool success = UserDeclarations.UserTypeDeclarations.Parse(ref errors);
            success &= UserDeclarations.GlobalVariables.Parse(ref errors);
            success &= Parse(new FunctionDeclarationGenerator(), UserDeclarations.Functions, ref errors);
            success &= Parse(new FunctionBlockDeclarationGenerator(), UserDeclarations.FunctionBlocks, ref errors);
            if (!success) return null;

            string verify = ST_1131.Generator.Generator.generator.VerifyParseTree();
            if (verify != null)
            {
                errors += verify;
                return null;
            }
            var code = new StringBuilder();
            string genErrors = ST_1131.Generator.Generator.generator.GenerateCodeParseTree(code);
            if (genErrors != null)
            {
                errors += genErrors;
                return null;
            }
            parsed = true;
            return code.ToString();
        }

        private static bool Parse(Generator generator, STFunctions funcs, ref string errors)
        {
            bool success = true;
            foreach (var func in funcs.Functions)
            {
                if (generator.Parse(func, func.Text ?? ""))
                {
                    func.LDInputs = generator.Inputs;
                    func.LDOutputs = generator.Outputs;
                }
                else
                {
                    errors += generator.GetParseErrorMessages(func.FunctionName);
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// True when the ST has been parsed without errors for this target; parses it when no
        /// parse has been tried for it yet.
        /// </summary>
        public bool CheckStParsed(TargetInformation targetInformation)
        {
            if (parsedFor != targetInformation)
            {
                string errors;
                GenerateFunctionCode(targetInformation, out errors, true, false);
            }
            return parsed;
        }

        /// <summary>
        /// Finds a watched name among the ST global variables and gives it the symbol's type.
        /// </summary>
        internal bool FindVariableInfo(WatchListVariable variable)
        {
            return SetTypeInfo(variable, ST_1131.Generator.Generator.generator.symbolGlobalVariables.FindSymbol(variable.Name) as SymbolVariable);
        }

        internal bool FindVariableInfo(SymbolProgOrgUnit pou, WatchListMemberVariable member)
        {
            return SetTypeInfo(member, pou.FindSymbolVariable(member.Name));
        }

        internal bool FindVariableInfo(SymbolTypeDeclaration typeDecl, WatchListMemberVariable member)
        {
            return SetTypeInfo(member, typeDecl.FindSymbolVariable(member.Name));
        }

        private static bool SetTypeInfo(IWatchListVariable variable, SymbolVariable symbol)
        {
            if (symbol == null) return false;
            variable.IsArray = symbol.IsArray;
            variable.IsString = symbol.IsString;
            if (symbol.IsArray)
            {
                variable.ArrayTypeName = symbol.ArrayType;
                variable.ArraySubranges = symbol.ArraySubranges;
            }
            variable.TypeName = symbol.VariableDeclarationType;
            return true;
        }
    }
}
