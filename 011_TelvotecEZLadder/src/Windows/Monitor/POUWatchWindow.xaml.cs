#region Imports

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Telvotec.EZLadder.Framework;
using static Telvotec.Elf.Dwarf;

#endregion

namespace Telvotec.EZLadder.Windows.Monitor
{
    /// <summary>
    /// Member Variables
    /// </summary>
    internal sealed class WatchListMemberVariable : IWatchListItem, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public WatchListMemberVariable()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name">Member variable name</param>
        public WatchListMemberVariable(string Name) : this()
        {
            // Sets the field directly. No handler can be attached yet, so raising an event would
            // have no effect.
            _strMemberName = Name;
        }
        #endregion

        #region Fields

        // Member variable info
        string _strMemberName;
        string _strTypeName;
        object _objValue;

        // When member variable is a complex type store its member variables in an observable collection
        ObservableCollection<WatchListMemberVariable> _objMemberVariables;

        // Location and state
        uint _uiAddress;
        /// <summary>
        /// Like the address, the size and the type flags below are set once when the entry is
        /// built. None of them raises PropertyChanged.
        /// </summary>
        int _iSize;
        bool _bIsComplexType;
        bool _bIsArray;
        bool _bIsPointer;
        bool _bIsEnum;
        bool _bIsReadOnly;
        bool _bIsTreeViewItemExpanded;

        // Definitions
        IVarDef _objVarDef;
        /// <summary>
        /// The definition references are held for lookups and are not shown directly. Setting them
        /// raises no event.
        /// </summary>
        DebugInfoEntry _objDebugInfo;
        DataTypeInfo _objDataType;

        #endregion

        #region Events

