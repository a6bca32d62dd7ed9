/*
 * Parses IEC 61131-3 Structured Text with an Irony grammar and drives code generation through one
 * process-wide Generator held in a static field. The static Init overloads build a concrete
 * subclass by reflection, reset its symbol tables and let an optional target fill in its own
 * functions. Each Parse call then adds top-level nodes to one name-keyed list. VerifyParseTree
 * checks dependencies and records a POU order, and GenerateCodeParseTree uses that order for a C
 * prototype pass before the code pass. Calls must run in the order Init, Parse, VerifyParseTree,
 * GenerateCodeParseTree, and the static lookups read whichever instance Init installed last.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

using Irony.Interpreter.Ast;
using Irony.Parsing;

using ST_1131;
using ST_1131.Nodes;
using ST_1131.Visitor;

namespace ST_1131.Generator
{
	public abstract class Generator
	{
      /// <summary>
      /// Set by Init and cleared by Dispose; the static FindSymbol, GetStandardFunctions, Reset and
      /// SetGrammarRoot all act on this instance, and so does GetParseErrorMessages.
      /// </summary>
      public static Generator generator = null;

      protected ST_1131Grammar2 grammar;
      protected Parser parser;
      protected ParseTree parseTree;
      
      // All functions, programs, function blocks, types, and enumerations.
      public SymbolTable symbolTable;
      
      // Standard functions.
      public SymbolTable symbolStandardFunctions;
      
      // Standard function blocks.
      public SymbolTable symbolStandardFunctionBlocks;
      
      // Functions provided by the target computer; the target-specific software 
      //    initializes this table.
      public SymbolTable symbolTargetFunctions;

      // Global variables declared in the ParseTree.
      public SymbolTable symbolGlobalVariables;

      // Type declarations
      public SymbolTable symbolTypeDeclaration;
      
      // Enumeration declarations
      public SymbolTable symbolEnumerationDeclaration;

      /// <summary>
      /// Created by the first Parse after Init or Reset and added to by every later Parse, so nodes
      /// from several sources collect here; a name already present makes Parse fail, and entries
      /// added before that duplicate stay in the list.
      /// </summary>
      SortedList<string, ST_1131AstNode> listParseNodes = null;
      /// <summary>
      /// Null means no diagnostics so far, and the list is created on the first one.
      /// VerifyParseTree leaves it set when it finds problems, and GenerateCodeParseTree then
      /// appends to it and skips the code pass.
      /// </summary>
      DiagnosticList verifications = null;
      /// <summary>
      /// Library roots collected by Parse; when any are present, code is generated per library root
      /// rather than per stored node.
      /// </summary>
      List<LibraryNode> libraryNodes = null;
      /// <summary>
      /// POU names in dependency order from the last VerifyParseTree; stays null until then, and
      /// the prototype pass runs only when it is set.
      /// </summary>
      string[] verificationPous = null;

      enumGeneratorPass generatorPass;

      private ITargetInformation targetInfo = null;
      public interface ITargetInformation
      {
         /// <summary>
         /// Called by Init with its ldData and includeAll, and again by Reset with null and false;
         /// both callers ignore the returned bool.
         /// </summary>
         bool InitTarget(Generator generator, object ldData, bool includeAll);

         /// <summary>
         /// Gets external variable from target
         /// </summary>
         string GetExternVarType(string varName);

         /// <summary>
         /// Fills the ST function editor's variable list with the target's variables.
         /// </summary>
         void StFunctionEditor_PopulateVariableList(System.Collections.IList varList);
      }

		/// <summary>
		/// Create looks for non-public instance constructors, so these protected constructors are
		/// chosen by the argument list: none, a root name, or a grammar type plus a root name.
		/// </summary>
		protected Generator()
		{
			grammar = new ST_1131Grammar2();
			parser = new Parser(grammar);
		}

		protected Generator(string root)
		{
			grammar = new ST_1131Grammar2(root);
			parser = new Parser(grammar);
		}

		protected Generator(Type grammerType, string root)
		{
			// The grammar type needs a public instance constructor that takes the root name as its
			// single argument.
			grammar = Activator.CreateInstance(grammerType, BindingFlags.Instance | BindingFlags.Public, null, new object[] { root }, null) as ST_1131Grammar2;
			parser = new Parser(grammar);
		}

		public abstract bool Compile(StringBuilder source);
		public abstract bool Compile(StringBuilder sb, params string[] refAsms);

		/// <summary>
		/// Null before the first Parse.
		/// </summary>
		public Irony.LogMessageList ParserMessages
		{
			get
			{
				if (parseTree != null)
					return parseTree.ParserMessages;
				else
					return null;
			}
		}

		public enumGeneratorPass Pass
		{
			get { return generatorPass; }
			set { generatorPass = value; }
		}

		protected abstract void AddStandardFunctions(SymbolTable symTbl);
		protected abstract void AddStandardFunctionBlocks(SymbolTable symTbl);

		internal abstract CodeGeneration GetCodeGeneration(StringBuilder sb);

		/// <summary>
		/// Forwards to the grammar; Reset sets it to true only while grammar.Reset runs.
		/// </summary>
		public bool EnableReset
		{
			get { return grammar.EnableReset; }
			set { grammar.EnableReset = value; }
		}

		public ITargetInformation TargetInformation
		{
			get { return targetInfo; }
		}

		private void InitTargetInfo(ITargetInformation targetInformation)
		{
			targetInfo = targetInformation;
		}

		public ParseTree ParseTree
		{
			get { return parseTree; }
		}

		/// <summary>
		/// Produces one line per message, e.g. "Parse error in (3:5): &lt;message&gt; MyPou", where
		/// the pou argument is appended at the end.
		/// </summary>
		public string GetParseErrorMessages(string pou)
		{
			var sb = new StringBuilder();
			foreach (var msg in generator.ParserMessages)
				sb.AppendLine(string.Format("Parse error in {0}: {1} {2}", msg.Location.ToUiString(), msg.Message, pou));

			return sb.ToString();
		}

		public bool Parse(StringBuilder sb)
		{
			return Parse(sb.ToString());
		}

		/// <summary>
		/// Returns true only when the parser reported no messages and every name was new; a
		/// duplicate name or an unusable root returns false at once, before the messages are
		/// checked.
		/// </summary>
		public bool Parse(string source)
		{
			if (listParseNodes == null)
			{
				Console.WriteLine("Init listParseNodes");
				listParseNodes = new SortedList<string, ST_1131AstNode>();
				libraryNodes = new List<LibraryNode>();
			}

         Pass = enumGeneratorPass.Parse;

			parseTree = parser.Parse(source);

			if (parseTree != null && parseTree.Root != null && parseTree.Root.AstNode != null)
			{
				// An exact type comparison, so only a root of exactly LibraryNode takes this
				// branch, and any other root goes to the single-node branch below.
				if (parseTree.Root.AstNode.GetType() == typeof(ST_1131.Nodes.LibraryNode))
				{
					var libraryNode = parseTree.Root.AstNode as ST_1131.Nodes.LibraryNode;
					libraryNodes.Add(libraryNode);

					if (libraryNode.GlobalVariableDeclarations != null)
					{
                  if (libraryNode.GlobalVariableDeclarations.Count == 1)
                  {
                     // With exactly one section the key is the plain name, so a later type or POU
                     // with the same name is rejected as a duplicate. A section already stored
                     // under that name, from an earlier Parse call, fails the parse.
                     if (listParseNodes.ContainsKey(libraryNode.GlobalVariableDeclarations[0].Name))
                        return false;

                     listParseNodes.Add(libraryNode.GlobalVariableDeclarations[0].Name, libraryNode.GlobalVariableDeclarations[0]);
                  }
                  else
                  {
                     for (int i = 0; i < libraryNode.GlobalVariableDeclarations.Count; i++)
                     {
                        // Several global declaration sections would share one Name, so
                        // each key gets its index appended, e.g. two sections named G become G_0
                        // and G_1. A single section keeps its bare name.
                        string key = string.Format("{0}_{1}", libraryNode.GlobalVariableDeclarations[i].Name, i);
                        if (listParseNodes.ContainsKey(key))
                           return false;

                        listParseNodes.Add(key, libraryNode.GlobalVariableDeclarations[i]);
                     }
                  }
					}
               
               // Types, functions, function blocks and programs share one key space with the
               // global sections, so the same name used by two different kinds also fails the
               // parse.
               foreach (var parseNode in libraryNode.TypeDeclarations)
               {
                  if (listParseNodes.ContainsKey(parseNode.Name))
                     return false;

                  listParseNodes.Add(parseNode.Name, parseNode);
               }

               foreach (var parseNode in libraryNode.FunctionNodes)
               {
                  if (listParseNodes.ContainsKey(parseNode.Name))
                     return false;

                  listParseNodes.Add(parseNode.Name, parseNode);
               }

               foreach (var parseNode in libraryNode.FunctionBlockNodes)
               {
                  if (listParseNodes.ContainsKey(parseNode.Name))
                     return false;

                  listParseNodes.Add(parseNode.Name, parseNode);
               }

               foreach (var parseNode in libraryNode.ProgramNodes)
               {
                  if (listParseNodes.ContainsKey(parseNode.Name))
                     return false;

                  listParseNodes.Add(parseNode.Name, parseNode);
               }
				}
				else
				{
					// A non-library source holds one POU or a DataTypeDeclaration, and a
					// DataTypeDeclaration registers each child under its own name.
					var stNode = parseTree.Root.AstNode as ST_1131.Nodes.ST_1131AstNode;
					var dataDeclNode = stNode as DataTypeDeclaration;
					if (dataDeclNode != null)
					{
						foreach (var node in dataDeclNode.ChildNodes)
						{
							stNode = node as ST_1131AstNode;
							// A child that is not an ST_1131AstNode fails the whole parse.
							if (stNode == null)
								return false;

							if (listParseNodes.ContainsKey(stNode.Name))
								return false;

							listParseNodes.Add(stNode.Name, stNode);
						}
					}
					else
					{
						if (stNode == null)
							return false;

						if (listParseNodes.ContainsKey(stNode.Name))
							return false;

						listParseNodes.Add(stNode.Name, stNode);
					}
				}
			}

			return parseTree.ParserMessages.Count == 0;
		}

		/// <summary>
		/// Returns null when nothing was parsed or no problems were found; otherwise it returns the
		/// collected diagnostics as text, or an exception's message.
		/// </summary>
		public string VerifyParseTree()
		{
         Pass = enumGeneratorPass.Verify;

			verifications = null;

			if (listParseNodes == null)
				return null;

			var dependencyChecker = new DependencyChecker();

			try
			{
				foreach (var node in listParseNodes.Values)
				{
					// Analyze runs on every node in key order, and only the nodes that fail add
					// their messages.
					if (dependencyChecker.Analyze(node))
						continue;

					if (verifications == null)
						verifications = new DiagnosticList();

					verifications.AddRange(dependencyChecker.GetMessages());
				}

				// Runs even when some nodes failed analysis, so verificationPous is set whenever
				// no exception is thrown.
				verificationPous = dependencyChecker.SortDependencies();
				if (verifications == null)
					return null;
			}
			catch (Exception excp)
			{
				return excp.Message;
			}

			return verifications.ToString();
		}

		/// <summary>
		/// Returns null on success, and otherwise the diagnostics text or an exception's message;
		/// it relies on verificationPous and verifications left by VerifyParseTree.
		/// </summary>
		public string GenerateCodeParseTree(StringBuilder sb)
		{
         Pass = enumGeneratorPass.GeneratePrototypes;

			if (listParseNodes == null)
				return null;

         try
         {                
            // Each subclass supplies its own CodeGeneration writing into sb; which of the C and C#
            // casts below succeeds decides which extra steps run.
            CodeGeneration codeGeneration = GetCodeGeneration(sb);

            //-----------------------------------------------
            // This needs to be generated first since all 
            //    C/C++ modules need to have the prototypes
            //    generated first.
            //-----------------------------------------------

            var codeGenerationC = codeGeneration as CodeGenerationC;

            //-----------------------------------------------

            var codeGenerationCs = codeGeneration as CodeGenerationCs;

            //-----------------------------------------------
            // Enerate prototypes
            //-----------------------------------------------
            if (codeGenerationC != null  &&  verificationPous != null)
            {
               foreach(var pou in verificationPous)
               {
                  string globalsPou = ResourceStrings2.GetString(-340368321);
                  if (pou == globalsPou)
                  {
                     // Matches any key that begins with that string, so both the bare key and the
                     // index-suffixed keys stored by Parse for global sections get prototypes.
                     foreach (var key in listParseNodes.Keys)
                     {
                        if (key.StartsWith(globalsPou) && codeGeneration.GeneratePrototypes(listParseNodes[key]) == false)
                        {
                           if (verifications == null)
                              verifications = new DiagnosticList();

                           verifications.AddRange(codeGeneration.GetErrors());
                        }
                     }
                     continue;
                  }

                  // Looks the node up by its Name and not by its key.
                  var parseNode = listParseNodes.Values.Where(n => n.Name == pou).FirstOrDefault();
                  // Returns at once, so the remaining POUs get no prototypes and the code pass
                  // does not run.
                  if (parseNode == null)
                     return string.Format("The pou '{0}' not found in the parse tree", pou);

                  if (codeGeneration.GeneratePrototypes(parseNode) == false)
                  {
                     if (verifications == null)
                        verifications = new DiagnosticList();

                     verifications.AddRange(codeGeneration.GetErrors());
                  }
               }
            }

            // The code pass runs only when neither VerifyParseTree nor the prototype pass recorded
            // a diagnostic.
            if (verifications == null)
            {
            //-----------------------------------------------
            // Generate code
            //-----------------------------------------------
            Pass = enumGeneratorPass.GenerateCode;				                  

				   // InitNamespace and FinalizeNamespace bracket everything generated for the C#
				   // target.
				   if (codeGenerationCs != null)
					   codeGenerationCs.InitNamespace();

				   // Each library root parsed since Init or Reset is generated as one node.
				   // Otherwise each stored node is generated on its own, in key order.
				   if (libraryNodes.Count == 0)
				   {
					   foreach (var parseNode in listParseNodes.Values)
					   {
						   if (codeGeneration.GenerateCode(parseNode) == false)
						   {
							   if (verifications == null)
								   verifications = new DiagnosticList();

							   verifications.AddRange(codeGeneration.GetErrors());
						   }
					   }
				   }
				   else
				   {
					   foreach (var libraryNode in libraryNodes)
					   {
						   if (codeGeneration.GenerateCode(libraryNode) == false)
						   {
							   if (verifications == null)
								   verifications = new DiagnosticList();

							   verifications.AddRange(codeGeneration.GetErrors());
						   }
					   }
				   }

				   if (codeGenerationCs != null)
					   codeGenerationCs.FinalizeNamespace();
				
				   // All three passes finished without diagnostics.
				   if (verifications == null)
					   return null;
            }
			}
			catch (Exception excp)
			{
				return excp.Message;
			}

			return verifications.ToString();
		}

		/// <summary>
		/// Installs the instance as the static generator. Nulling listParseNodes makes the next
		/// Parse create fresh node and library lists.
		/// </summary>
		protected static void Init(Generator generator, ITargetInformation targetInformation, object ldData, bool includeAll)
		{
			Generator.generator = generator;

			generator.listParseNodes = null;

			generator.InitTargetInfo(targetInformation);
			// The user, global, type and enumeration tables are rebuilt on every Init.
			generator.symbolTable = new SymbolTable();
         generator.symbolGlobalVariables = new SymbolTable();
         generator.symbolTypeDeclaration = new SymbolTable();
         generator.symbolEnumerationDeclaration = new SymbolTable();

			// The standard tables are filled only while they are still null, so a second Init on
			// the same instance keeps them.
			if (generator.symbolStandardFunctions == null)
			{
				generator.symbolStandardFunctions = new SymbolTable();
            generator.AddStandardFunctions(generator.symbolStandardFunctions);
			}

         if (generator.symbolStandardFunctionBlocks == null)
         {
             generator.symbolStandardFunctionBlocks = new SymbolTable();
             generator.AddStandardFunctionBlocks(generator.symbolStandardFunctionBlocks);
         }

			// Starts empty each time; InitTarget is expected to fill it when a target is given.
			generator.symbolTargetFunctions = new SymbolTable();
			if(generator.TargetInformation != null)
				generator.TargetInformation.InitTarget(generator, ldData, includeAll);

			var ste = generator.grammar;
			if (ste != null)
				ste.InitConstantFdTerminal();
		}

		/// <summary>
		/// Uses non-public instance constructors only, which the protected constructors above
		/// satisfy; the cast gives null if the type does not derive from Generator.
		/// </summary>
		private static Generator Create(Type type, params Object[] args)
		{
			return Activator.CreateInstance(type, BindingFlags.NonPublic | BindingFlags.Instance, null, args, null) as Generator;
		}

		public static void Init(Type generatorType)
		{
			Init(Create(generatorType), null, null, false);
		}

		public static void Init(Type generatorType, ITargetInformation targetInformation, object ldData)
		{
			Init(Create(generatorType), targetInformation, ldData, false);
		}

		public static void Init(Type generatorType, ITargetInformation targetInformation, object ldData, bool includeAll)
		{
			Init(Create(generatorType), targetInformation, ldData, includeAll);
		}

		public static void Init(Type generatorType, string sRoot)
		{
			Init(Create(generatorType, sRoot), null, null, false);
		}

		public static void Init(Type generatorType, Type grammarType, string sRoot)
		{
			Init(Create(generatorType, grammarType, sRoot), null, null, false);
		}

		public static void Init(Type generatorType, ITargetInformation targetInformation, object ldData, string sRoot)
		{
			Init(Create(generatorType, sRoot), targetInformation, ldData, false);
		}

		/// <summary>
		/// Clears only the user symbol table and the parsed nodes. The global, type, enumeration,
		/// standard and target tables are left alone, and InitTarget runs again with null ldData.
		/// </summary>
		public static void Reset()
		{
			generator.symbolTable = new SymbolTable();
			if(generator.TargetInformation != null)
				generator.TargetInformation.InitTarget(generator, null, false);
			generator.listParseNodes = null;

         generator.EnableReset = true;
			generator.grammar.Reset();
         generator.EnableReset = false;
		}

		/// <summary>
		/// Does nothing before Init. The parser is rebuilt, with tab width 1, only when the
		/// requested root differs from the current one.
		/// </summary>
		public static void SetGrammarRoot(string sRoot)
		{
			if ( generator == null )
				return;

			if(((BnfTerm)generator.grammar.Root).Name != sRoot)
			{
				var ste = generator.grammar;
				if (ste != null)
					ste.SetRoot(sRoot);
            generator.parser = new Parser(generator.grammar);
            generator.parser.Context.TabWidth = 1;
			}
		}

		/// <summary>
		/// Only drops the static reference and forces a collection; any reference held elsewhere
		/// keeps the instance alive.
		/// </summary>
		public static void Dispose()
		{
			Generator.generator = null;

			GC.Collect();
		}

		/// <summary>
		/// Searches in a fixed order: standard functions, target functions, user symbols, then
		/// global variables. The first match wins, so a user name equal to a standard function
		/// resolves to the standard one, and the type and enumeration tables are never searched.
		/// </summary>
		private SymbolTable.Symbol InternalFindSymbol(string name)
		{
         SymbolTable.Symbol symbol;

			//--------------------------------------
			// Search std funcs
			//--------------------------------------
			if(symbolStandardFunctions != null)
				if((symbol = symbolStandardFunctions.FindSymbol(name)) != null)
					return symbol;

			//--------------------------------------
			// Search target-specific funcs
			//--------------------------------------
         if (symbolTargetFunctions != null)
				if((symbol = symbolTargetFunctions.FindSymbol(name)) != null)
					return symbol;

			//--------------------------------------
			// Search all funcs, programs, fbs, types, and enums
			//--------------------------------------
			if (symbolTable != null)
				if((symbol = symbolTable.FindSymbol(name)) != null)
					return symbol;

			//--------------------------------------
			// Search global variables
			//--------------------------------------
         if (symbolGlobalVariables != null)
            if ((symbol = symbolGlobalVariables.FindSymbol(name)) != null)
               return symbol;

			return null;
		}

      /// <summary>
      /// Searches the given instance rather than the static one.
      /// </summary>
      public static SymbolTable.Symbol FindSymbol(Generator generator, string name)
		{
			return generator.InternalFindSymbol(name);
		}

		/// <summary>
		/// Null when Init has not run or Dispose has cleared the generator.
		/// </summary>
		public static SymbolTable.Symbol FindSymbol(string name)
		{
			if ( generator == null )
				return null;

			return generator.InternalFindSymbol(name);
		}

		/// <summary>
		/// Merges standard and target functions and sorts them by Name; both tables must already
		/// exist, so Init has to run first.
		/// </summary>
		public static IEnumerable<SymbolTable.SymbolFunction> GetStandardFunctions()
		{
			var list = new List<SymbolTable.SymbolFunction>();
			list.AddRange(generator.symbolStandardFunctions.GetStandardFunctions());
         list.AddRange(generator.symbolTargetFunctions.GetStandardFunctions());
			return list.OrderBy(s => s.Name);
		}

		/// <summary>
		/// Despite the name, also returns true for function block, type and enumeration names.
		/// </summary>
		public bool IsFunctionDefined(string name)
		{
			if ((symbolTable != null) && (symbolTable.IsFunctionName(name) == true))
				return true;

			if ((symbolStandardFunctions != null) && (symbolStandardFunctions.IsFunctionName(name) == true))
				return true;

			if ((symbolTargetFunctions != null) && (symbolTargetFunctions.IsFunctionName(name) == true))
				return true;

			if ((symbolTable != null) && (symbolTable.IsFunctionBlockName(name) == true))
				return true;

			if ((symbolTypeDeclaration != null) && (symbolTypeDeclaration.IsTypeName(name) == true))
				return true;

         if ((symbolEnumerationDeclaration != null) && (symbolEnumerationDeclaration.IsTypeName(name) == true))
				return true;

			return false;
		}

		/// <summary>
		/// True for names in either the standard table or the target function table.
		/// </summary>
		public bool IsStandardFunction(string name)
		{
         if ((symbolStandardFunctions != null) && (symbolStandardFunctions.IsFunctionName(name) == true))
            return true;

         if ((symbolTargetFunctions != null) && (symbolTargetFunctions.IsFunctionName(name) == true))
            return true;

			return false;
		}
	}
}
