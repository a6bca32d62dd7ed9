/*
 * Gives a watched variable and its member variables one shape, so STRoot.SetTypeInfo can fill
 * either from an ST symbol by setting IsArray, IsString and TypeName; it leaves the variable
 * untouched when no symbol is found.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Telvotec.Elf.Dwarf;

namespace Telvotec.EZLadder.Framework.WatchList
{
    /// <summary>
    /// What a watched variable and its members share, for the lookups that fill either.
    /// </summary>
    internal interface IWatchListVariable
    {
        string Name { get; set; }
        string TypeName { get; set; }
        /// <summary>
        /// Set together with ArraySubranges only when the symbol is an array; otherwise both keep
        /// their earlier values.
        /// </summary>
        string ArrayTypeName { get; set; }
        List<int[]> ArraySubranges { get; set; }
        object Value { get; set; }
        uint Address_Offset { get; set; }
        int Size { get; set; }
        IWatchListVariable Parent { get; }
        bool IsArray { get; set; }
        bool IsStruct { get; set; }
        bool IsString { get; set; }
        bool IsStFunctionBlock { get; set; }
        DebugInfoEntry DiEntry { get; set; }
        VariableTypeInfo TypeInfo { get; set; }
        ObservableCollection<WatchListMemberVariable> MemberVariables { get; set; }
    }
}
