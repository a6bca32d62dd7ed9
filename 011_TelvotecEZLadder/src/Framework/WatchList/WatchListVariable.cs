/*
 * A top-level watch-list entry named after a program variable. WatchListInfo2.FindVariableInfo
 * fills its type, ladder definition, DWARF entry, address or constant value, size and child member
 * nodes, and the observable properties notify bindings on change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using static Telvotec.Elf.Dwarf;

namespace Telvotec.EZLadder.Framework.WatchList
{
    internal class WatchListVariable : IWatchListVariable, INotifyPropertyChanged
    {
        private string name;
        private string typeName;
        private string arrayTypeName;
        private List<int[]> arraySubranges;
        private object value;
        private ObservableCollection<WatchListMemberVariable> memberVariables;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // An update is raised only when the new value differs, using the property's name
                // as a string that has to match it.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                if (typeName != value)
                {
                    typeName = value;
                    OnPropertyChanged("TypeName");
                }
            }
        }

        public string ArrayTypeName
        {
            get
            {
                return arrayTypeName;
            }
            set
            {
                if (arrayTypeName != value)
                {
                    arrayTypeName = value;
                    OnPropertyChanged("ArrayTypeName");
                }
            }
        }

        public List<int[]> ArraySubranges
        {
            get
            {
                return arraySubranges;
            }
            set
            {
                if (arraySubranges != value)
                {
                    arraySubranges = value;
                    OnPropertyChanged("ArraySubranges");
                }
            }
        }

        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                // This is a reference comparison, so assigning a freshly boxed equal number still
                // raises an update.
                if(this.value != value)
                {
                    this.value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// The ELF symbol address found by FindVariableInfo_ST; child nodes hold offsets relative
        /// to it. The lookup does not set it for constants or for plain ladder definitions.
        /// </summary>
        public uint Address_Offset { get; set; }
        public int Size { get; set; }
        public IWatchListVariable Parent { get; protected set; }

        /// <summary>
        /// True when the type came from a ladder variable definition alone, with no debug info
        /// lookup.
        /// </summary>
        public bool IsVarDef { get; set; }
        public bool IsArray { get; set; }
        public bool IsStruct { get; set; }
        public bool IsString { get; set; }
        public bool IsStFunctionBlock { get; set; }
        /// <summary>
        /// Set for DWARF constants, whose Value comes from debug info and whose TypeName carries
        /// the CONSTANT prefix.
        /// </summary>
        public bool IsConstant { get; set; }
        public bool IsTreeViewItemExpanded { get; set; }
        public IVarDef VarDef { get; set; }
        public DebugInfoEntry DiEntry { get; set; }
        public VariableTypeInfo TypeInfo { get; set; }

        public ObservableCollection<WatchListMemberVariable> MemberVariables
        {
            get
            {
                return memberVariables;
            }

            set
            {
                if (memberVariables != value)
                {
                    memberVariables = value;
                    OnPropertyChanged("MemberVariables");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public WatchListVariable(IWatchListVariable parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Assigns the field directly, so the initial name raises no PropertyChanged.
        /// </summary>
        public WatchListVariable(IWatchListVariable parent, string name) : this(parent)
        {
            this.name = name;
        }

        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
