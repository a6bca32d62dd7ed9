/*
 * Resolves the watch-list variables of a ladder program into types, addresses and sizes, and
 * decodes their raw bytes for display. FindVariableInfo checks the ladder variable definitions
 * first. Plain definitions stop there, while function blocks and symbol-table names go on to
 * FindVariableInfo_ST, which loads debug info through LoadDebugInfo and looks the name up in the
 * DWARF LD namespace. Arrays, strings, structs and function blocks are then expanded into child
 * nodes by FindTypeInfo, FindArrayTypeInfo and the recursive FindMemberVariables overloads.
 * Decoded ELF and DWARF objects are cached on LdData.dbgInfo, and the compilation unit and
 * namespace entry stay on this instance until Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.Elf;
using static Telvotec.Elf.Dwarf;
using Object = Telvotec.Elf.Dwarf.Object;
using ST_1131.Generator;
using static ST_1131.SymbolTable;

namespace Telvotec.EZLadder.Framework.WatchList
{
    internal class WatchListInfo2
    {
        private string fileName;
        private LDData ldData;
        /// <summary>
        /// LoadDebugInfo caches these and every later lookup reuses them. cu is the compilation
        /// unit it loads, and ldNamespace is that unit's LD namespace entry, under which variables
        /// and types are searched.
        /// </summary>
        internal Dwarf dwarf;
        internal DebugInfoCompilationUnit cu;
        internal DebugInfoEntry ldNamespace;
        /// <summary>
        /// When true, integer values come back as hex strings and array element names show their
        /// index in hex. The flag is read at call time, so toggling it affects only later lookups
        /// and reads.
        /// </summary>
        internal bool IsDisplayHexEnabled = false;

        public string FileName
        {
            get { return fileName; }
            private set { fileName = value; }
        }

        public LDData LdData
        {
            get
            {
                return ldData;
            }

            private set
            {
                ldData = value;
            }
        }

        /// <summary>
        /// Only stores the inputs; debug info is loaded lazily on the first symbol-table lookup.
        /// </summary>
        public WatchListInfo2(string fileName, LDData ldData)
        {
            this.fileName = fileName;
            this.ldData = ldData;
        }

        /// <summary>
        /// Drops the cached DWARF objects and the ladder data so the next lookup reloads them. The
        /// objects already cached on the old LdData.dbgInfo are left untouched.
        /// </summary>
        internal void Reset()
        {
            dwarf = null;
            cu = null;
            ldNamespace = null;
            ldData = null;
        }

        /// <summary>
        /// Clears the caches before taking the new file and ladder data, so no compilation unit
        /// from the previous program is reused.
        /// </summary>
        internal void Reset(string fileName, LDData ldData)
        {
            Reset();

            this.fileName = fileName;
            this.ldData = ldData;
        }

        /// <summary>
        /// Returns true when the variable is a plain ladder variable definition or when
        /// FindVariableInfo_ST resolves it. Any exception during the lookup is swallowed and
        /// reported as false.
        /// </summary>
        public bool FindVariableInfo(WatchListVariable variable)
        {
            IVarDef varDef;

            try
            {
                //determine if this is a variable that has been defined in the variable definition list>
                varDef = ldData.IVarDefList.FindName(variable.Name);
                if (varDef != null)
                {
                    // An empty or NotUsed attribute name means the definition has no plain type of
                    // its own.
                    if (string.IsNullOrEmpty(varDef.sVarAttribName) || varDef.sVarAttribName == "NotUsed")
                    {
                        //the varDef might be an assigned function block so we need to retrieve the name of the parent LDObj
                        //to see if it is in the list of ST built struct/function blocks. If so, we want to use the name
                        //of the assigned function block...
                        ILDObj ldObj = ldData.GetLdObj(varDef);
                        // Without a ladder object there is nothing to type the definition by, so
                        // the lookup fails.
                        if (ldObj != null)
                        {
                            string objInfoFunctionName = ldObj.ObjInfoFunctionName;
                            if (ldData.stRoot != null && ldData.stRoot.CheckStParsed(ldData.ITargetInformation))
                            {
                                // The variable counts as an ST function block only when parsed ST
                                // holds a block whose name matches the object's function name.
                                variable.IsStFunctionBlock = ldData.stRoot.FunctionBlockNames.Contains(objInfoFunctionName);

                                //we're going to use the name of the function block instead of the vardefattrib name...
                                if (variable.IsStFunctionBlock)
                                    variable.TypeName = objInfoFunctionName;
                            }
                        }
                        else
                            return false;
                    }

                    // VarDef is kept for function blocks too, even though they continue on to the
                    // symbol-table path below.
                    variable.VarDef = varDef;

                    // Plain definitions finish here without debug info. TypeName takes the
                    // attribute name, which may be empty or NotUsed when no function block
                    // matched.
                    if (!variable.IsStFunctionBlock)
                    {
                        variable.TypeName = varDef.sVarAttribName;
                        variable.IsVarDef = true;
                        return true;
                    }
                }

                //look for a symbol table entry...if varDef...
                return FindVariableInfo_ST(variable);
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Fills DiEntry, the address or constant value, the size and the child nodes from DWARF.
        /// Returns true at the first same-named DWARF entry that has a type, and false when the ST
        /// lookup, the debug info or the DWARF entry is missing.
        /// </summary>
        private bool FindVariableInfo_ST(WatchListVariable variable)
        {
            //don't need to look for symbol table entry if it is a
            //virtual def block fb instance because the ST symbols weren't
            //removed...
            if (!variable.IsStFunctionBlock)
            {
                // A variable that is not a function block must first be known to parsed ST, which
                // gets the chance to fill the variable before DWARF is consulted.
                if (ldData.stRoot != null && ldData.stRoot.CheckStParsed(ldData.ITargetInformation))
                {
                    if (!ldData.stRoot.FindVariableInfo(variable))
                        return false;
                }
                else
                    return false;
            }

            // Loads when either the shared ELF/DWARF cache on LdData or this instance's
            // compilation unit is missing. For example, a second WatchListInfo2 on the same LdData
            // skips decryption and loads only its own compilation unit.
            if ((ldData.dbgInfo == null || cu == null) && !LoadDebugInfo())
                return false;

            if (cu == null)
                return false;

            // Searches the LD namespace for entries named like the variable; several may match,
            // and the loop takes the first one that carries a type.
            var diEntries = cu.GetEntries_ByTypeName(ldNamespace, variable.Name);
            if(diEntries == null || diEntries.Length == 0)
                return false;

            foreach (var diEntry in diEntries)
            {
                if (diEntry.ContainsKey(DW_AT.DW_AT_type))
                {
                    uint symAddressOffset;
                    // Slot 1 of dbgInfo holds the Elf32 image that LoadDebugInfo decoded.
                    Elf32 elf32Obj = ldData.dbgInfo[1] as Elf32;

                    variable.DiEntry = diEntry;
                    // A DWARF constant has no address, so its value is decoded from the attribute
                    // bytes using the plain type name. That is why the CONSTANT prefix is added
                    // only afterwards.
                    if (variable.DiEntry.ContainsKey(DW_AT.DW_AT_const_value))
                    {
                        variable.IsConstant = true;

                        byte[] data = variable.DiEntry[DW_AT.DW_AT_const_value][0] as byte[];
                        if (data != null)
                            variable.Value = GetVariableValue(data, 0, variable.TypeName);

                        variable.TypeName = "CONSTANT " + variable.TypeName;
                    }
                    else if (elf32Obj.FindSymbolAddress(variable.Name, out symAddressOffset))
                    {
                        // This branch found the symbol by its plain name. Otherwise the linkage
                        // name and then the MIPS linkage name are tried, and if none resolves,
                        // Address_Offset keeps its prior value.
                        variable.Address_Offset = symAddressOffset;
                    }
                    else if (variable.DiEntry.ContainsKey(DW_AT.DW_AT_linkage_name) && elf32Obj.FindSymbolAddress(variable.DiEntry[DW_AT.DW_AT_linkage_name][0] as string, out symAddressOffset))
                    {
                        variable.Address_Offset = symAddressOffset;
                    }
                    else if (variable.DiEntry.ContainsKey(DW_AT.DW_AT_MIPS_linkage_name) && elf32Obj.FindSymbolAddress(variable.DiEntry[DW_AT.DW_AT_MIPS_linkage_name][0] as string, out symAddressOffset))
                    {
                        variable.Address_Offset = symAddressOffset;
                    }

                    // A ByteSize of -1 means the entry has no size of its own; a resolved type
                    // object below overrides this size anyway.
                    if (variable.DiEntry.ByteSize != -1)
                        variable.Size = variable.DiEntry.ByteSize;

                    // Resolves the entry's type within the LD namespace. With no type object, the
                    // variable keeps its scalar size and gets no child nodes.
                    var obj = variable.DiEntry.GetTypeObject(dwarf, cu, ldNamespace);
                    if (obj != null)
                    {
                        variable.Size = obj.ByteSize;

                        if (variable.IsArray)
                        {
                            // ar2Len sums the element count of every two-bound subrange; for
                            // example, ranges [0..9] and [1..3] give 10 + 3 = 13.
                            if ((variable.TypeInfo = FindTypeInfo(variable.DiEntry, obj)) != null)
                            {
                                int ar2Len = 0;
                                foreach (var array in variable.ArraySubranges)
                                    if (array != null && array.Length == 2)
                                        ar2Len += ((array[1] - array[0]) + 1);

                                variable.TypeInfo.STArray2Len = ar2Len;

                                // Array elements are built as child nodes. A failure there fails
                                // the whole lookup even though DiEntry and the address are already
                                // set.
                                if(!FindArrayTypeInfo(variable, obj))
                                    return false;
                            }
                        }
                        else if (variable.IsString)
                        {
                            // A string needs only its type info; a type object without a name
                            // makes the lookup fail.
                            if ((variable.TypeInfo = FindTypeInfo(variable.DiEntry, obj)) == null)
                                return false;
                        }
                        else if(variable.IsStFunctionBlock || obj.IsClass || obj.IsStruct)
                        {
                            // Function blocks, classes and structs get a fresh child collection
                            // before FindMemberVariables fills it. Its result is not checked, so
                            // an unknown type leaves the collection empty.
                            variable.MemberVariables = new System.Collections.ObjectModel.ObservableCollection<WatchListMemberVariable>();
                            FindMemberVariables(variable, obj);
                        }
                    }
                    // Returns true for the first typed entry even when no address or constant was
                    // found.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when a compilation unit and its LD namespace entry are available. The
        /// compressed, encrypted debug info file is located by giving the program file the .hex2
        /// extension.
        /// </summary>
        private bool LoadDebugInfo()
        {
            string strBuildDir = Path.ChangeExtension(fileName, ".hex2");

            if(File.Exists(strBuildDir))
            {
                MemoryStream memoryStream;
                Elf32 elf32;

                // load a Gnu Executable and Linkable Format (ELF) stream
                if(ldData.dbgInfo == null)
                {
                    try
                    {
                        // The three slots are filled in the order stream, Elf32, Dwarf; the else
                        // branch below and FindVariableInfo_ST read them by these indexes.
                        ldData.dbgInfo = new object[3];
                        ldData.dbgInfo[0] = memoryStream = new MemoryStream();

                        //uncompress the debug info stream
                        var strBase = Path.GetFileNameWithoutExtension(strBuildDir);
                        var srjMgr = new RijndaelManaged();
                        // Key and IV are the same 16 ASCII bytes: the first 16 characters of the
                        // file's base name followed by a fixed suffix.
                        srjMgr.Key = Encoding.ASCII.GetBytes((((strBase + "KEY_SUFFIX_PLACEHOLDER").Substring(0, 16))));
                        srjMgr.IV = srjMgr.Key;
                        // Decryption feeds GZip decompression, so the file is decrypted and
                        // inflated in one pass into the memory stream. The stream is rewound
                        // before Elf32 reads it.
                        CryptoStream cs = new CryptoStream(new FileStream(strBuildDir, FileMode.Open, FileAccess.Read), srjMgr.CreateDecryptor(), CryptoStreamMode.Read);
                        GZipStream gs1 = new GZipStream(cs, CompressionMode.Decompress, true);
                        gs1.CopyTo(memoryStream);
                        gs1.Dispose();
                        cs.Dispose();
                        srjMgr.Dispose();
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        ldData.dbgInfo[1] = elf32 = new Elf32();
                        elf32.Load(memoryStream);
                        ldData.dbgInfo[2] = dwarf = new Dwarf(elf32);
                    }
                    catch(Exception)
                    { }
                }
                else
                {
                    // Reuses the objects that an earlier load left on LdData, so the file is read
                    // once per LdData.
                    memoryStream = ldData.dbgInfo[0] as MemoryStream;
                    elf32 = ldData.dbgInfo[1] as Elf32;
                    dwarf = ldData.dbgInfo[2] as Dwarf;
                }
            }
            else
                return false;

            if(dwarf != null)
            {
                // The compilation unit and the LD namespace entry are loaded once per instance and
                // kept until Reset.
                if (cu == null)
                    cu = dwarf.LoadCompilationUnit(null, true);

                if (cu != null)
                {
                    if (ldNamespace == null)
                        ldNamespace = cu.GetEntry("LD", DW_TAG.DW_TAG_namespace);

                    if (ldNamespace != null)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up the type name in the ST symbol table, first as a program organization unit and
        /// then as a type declaration, and fills child nodes from the DWARF object's members.
        /// Returns false when the name is null or found in neither.
        /// </summary>
        private bool FindMemberVariables(IWatchListVariable variable, Object obj)
        {
            if (variable.TypeName == null)
                return false;

            SymbolProgOrgUnit symbol = Generator.generator.symbolTable.FindSymbolProgOrgUnit(variable.TypeName);
            if(symbol != null)
            {
                // This path adds to variable.MemberVariables without creating it, so callers must
                // create the collection first.
                return FindMemberVariables(variable, variable.MemberVariables, obj, symbol);
            }

            Symbol typeDecl = Generator.generator.symbolTypeDeclaration.FindSymbol(variable.TypeName);
            if(typeDecl is SymbolTypeDeclaration)
            {
                SymbolTypeDeclaration symTypeDecl = typeDecl as SymbolTypeDeclaration;

                // Structure declarations and plain type declarations both count as structs. The
                // size comes from the DWARF object rather than from ST.
                variable.IsStruct =  (symTypeDecl.GetNodeType() == "structure_type_declaration" || symTypeDecl.GetNodeType() == "type_declaration");
                variable.Size = obj.ByteSize; // variable size determination for structs is based on the dwarf dictionary...
                if (variable.MemberVariables == null)
                    variable.MemberVariables = new ObservableCollection<WatchListMemberVariable>();

                return FindMemberVariables(variable, variable.MemberVariables, obj, symTypeDecl);
            }

            return false;
        }

        /// <summary>
        /// Only the DWARF members that ST also knows for this symbol become child nodes; the others
        /// are skipped silently. Returns false only when an array member's elements fail to build.
        /// </summary>
        private bool FindMemberVariables(IWatchListVariable variable, IEnumerable<WatchListMemberVariable> members, Object obj, Symbol symbol)
        {
            SymbolProgOrgUnit symProgOrgUnit = symbol as SymbolProgOrgUnit;
            SymbolTypeDeclaration symTypeDecl = symbol as SymbolTypeDeclaration;
            foreach (ObjectMember member in obj.Members)
            {
                WatchListMemberVariable memberVariable = new WatchListMemberVariable(variable, member.Name);
                // ST resolution decides whether the member is kept. Its offset and size then come
                // from DWARF, with the offset counted from the start of the parent.
                if ((symProgOrgUnit != null && ldData.stRoot.FindVariableInfo(symProgOrgUnit, memberVariable)) ||
                    (symTypeDecl != null && ldData.stRoot.FindVariableInfo(symTypeDecl, memberVariable)))
                {
                    //let's try some stuff g++ doesn't populate for member variables...
                    memberVariable.Address_Offset = member.DataMemberLocation;
                    memberVariable.Size = member.ByteSize;

                    VariableTypeInfo typeInfo;
                    if (memberVariable.IsArray || memberVariable.IsString)
                    {
                        // Arrays and strings take type info from the member's own entry. Arrays
                        // then get an element count, summed as in FindVariableInfo_ST, and child
                        // element nodes.
                        memberVariable.TypeInfo = typeInfo = FindTypeInfo(member.DebugInfoEntry, member.ObjectType);

                        if(memberVariable.IsArray && memberVariable.TypeInfo != null)
                        {
                            int ar2Len = 0;
                            foreach (var array in memberVariable.ArraySubranges)
                                if (array != null && array.Length == 2)
                                    ar2Len += ((array[1] - array[0]) + 1);

                            memberVariable.TypeInfo.STArray2Len = ar2Len;

                            if (!FindArrayTypeInfo(memberVariable, obj))
                                return false;
                        }
                    }
                    else
                    {
                        // Structs and ST function-block classes recurse into the resolved type
                        // object, so nested members build a tree of any depth. Enumerations only
                        // keep type info for value decoding.
                        if((memberVariable.IsStruct = member.ObjectType.IsStruct)==true)
                        {
                            memberVariable.TypeInfo = typeInfo = FindTypeInfo(member.DebugInfoEntry, member.ObjectType);
                            if (typeInfo != null)
                            {
                                memberVariable.MemberVariables = new ObservableCollection<WatchListMemberVariable>();
                                FindMemberVariables(memberVariable, memberVariable.TypeInfo.TemplateTypeObject);
                            }
                        }
                        else if((memberVariable.IsEnumeration = member.ObjectType.IsEnumeration) == true)
                        {
                            memberVariable.TypeInfo = FindTypeInfo(member.DebugInfoEntry, member.ObjectType);
                        }
                        else if((member.ObjectType.IsClass == true) && (ldData.stRoot.FunctionBlockNames.Contains(member.ObjectType.Name)))
                        {
                            memberVariable.IsStFunctionBlock = true;
                            memberVariable.TypeInfo = typeInfo = FindTypeInfo(member.DebugInfoEntry, member.ObjectType);
                            if(typeInfo != null)
                            {
                                memberVariable.MemberVariables = new ObservableCollection<WatchListMemberVariable>();
                                FindMemberVariables(memberVariable, memberVariable.TypeInfo.TemplateTypeObject);
                            }
                        }
                    }
                    
                    // The member is appended whether or not its nested expansion succeeded.
                    variable.MemberVariables.Add(memberVariable);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when the DWARF object has no name. Otherwise the type info names the object
        /// and resolves the entry's type object for later expansion.
        /// </summary>
        public VariableTypeInfo FindTypeInfo(DebugInfoEntry diEntry, Object obj)
        {
            if(obj.Name == null)
            {
                if (obj.DebugInfoEntry.ContainsKey(DW_AT.DW_AT_specification))
                    diEntry.GetTypeName(dwarf, cu, ldNamespace);
            }

            if (obj.Name != null)
            {
                return new VariableTypeInfo { TypeName = obj.Name, TemplateTypeDiEntry = diEntry, TemplateTypeObject = diEntry.GetTypeObject(dwarf, cu, ldNamespace) };
            }

            return null;
        }

        /// <summary>
        /// Requires variable.TypeInfo, and both callers set it just before. Replaces any existing
        /// children with one node per index of the first subrange only. Each element gets the
        /// array's element type name, the element size from the template's member named array, and
        /// an offset counted from 0; for example, size 4 and range [1..3] give offsets 0, 4 and 8.
        /// </summary>
        public bool FindArrayTypeInfo(IWatchListVariable variable, Object obj)
        {
            //create the array columns and size them according to the member type...
            variable.MemberVariables = new ObservableCollection<WatchListMemberVariable>();

            //dwarf quirk to access the size of each member...
            ObjectMember arrayObject = variable.TypeInfo.TemplateTypeObject.Members.Where((a) => { return a.Name == "array" ? true : false;}).FirstOrDefault();
            // Without a member named array, no elements are created and the call still succeeds.
            if(arrayObject != null)
            {
                uint arrayElementSize = (uint)arrayObject.ByteSize;
                uint memberAddressOffset = 0;
                WatchListMemberVariable memberVariable;
                for (var index = variable.ArraySubranges[0][0]; index <= variable.ArraySubranges[0][1]; index++)
                {
                    // Names show the index: index 10 gives Name[10], or Name[0x0A] when hex
                    // display is on.
                    if (IsDisplayHexEnabled)
                        variable.MemberVariables.Add(memberVariable = new WatchListMemberVariable(variable, string.Format("{0}[0x{1:X2}]", variable.Name, index)));
                    else
                        variable.MemberVariables.Add(memberVariable = new WatchListMemberVariable(variable, string.Format("{0}[{1}]",variable.Name, index)));
                    memberVariable.TypeName = variable.ArrayTypeName;
                    memberVariable.Address_Offset = memberAddressOffset;
                    memberVariable.Size = (int)arrayElementSize;

                    memberAddressOffset += arrayElementSize;

                    if(arrayObject.IsClass || arrayObject.IsStruct)
                        return false;

                    // When the element type's underlying type carries the array's element type
                    // name, each element is expanded into its own members through the ST symbol
                    // table.
                    if (arrayObject.ObjectType != null && arrayObject.ObjectType.ObjectType != null && arrayObject.ObjectType.ObjectType.Name == memberVariable.TypeName)
                    {
                        if (!FindMemberVariables(memberVariable, arrayObject.ObjectType.ObjectType))
                            return false;
                    }
                }
            }
            return true;
        }

        private bool FindArrayMemberVariables(IWatchListVariable variable, Object obj)
        {
            if (variable.ArrayTypeName == null)
                return false;

            SymbolProgOrgUnit symbol = Generator.generator.symbolTable.FindSymbolProgOrgUnit(variable.ArrayTypeName);
            if (symbol != null)
            {
                return FindMemberVariables(variable, variable.MemberVariables, obj, symbol);
            }

            SymbolTypeDeclaration symTypeDecl = Generator.generator.symbolTypeDeclaration.FindSymbol(variable.ArrayTypeName) as SymbolTypeDeclaration;
            if(symTypeDecl != null)
            {
                return FindMemberVariables(variable, variable.MemberVariables, obj, symTypeDecl);
            }
            return false;
        }

        /// <summary>
        /// Reads a member at its data member location with hex formatting off.
        /// </summary>
        public object GetVariableValue(byte[] data, ObjectMember varObj)
        {
            return GetVariableValue(data, 0, varObj, false);
        }

        /// <summary>
        /// Decodes a member at offset plus its data member location, using the member's type, or
        /// the member itself when it has none. Pointers and arrays of 4 or 8 bytes read as unsigned
        /// addresses. Only int (4 bytes) and int16_t (2 bytes) decode as numbers; anything else
        /// yields no value.
        /// </summary>
        public object GetVariableValue(byte[] data, int offset, ObjectMember varObj, bool checkConvertHex)
        {
            Object obj = null;
            if ((obj = varObj.ObjectType) == null)
                obj = varObj;

            if(obj.IsPointer || obj.IsArray)
            {
                if(obj.ByteSize == 4)
                    return BitConverter.ToUInt32(data, offset + (int)varObj.DataMemberLocation);
                else if(obj.ByteSize == 8)
                    return BitConverter.ToUInt64(data, offset + (int)varObj.DataMemberLocation);
            }

            object value = null;
            switch (obj.Name)
            {
                case "int":
                    if (obj.ByteSize == 4)
                        value = BitConverter.ToInt32(data, offset + (int)varObj.DataMemberLocation);
                    break;
                case "int16_t":
                    if (obj.ByteSize == 2)
                        value = BitConverter.ToInt16(data, offset + (int)varObj.DataMemberLocation);
                    break;
            }

            // Hex formatting needs both the caller's flag and IsDisplayHexEnabled.
            if(checkConvertHex)
                if(IsDisplayHexEnabled)
                    value = string.Format("0x{0:X}", value);

            return value;
        }

        /// <summary>
        /// Decodes a value at offset by its DWARF type. Pointers of 4 or 8 bytes come back as raw
        /// unsigned addresses with no hex formatting, int, int16_t and short int as signed numbers,
        /// and other types as unsigned numbers by their size.
        /// </summary>
        public object GetVariableValue(byte[] data, int offset, Object obj)
        {
            if (obj.IsPointer)
            {
                if (obj.ByteSize == 4)
                    return BitConverter.ToUInt32(data, offset);
                else if (obj.ByteSize == 8)
                    return BitConverter.ToUInt64(data, offset);
            }

            object value = null;
            bool isIntType = false;
            switch (obj.Name)
            {
                case "int":
                    isIntType = true;
                    if (obj.ByteSize == 4)
                        value = BitConverter.ToInt32(data, offset);
                    break;
                case "int16_t":
                case "short int":
                    isIntType = true;
                    if (obj.ByteSize == 2)
                        value = BitConverter.ToInt16(data, offset);
                    break;
                // The default case covers all other named types, enumerations included. Sizes
                // other than 1, 2 or 4 leave the value null.
                default:
                    if (obj.ByteSize == 1)
                    {
                        value = data[offset];
                        break;
                    }
                    else if (obj.ByteSize == 2)
                        value = BitConverter.ToUInt16(data, offset);
                    else if (obj.ByteSize == 4)
                        value = BitConverter.ToUInt32(data, offset);
                    break;
            }

            // Enumerations replace the number with what GetEnumerationValue returns for it,
            // keeping the number when that is null. Signed int types skip this step.
            if(!isIntType && obj.IsEnumeration)
            {
                object enumValue;

                if((enumValue = obj.GetEnumerationValue(Convert.ToUInt32(value))) != null)
                    value = enumValue;
            }

            // Anything that is not already a string, such as an unmatched enumeration number,
            // becomes hex; for example, 255 gives 0xFF.
            if (IsDisplayHexEnabled)
            {
                if (!(value is string))
                    value = string.Format("0x{0:X}", value);
            }

            return value;
        }

        /// <summary>
        /// Decodes by IEC type name with length 0, which only matters for STRING.
        /// </summary>
        public object GetVariableValue(byte[] data, int offset, string typeName)
        {
            return GetVariableValue(data, offset, 0, typeName);
        }

        public object GetVariableValue(byte[] data, int offset, int len, string typeName)
        {
            int byteSize;
            return GetVariableValue(data, offset, len, typeName, out byteSize);
        }

        /// <summary>
        /// Decodes one IEC elementary value at offset in host byte order and reports its size in
        /// byteSize. For an unknown type name, byteSize stays -1 and the value is null.
        /// </summary>
        public object GetVariableValue(byte[] data, int offset, int len, string typeName, out int byteSize)
        {
            object value = null;
            bool isIntValue = false;

            byteSize = -1;

            // len applies only to STRING, so for other types this checks just the offset. A read
            // past the end throws inside the try and also yields null; for example, INT at offset
            // 9 of a 10-byte buffer.
            if (offset + len > data.Length)
                return null;

            try
            {
                switch (typeName)
                {
                    case "BOOL":
                        // BOOL is one byte, and any nonzero byte reads as true.
                        value = BitConverter.ToBoolean(data, offset);
                        byteSize = 1;
                        break;
                    case "SINT":
                        value = (sbyte)data[offset];
                        byteSize = 1;
                        isIntValue = true;
                        break;
                    case "INT":
                        value = BitConverter.ToInt16(data, offset);
                        byteSize = 2;
                        isIntValue = true;
                        break;
                    case "DINT":
                        value = BitConverter.ToInt32(data, offset);
                        byteSize = 4;
                        isIntValue = true;
                        break;
                    case "LINT":
                        value = BitConverter.ToInt64(data, offset);
                        byteSize = 8;
                        isIntValue = true;
                        break;
                    case "BYTE":
                    case "USINT":
                        value = data[offset];
                        byteSize = 1;
                        isIntValue = true;
                        break;
                    case "UINT":
                    case "WORD":
                        value = BitConverter.ToUInt16(data, offset);
                        byteSize = 2;
                        isIntValue = true;
                        break;
                    case "UDINT":
                    case "DWORD":
                        value = BitConverter.ToUInt32(data, offset);
                        byteSize = 4;
                        isIntValue = true;
                        break;
                    case "LWORD":
                    case "ULINT":
                        value = BitConverter.ToUInt64(data, offset);
                        byteSize = 8;
                        isIntValue = true;
                        break;
                    case "REAL":
                        value = BitConverter.ToSingle(data, offset);
                        byteSize = 4;
                        break;
                    case "LREAL":
                        value = BitConverter.ToDouble(data, offset);
                        byteSize = 8;
                        break;
                    case "STRING":
                        // STRING reads exactly len bytes as ASCII, trailing zero bytes included.
                        value = Encoding.ASCII.GetString(data, offset, len);
                        byteSize = len;
                        break;
                }
            }
            catch(Exception)
            {
                return null;
            }
            
            // Only integer types turn into hex; BOOL, REAL, LREAL and STRING keep their values.
            // For example, DINT 255 gives 0xFF.
            if (isIntValue && IsDisplayHexEnabled)
                value = string.Format("0x{0:X}", value);

            return value;
        }
    }
}