        /// <summary>
        /// Raised when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Name of variable
        /// </summary>
        public string Name
        {
            get { return _strMemberName; }
            set
            {
                // String inequality compares contents, so assigning an equal name raises nothing.
                // Changing null to an empty string does raise.
                if (_strMemberName != value)
                {
                    _strMemberName = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Name of types 
        /// </summary>
        public string TypeName
        {
            get { return _strTypeName; }
            set
            {
                // Content comparison, so re-applying the same type name during a refresh raises no
                // event.
                if (_strTypeName != value)
                {
                    _strTypeName = value;
                    RaisePropertyChanged("TypeName");
                }
            }
        }

        /// <summary>
        /// Return value
        /// </summary>
        public object Value
        {
            get { return _objValue; }
            set
            {
                // Object inequality here compares references, so a newly boxed number equal to the
                // old one still counts as a change and raises Value. Only the same instance, or
                // null followed by null, is skipped.
                if (_objValue != value)
                {
                    _objValue = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Address of the member variable
        /// </summary>
        public uint Address
        {
            get { return _uiAddress; }
            // Plain setter with no PropertyChanged, so a binding will not refresh if this changes
            // after the entry is shown.
            set { _uiAddress = value; }
        }

        /// <summary>
        /// Size of the member variable
        /// </summary>
        public int Size
        {
            get { return _iSize; }
            set { _iSize = value; }
        }

        /// <summary>
        /// True when the member variable is a complex type
        /// </summary>
        public bool IsComplexType
        {
            get { return _bIsComplexType; }
            set { _bIsComplexType = value; }
        }

        /// <summary>
        /// True when the member variable is an array
        /// </summary>
        public bool IsArray
        {
            get { return _bIsArray; }
            set { _bIsArray = value; }
        }

        /// <summary>
        /// True when the member variable is a pointer
        /// </summary>
        public bool IsPointer
        {
            get { return _bIsPointer; }
            set { _bIsPointer = value; }
        }

        /// <summary>
        /// True when the member variable is an enumeration
        /// </summary>
        public bool IsEnum
        {
            get { return _bIsEnum; }
            set { _bIsEnum = value; }
        }

        /// <summary>
        /// True when the member variable is read only
        /// </summary>
        public bool IsReadOnly
        {
            get { return _bIsReadOnly; }
            set { _bIsReadOnly = value; }
        }

        /// <summary>
        /// Tree view item expanded state
        /// </summary>
        public bool IsTreeViewItemExpanded
        {
            // Not raised on change. A binding from the view can write the expanded state here, but
            // setting it from code will not expand or collapse the item on screen.
            get { return _bIsTreeViewItemExpanded; }
            set { _bIsTreeViewItemExpanded = value; }
        }

        /// <summary>
        /// Variable definition
        /// </summary>
        public IVarDef VarDef
        {
            get { return _objVarDef; }
            set { _objVarDef = value; }
        }

        /// <summary>
        /// Debug information entry
        /// </summary>
        public DebugInfoEntry DebugInfo
        {
            get { return _objDebugInfo; }
            set { _objDebugInfo = value; }
        }

        /// <summary>
        /// Data type information
        /// </summary>
        public DataTypeInfo DataType
        {
            get { return _objDataType; }
            set { _objDataType = value; }
        }

        /// <summary>
        /// Member variables
        /// </summary>
        public ObservableCollection<WatchListMemberVariable> MemberVariables
        {
            get { return _objMemberVariables; }
            set
            {
                // Only replacing the whole collection is reported here. Adding to or removing from
                // the current collection is reported by the ObservableCollection itself. The field
                // stays null until it is assigned, so callers must allow for a member without
                // children.
                if (_objMemberVariables != value)
                {
                    _objMemberVariables = value;
                    RaisePropertyChanged("MemberVariables");
                }
            }
        }
       
        #endregion

        #region Methods

        /// <summary>
        /// Raise the property changed event
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// Variable 
    /// </summary>
    internal sealed class WatchListVariable : IWatchListItem, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public WatchListVariable()
        {
        }

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="Name">Variable name</param>
        public WatchListVariable(string Name) : this()
        {
            // Sets the field directly. No handler can be attached yet, so raising an event would
            // have no effect.
            _strVariableName = Name;
        }
        #endregion

        #region Fields

        // Variable name
        string _strVariableName;

        // Data Type Name
        string _strDataTypeName;

        // Value
        object _objValue;

        // When variable is a complex type store the member variables in an observable collection
        ObservableCollection<WatchListMemberVariable> _objMemberVariables;

        // Location and state
        uint _uiAddress;
        /// <summary>
        /// Like the address, the size and the type flags below are set once when the entry is
        /// built. None of them raises PropertyChanged.
        /// </summary>
        int _iSize;
        bool _bIsComplexType;
        bool _bIsArray;
        bool _bIsPointer;
        bool _bIsEnum;
        bool _bIsReadOnly;
        bool _bIsTreeViewItemExpanded;

        // Definitions
        IVarDef _objVarDef;
        /// <summary>
        /// The definition references are held for lookups and are not shown directly. Setting them
        /// raises no event.
        /// </summary>
        DebugInfoEntry _objDebugInfo;
        DataTypeInfo _objDataType;

        #endregion

        #region Events

        /// <summary>
        /// Raised when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Variable name
        /// </summary>
        public string Name
        {
            get { return _strVariableName; }
            set
            {
                // String inequality compares contents, so assigning an equal name raises nothing.
                // Changing null to an empty string does raise.
                if (_strVariableName != value)
                {
                    _strVariableName = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Variable Data type
        /// </summary>
        public string TypeName
        {
            get { return _strDataTypeName; }
            set
            {
                // Content comparison, so re-applying the same type name during a refresh raises no
                // event.
                if (_strDataTypeName != value)
                {
                    _strDataTypeName = value;
                    RaisePropertyChanged("TypeName");
                }
            }
        }

        /// <summary>
        /// Variable value
        /// </summary>
        public object Value
        {
            get { return _objValue; }
            set
            {
                // Object inequality here compares references, so a newly boxed number equal to the
                // old one still counts as a change and raises Value. Only the same instance, or
                // null followed by null, is skipped.
                if (_objValue != value)
                {
                    _objValue = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Address of the variable
        /// </summary>
        public uint Address
        {
            get { return _uiAddress; }
            // Plain setter with no PropertyChanged, so a binding will not refresh if this changes
            // after the entry is shown.
            set { _uiAddress = value; }
        }

        /// <summary>
        /// Size of the variable
        /// </summary>
        public int Size
        {
            get { return _iSize; }
            set { _iSize = value; }
        }

        /// <summary>
        /// True when the variable is a complex type
        /// </summary>
        public bool IsComplexType
        {
            get { return _bIsComplexType; }
            set { _bIsComplexType = value; }
        }

        /// <summary>
        /// True when the variable is an array
        /// </summary>
        public bool IsArray
        {
            get { return _bIsArray; }
            set { _bIsArray = value; }
        }

        /// <summary>
        /// True when the variable is a pointer
        /// </summary>
        public bool IsPointer
        {
            get { return _bIsPointer; }
            set { _bIsPointer = value; }
        }

        /// <summary>
        /// True when the variable is an enumeration
        /// </summary>
        public bool IsEnum
        {
            get { return _bIsEnum; }
            set { _bIsEnum = value; }
        }

        /// <summary>
        /// True when the variable is read only
        /// </summary>
        public bool IsReadOnly
        {
            get { return _bIsReadOnly; }
            set { _bIsReadOnly = value; }
        }

        /// <summary>
        /// Tree view item expanded state
        /// </summary>
        public bool IsTreeViewItemExpanded
        {
            // Not raised on change. A binding from the view can write the expanded state here, but
            // setting it from code will not expand or collapse the item on screen.
            get { return _bIsTreeViewItemExpanded; }
            set { _bIsTreeViewItemExpanded = value; }
        }

        /// <summary>
        /// Variable definition
        /// </summary>
        public IVarDef VarDef
        {
            get { return _objVarDef; }
            set { _objVarDef = value; }
        }

        /// <summary>
        /// Debug information entry
        /// </summary>
        public DebugInfoEntry DebugInfo
        {
            get { return _objDebugInfo; }
            set { _objDebugInfo = value; }
        }

        /// <summary>
        /// Data type information
        /// </summary>
        public DataTypeInfo DataType
        {
            get { return _objDataType; }
            set { _objDataType = value; }
        }

        /// <summary>
        /// Member variables
        /// </summary>
        public ObservableCollection<WatchListMemberVariable> MemberVariables
        {
            get { return _objMemberVariables; }
            set
            {
                // Only replacing the whole collection is reported here. Adding to or removing from
                // the current collection is reported by the ObservableCollection itself. The field
                // stays null until it is assigned, so callers must allow for a member without
                // children.
                if (_objMemberVariables != value)
                {
                    _objMemberVariables = value;
                    RaisePropertyChanged("MemberVariables");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raise the property changed event
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        private void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
