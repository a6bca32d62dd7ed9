/*
 * Walks one program unit's syntax tree to collect the names it depends on and the diagnostics
 * found along the way. Analyze is the entry point: it records the unit in a topological sorter,
 * selects its symbol-table entry, then runs CheckSymbols, which calls back into AddDependency,
 * AddMessage, FindVariable and ThrowError. The sorter lives across Analyze calls, so
 * SortDependencies orders the names gathered from every analyzed unit. Messages are reset for each
 * unit.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using Irony.Parsing;
using Irony.Interpreter.Ast;

using GregoryAdam.Base.Graph;

using ST_1131.Nodes;
using ST_1131.Generator;
using static ST_1131.SymbolTable;

internal sealed partial class DependencyChecker
{
    /// <summary>
    /// Set by Analyze; it is the source end of every dependency edge and the source name of every
    /// diagnostic, so callbacks need an active run.
    /// </summary>
    private ST_1131AstNode m_sourceNode;
    private DiagnosticList m_gripes;
    private TopologicalSort<string> m_sorter;

    private SymbolProgOrgUnit m_popCurrent;

    public DependencyChecker()
        : base()
    {
    }

    internal SymbolProgOrgUnit GetSymbolUnit()
    {
        return m_popCurrent;
    }

    internal void SetSymbolUnit(SymbolProgOrgUnit unit)
    {
        m_popCurrent = unit;
    }

    public DiagnosticList GetMessages()
    {
        return m_gripes;
    }

    /// <summary>
    /// Returns null if Analyze has never run; otherwise every unit and dependency name recorded so
    /// far, in the sorter's order.
    /// </summary>
    public string[] SortDependencies()
    {
        if (m_sorter == null)
        {
            return null;
        }

        Queue<string> order;
        m_sorter.Sort(out order);
        return order.ToArray();
    }

    /// <summary>
    /// A call with no extra arguments passes an empty array rather than null, so its message still
    /// goes through String.Format. The list is created lazily, and its existence is what marks the
    /// current run as failed.
    /// </summary>
    public void AddMessage(AstNode node, MessageKind error, string message, params object[] args)
    {
        string formatted;
        if (args == null)
        {
            formatted = message;
        }
        else
        {
            formatted = String.Format(message, args);
        }

        if (m_gripes == null)
        {
            m_gripes = new DiagnosticList();
        }

        m_gripes.Add(new CompileDiagnostic(m_sourceNode.Name, (int)error, node.Location, formatted));
    }

    public bool Analyze(ST_1131AstNode node)
    {
        m_gripes = null;
        m_sourceNode = node;

        // always add self
        if (m_sorter == null)
        {
            m_sorter = new TopologicalSort<string>();
        }
        // Adding the unit alone keeps a unit with no dependencies in the sorted output.
        m_sorter.Edge(m_sourceNode.Name);

        // The prior unit is restored after the walk, so nested or repeated runs leave it
        // unchanged.
        SymbolProgOrgUnit save = GetSymbolUnit();
        SetSymbolUnit(null);

        // Exact type checks: any other node type, subclasses included, leaves the unit null.
        if (m_sourceNode.GetType() == typeof(FunctionDeclarationNode))
        {
            SetSymbolUnit(ST_1131.Generator.Generator.generator.symbolTable.FindFunctionUnit((FunctionDeclarationNode)m_sourceNode));
        }
        else if (m_sourceNode.GetType() == typeof(FunctionBlockDeclarationNode))
        {
            SetSymbolUnit(ST_1131.Generator.Generator.generator.symbolTable.FindFunctionBlockUnit((FunctionBlockDeclarationNode)m_sourceNode));
        }
        else if (m_sourceNode.GetType() == typeof(ProgramDeclarationNode))
        {
            SetSymbolUnit(ST_1131.Generator.Generator.generator.symbolTable.FindProgramUnit((ProgramDeclarationNode)m_sourceNode));
        }

        m_sourceNode.CheckSymbols(this, null);

        SetSymbolUnit(save);

        return m_gripes == null;
    }

    public void AddDependency(string name)
    {
        // A name found in the symbol table is recorded under the table's Name; an unknown name is
        // recorded as written.
        Symbol symbol = ST_1131.Generator.Generator.generator.symbolTable.FindSymbol(name);
        if (symbol == null)
        {
            m_sorter.Edge(m_sourceNode.Name, name);
        }
        else
        {
            m_sorter.Edge(m_sourceNode.Name, symbol.Name);
        }
    }

    /// <summary>
    /// Returns null outside a run, and for any node other than a function block, function or
    /// program.
    /// </summary>
    public ST_1131AstNode FindVariable(string name)
    {
        if (m_sourceNode == null)
        {
            return null;
        }

        if (m_sourceNode is FunctionBlockDeclarationNode)
        {
            return ((FunctionBlockDeclarationNode)m_sourceNode).IoVarDecls.FindVariable(name);
        }
        else if (m_sourceNode is FunctionDeclarationNode)
        {
            // The function's own name resolves, ignoring case, to the declaration itself before
            // variables are searched.
            if (String.Equals(((FunctionDeclarationNode)m_sourceNode).Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return (FunctionDeclarationNode)m_sourceNode;
            }

            return ((FunctionDeclarationNode)m_sourceNode).IoVarDecls.FindVariable(name);
        }
        else if (m_sourceNode is ProgramDeclarationNode)
        {
            return ((ProgramDeclarationNode)m_sourceNode).IoVarDecls.FindVariable(name);
        }
        else
        {
            return null;
        }
    }

    internal void NoteSymbol(ST_1131.Nodes.ST_1131AstNode node, string name, ST_1131.SymbolTable.Symbol symbol)
    {
    }

    /// <summary>
    /// Uses the same layout as DiagnosticList.ToString, for example "Unit (#:5) ON AST: reason AT
    /// location", but aborts instead of recording. GetSymbolUnit must be non-null, which holds only
    /// during Analyze of a function, function block or program.
    /// </summary>
    internal void ThrowError(ST_1131.Nodes.ST_1131AstNode node, MessageKind kind, string reason)
    {
        String message = String.Empty;
        message += String.Format("{0} (#:{2}) ON AST: {3} AT {1}", new Object[] { GetSymbolUnit().Name, node.Location.ToUiString(), (int)kind, reason });

        throw new Exception(message);
    }
}
