/*
 * Reads a 32-bit ELF image from a stream or a file by marshaling raw bytes onto sequential-layout
 * classes for the file header, program headers, section headers and symbols, then names each
 * section through the section-name string table. The binaryReader field is the shared state:
 * Load(Stream) leaves it open, Load(string) closes it, and every data accessor reuses an open
 * reader or briefly reopens elfFileName. Section bytes, segment bytes and symbol addresses are
 * fetched on demand, and the symbol table is read once and cached. Transform loads one image,
 * keeps a chosen subset of sections with newly packed file offsets, and Save writes the header,
 * section header table and section data back to back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Telvotec.Util;

namespace Telvotec.Elf
{


    public class Elf32
    {
        #region File Structs
        /// <summary>
        /// Mirrors the 16-byte identification block that opens an ELF file: four magic bytes,
        /// class, data encoding, version, then padding.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        public class ElfIdentity
        {
            public byte Magic0;
            public byte Magic1;
            public byte Magic2;
            public byte Magic3;
            public byte Class;
            public ElfHeader.Elf32_ElfHeader_ElfData Data;
            public ElfHeader.Elf32_ElfHeader_Version Version;
            /// <summary>
            /// Nine padding bytes bring the block to its fixed 16-byte size, so the fields that
            /// follow in ElfHeader land at their file offsets.
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = 9 )]
            public byte[] pad;
        };

        /// <summary>
        /// Field order and widths follow the on-disk ELF file header, because Load maps the first
        /// bytes of the stream straight onto this class.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        public class ElfHeader
        {
            /// <summary>
            /// The four identification bytes and the 32-bit class value that Load demands before it
            /// accepts a header.
            /// </summary>
            public const byte ElfMagic0 = 0x7f;
            public const byte ElfMagic1 = 0x45;
            public const byte ElfMagic2 = 0x4c;
            public const byte ElfMagic3 = 0x46;
            public const byte ElfClass32 = 1;

            /// <summary>
            /// Byte positions of the identification fields, in the same order as the fields of
            /// ElfIdentity.
            /// </summary>
            public enum Elf32_ElfHeader_ElfMagicIndex
            {
                Magic0,
                Magic1,
                Magic2,
                Magic3,
                Class,
                Data,
                Version,
                Pad,
            }

            /// <summary>
            /// Read from the identity block; IsLittleEndian and IsBigEndian test it, and a value of
            /// None makes both false, so ReadUInt32 then returns 0 and WriteBufferUInt32 returns
            /// false.
            /// </summary>
            public enum Elf32_ElfHeader_ElfData : byte
            {
                None,
                LSB,
                MSB,
            }

            public enum Elf32_ElfHeader_Version : byte
            {
                None,
                Current
            }

            public enum Elf32_ElfHeader_Type : ushort
            {
                None,
                Relocatable,
                Executable,
                Dynamic,
                Core,
                LoProcSpecific = 0xff00,
                HiProcSpefific = 0xffff,
            }

            /// <summary>
            /// Only three machine codes are named; any other code still loads as an unnamed enum
            /// value, because the marshaled value is not checked.
            /// </summary>
            public enum Elf32_ElfHeader_Machine : ushort
            {
                None = 0,
                Coldfire = 52,
                M68HC12 = 53,
            }


            public ElfIdentity Identity;
            public Elf32_ElfHeader_Type type;
            public Elf32_ElfHeader_Machine machine;
            public Elf32_ElfHeader_Version version;
            public UInt32 entryAddress;
            public UInt32 programHeaderOffset;
            public UInt32 sectionHeaderOffset;
            public UInt32 flags;
            public UInt16 headerSize;
            public UInt16 programHeaderSize;
            public UInt16 programHeaderNumEntries;
            public UInt16 sectionHeaderSize;
            public UInt16 sectionHeaderNumEntries;
            public UInt16 sectionHeaderStringTableIndex;

            public bool IsLittleEndian
            {
                get { return ( Identity.Data == Elf32_ElfHeader_ElfData.LSB ); }
            }

            public bool IsBigEndian
            {
                get { return ( Identity.Data == Elf32_ElfHeader_ElfData.MSB ); }
            }

            /// <summary>
            /// Reads a header-sized block at the current stream position. It returns null when a
            /// magic byte, the class or the version does not match, and Elf32.Load then fails. The
            /// data encoding is not checked here.
            /// </summary>
            internal static ElfHeader Load(Elf32 elf)
            {
                ElfHeader hdr = (ElfHeader)elf.ReadStruct( typeof( ElfHeader ) );
                if( ( hdr.Identity.Magic0 != ElfMagic0 ) ||
                     ( hdr.Identity.Magic1 != ElfMagic1 ) ||
                     ( hdr.Identity.Magic2 != ElfMagic2 ) ||
                     ( hdr.Identity.Magic3 != ElfMagic3 ) ||
                     ( hdr.Identity.Class != ElfClass32 ) ||
                     ( !( hdr.Identity.Version == Elf32_ElfHeader_Version.Current ) ) )
                {
                    return null;
                }

                return hdr;
            }

            /// <summary>
            /// Writes at the writer's current position, so Save calls this before writing anything
            /// else.
            /// </summary>
            internal void Save(Elf32 elf)
            {
                elf.WriteStruct( this );
            }
        };

        /// <summary>
        /// Eight 4-byte fields in the order of a 32-bit ELF program header; the enum fields are
        /// int-backed, so each still takes 4 bytes.
        /// </summary>
        [StructLayout( LayoutKind.Sequential )]
        public class ProgramHeader
        {
            /// <summary>
            /// Bits combine; for example 0x05 is Readable | Executable.
            /// </summary>
            [Flags]
            public enum Elf32_ProgramHeader_Flags
            {
                Executable = 0x01,
                Writable = 0x02,
                Readable = 0x04,
            }

            public enum Elf32_ProgramHeader_Type
            {
                Null,
                Load,
                Dynamic,
                Interpreter,
                Note,
                SHLIB,
                ProgramHeader,
                LoProcSpecific = 0x70000000,
                HiProcSpecific = 0x7FFFFFFF,
            }

            public Elf32_ProgramHeader_Type type;
            public UInt32 offset;
            public UInt32 virtualAddr;
            public UInt32 physicalAddr;
            public UInt32 fileSize;
            public UInt32 memorySize;
            public Elf32_ProgramHeader_Flags flags;
            public UInt32 align;

            /// <summary>
            /// Reads at the current position; Elf32.Load seeks to each entry first, and a short
            /// read throws EndOfStreamException from ReadStruct.
            /// </summary>
            internal static ProgramHeader Load(Elf32 elf)
            {
                return (ProgramHeader)elf.ReadStruct( typeof( ProgramHeader ) );
            }
        }

        /// <summary>
        /// Wraps a raw section header that cannot change after construction; strName and data are
        /// filled in later by Elf32.Load or Transform.
        /// </summary>
        public class SectionHeader
        {
            #region Section Types
            /// <summary>
            /// Backed by uint so the user-specific range up to 0xffffffff fits.
            /// </summary>
            public enum SectionHeader_Type :uint
            {
                Null,
                ProgBits,
                SymbolTable,
                StringTable,
                RELA,
                SymbolHashTable,
                Dynamic,
                Note,
                NoBits,
                REL,
                SHLIB,
                LoProcessorSpecific = 0x70000000,
                HiProcessorSpecific = 0x7fffffff,
                LoUserSpecific = 0x80000000,
                HiUserSpecific = 0xffffffff,
            }

            /// <summary>
            /// Bits combine; for example 0x06 is Allocate | ExecutableInstructions.
            /// </summary>
            [Flags]
            public enum SectionHeader_Flags : uint
            {
                Write                   = 0x00000001,
                Allocate                = 0x00000002,
                ExecutableInstructions  = 0x00000004,
                MaskProcessorSpecific   = 0xf0000000,
            }

            /// <summary>
            /// Ten 4-byte fields, 40 bytes in all, in the order of a 32-bit ELF section header.
            /// </summary>
            [StructLayout( LayoutKind.Sequential )]
            private struct stHeader
            {
                public UInt32 name;
                public SectionHeader_Type type;
                public SectionHeader_Flags flags;
                public UInt32 address;
                public UInt32 offset;
                public UInt32 size;
                public UInt32 link;
                public UInt32 info;
                public UInt32 addressAlign;
                public UInt32 entrySize;
            }

            #endregion

            private readonly stHeader header;

            public string strName;  // name at index in string table at Elf32.ElfHeader.sectionHeaderStringTableIndex

            public UInt32 name        { get { return header.name; } }
            public SectionHeader_Type type { get { return header.type; } }
            public SectionHeader_Flags flags { get { return header.flags; } }
            public UInt32 address     { get { return header.address; } }
            public UInt32 offset      { get { return header.offset; } }
            public UInt32 size        { get { return header.size; } }
            public UInt32 link        { get { return header.link; } }
            public UInt32 info        { get { return header.info; } }
            public UInt32 addressAlign{ get { return header.addressAlign; } }
            public UInt32 entrySize   { get { return header.entrySize; } }

            public byte[] data;         // null when data is not included in elf object

            #region Construction and Load/Save Methods
            private SectionHeader(stHeader hdr)
            {
                this.header = hdr;
            }

            /// <summary>
            /// Copies name and raw header from a section of another image and relocates it to the
            /// running file offset used by Transform. A section whose source offset is 0 keeps
            /// offset 0, but offset still grows by its size. Example: offset 252 and a section of
            /// size 0x40 give it offset 252 and leave offset at 316.
            /// </summary>
            public SectionHeader(Elf32 elf, SectionHeader hdr, ref UInt32 offset)
            {
                strName = hdr.strName;
                header = hdr.header;

                if (header.offset != 0)
                {
                    header.offset = offset;
                }

                offset += header.size;
            }

            /// <summary>
            /// Reads one 40-byte header at the current stream position.
            /// </summary>
            internal static SectionHeader Load(Elf32 elf)
            {
                return new SectionHeader( (stHeader)elf.ReadStruct(typeof(stHeader)) );
            }

            /// <summary>
            /// Writes only the raw 40-byte header; strName and data are written elsewhere, or not
            /// at all.
            /// </summary>
            internal void Save(Elf32 elf)
            {
                elf.WriteStruct(header);
            }
            #endregion

            public override string ToString()
            {
                return string.Format( "Section: {0}, 0x{1:X}, 0x{2:X}", strName, address, size );
            }
        }

        /// <summary>
        /// Maps the byte offset where each string starts to the string. The sorted keys let
        /// GetString also resolve offsets that fall inside a string.
        /// </summary>
        public class StringTable : SortedList<int, string>
        {
            /// <summary>
            /// Splits the section on NUL bytes and keys each piece by its start offset. Example:
            /// bytes "\0.text\0.data\0" give 0:"", 1:".text", 7:".data". Bytes after the last NUL
            /// are dropped, an empty array loads as an empty table, and only null input returns
            /// false.
            /// </summary>
            internal bool Load(byte[] bytes)
            {
                if (bytes == null)
                {
                    return false;
                }

                int strStart = 0;

                for (int i = 0; i < bytes.Length; i++)
                {
                    if (bytes[i] == '\0')
                    {
                        string str = DivMarshal.GetAsciiString(bytes, strStart, (i - strStart));
                        Add(strStart, str);
                        strStart = (i + 1);
                    }
                }
                return true;
            }

            /// <summary>
            /// Accepts only a boxed byte; null and every other boxed type, uint included, give
            /// null. Calls with a uint value bind to the uint overload below instead.
            /// </summary>
            public string GetString(object index)
            {
                if( index == null ) 
                { 
                    return null; 
                }
                
                uint nIndex;
                
                if( index.GetType() == typeof(byte) )
                {
                    nIndex = (byte)index; 
                }
                else 
                { 
                    return null; 
                } 
                
                return GetString( nIndex );
            }

            /// <summary>
            /// An exact start offset returns the whole string. Otherwise the method finds the first
            /// start offset past the index and returns the tail of the string before it. Example:
            /// keys 1:".rel.text" and 11:..., index 5 gives ".rel.text".Substring(4) = ".text". An
            /// index past the last start offset returns null.
            /// </summary>
            public string GetString( uint index )
            {
                if (ContainsKey((int)index))
                {
                    return this[(int)index];
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        int nIndex = this.Keys[i];
                        if (nIndex > index)
                        {
                            nIndex = this.Keys[i - 1];
                            string str = this[ nIndex ];
                            return str.Substring ((int)index - nIndex);
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Wraps a raw 16-byte 32-bit ELF symbol entry and adds the name resolved from a string
        /// table.
        /// </summary>
        public class Symbol
        {
            /// <summary>
            /// Taken from the upper four bits of the info byte.
            /// </summary>
            public enum Symbol_Binding : byte
            {
                Local = 0,
                Global = 1,
                Weak = 2,
                LoProcessorSpecific = 13,
                HiProcessorSpecific = 15,
            }

            /// <summary>
            /// Taken from the lower four bits of the info byte.
            /// </summary>
            public enum Symbol_Type : byte
            {
                NoType,
                Object,
                Function,
                Section,
                File,
                LoProcessorSpecific = 13,
                HiProcessorSpecific = 15,
            }

            /// <summary>
            /// C# structs default to sequential layout, so this marshals as name, value and size (4
            /// bytes each), info, other (1 byte each) and section index (2 bytes).
            /// </summary>
            private struct stSymbol
            {
                public uint name;
                public uint value;
                public uint size;
                public byte info;
                public byte other;
                public ushort sectionHeaderIndex;
            }

            private readonly stSymbol symbol;
            public string strName;
            public ushort sectionHeaderIndex;

            public uint name { get { return symbol.name; } }
            public uint value { get { return symbol.value; } }
            public uint size { get { return symbol.size; } } 
            /// <summary>
            /// Example: info 0x12 gives binding Global (1) and, below, type Function (2).
            /// </summary>
            public Symbol_Binding binding { get { return (Symbol_Binding)(byte)( symbol.info >> 4 ); } }
            public Symbol_Type type { get { return (Symbol_Type)(byte)( symbol.info & 0x0f ); } }
            public byte other { get { return symbol.other; } }

            private Symbol(stSymbol symbol)
            {
                this.symbol = symbol;
            }

            /// <summary>
            /// Reads the next entry at the current stream position; strName stays null when the
            /// name offset is not in the table.
            /// </summary>
            internal static Symbol Load(Elf32 elf, StringTable strTable)
            {
                Symbol sym = new Symbol((stSymbol)elf.ReadStruct(typeof(stSymbol)));
                sym.strName = strTable.GetString(sym.name);
                return sym;
            }
        }

        #endregion

        /// <summary>
        /// Set only by Load(string); the accessors reopen this file whenever no reader is open.
        /// </summary>
        public string elfFileName;
        /// <summary>
        /// Open after Load(Stream), null after Load(string) or a failed load. Accessors test it for
        /// null to decide whether to open and close a reader of their own.
        /// </summary>
        private System.IO.BinaryReader binaryReader;
        private System.IO.BinaryWriter binaryWriter;

        public ElfHeader elfHeader;
        public ProgramHeader[] programHeaders;
        public SectionHeader[] sectionHeaders;

        /// <summary>
        /// Filled once by LoadSymbolTable and reused by later lookups.
        /// </summary>
        private List<Symbol> symbolTable;
        #region Properties
        public ProgramHeader[] ProgramHeaders
        {
            get { return programHeaders; }
        }

        public bool IsLittleEndian
        {
            get { return elfHeader.IsLittleEndian; }
        }
        #endregion

        #region Load Methods
        /// <summary>
        /// On success the reader stays open, so later accessors read from this same stream. On
        /// failure Load() closes the reader and with it the caller's stream.
        /// </summary>
        public bool Load(System.IO.Stream stream)
        {
            binaryReader = new BinaryReader( stream );
            return Load();
        }

        /// <summary>
        /// A missing file returns false without throwing. The reader is closed even on success, so
        /// later data accessors reopen the file by name.
        /// </summary>
        public bool Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }

            binaryReader = new BinaryReader( new System.IO.FileStream( fileName, FileMode.Open, FileAccess.Read ) );

            if (binaryReader == null)
            {
                return false;
            }

            elfFileName = fileName;
            bool fResult = Load();

            if (binaryReader != null)
            {
                binaryReader.Close();
                binaryReader = null;
            }

            return fResult;
        }

        /// <summary>
        /// Header, program headers, section headers and section names are read in that order; names
        /// need the section array first, because the name table is fetched by section index.
        /// Truncated input throws EndOfStreamException from ReadStruct instead of returning false.
        /// </summary>
        private bool Load()
        {
            if (binaryReader == null) 
			{ 
				return false; 
			}

            elfHeader = ElfHeader.Load(this);
            bool fLoaded = (elfHeader != null);

            if (fLoaded && elfHeader.programHeaderNumEntries > 0)
            {
                programHeaders = new ProgramHeader[elfHeader.programHeaderNumEntries];

                for (int i = 0; fLoaded && i < programHeaders.Length; i++)
                {
                    // Entries are spaced by the header's own entry size. Example: offset 52 and
                    // size 32 put entry 2 at byte 116.
                    binaryReader.BaseStream.Seek((int)(elfHeader.programHeaderOffset + (i * elfHeader.programHeaderSize)), SeekOrigin.Begin);

                    programHeaders[i] = ProgramHeader.Load(this);
                    if (programHeaders[i] == null)
                    {
                        fLoaded = false;
                    }
                }
            }
			
            if( fLoaded && elfHeader.sectionHeaderNumEntries > 0 )
            {
                sectionHeaders = new SectionHeader[elfHeader.sectionHeaderNumEntries];
				
                for( int i = 0; fLoaded && i < sectionHeaders.Length; i++ )
                {
                    // Example: table offset 0x1000 and entry size 40 put entry 3 at 0x1078.
                    binaryReader.BaseStream.Seek( (int)( elfHeader.sectionHeaderOffset + ( i * elfHeader.sectionHeaderSize ) ), SeekOrigin.Begin ); 
                    
                    sectionHeaders[i] = SectionHeader.Load( this );
                    if( sectionHeaders[i] == null )
                    {
                        fLoaded = false;
                    }
                }

                if (fLoaded)
                {
                    StringTable sectionStrTable = new StringTable();
                    // An index past the section table gives null data, StringTable.Load returns
                    // false, and the whole load fails.
                    if (!sectionStrTable.Load( GetSectionData( (int)elfHeader.sectionHeaderStringTableIndex ) ))
                    {
                        sectionStrTable = null;
                        fLoaded = false;
                    }
                    else
                    {
                        for (int i = 0; i < sectionHeaders.Length; i++)
                        {
                            // A section's name field is a byte offset into the section-name table,
                            // resolved here even when it points inside a longer string.
                            sectionHeaders[i].strName = sectionStrTable.GetString(sectionHeaders[i].name);
                        }
                        sectionStrTable = null;
                    }
                }
            }

            if (fLoaded)
            {
                return true;
            }

            // Clears all partial results and closes the reader, so a failed load leaves no
            // half-filled state; Load(string) then finds the reader null and skips its own close.
            if (elfHeader != null)
            {
                elfHeader = null;
            }

            if (binaryReader != null)
            {
                binaryReader.Close();
                binaryReader = null;
            }

            if (programHeaders != null)
            {
                programHeaders = null;
            }

            if (sectionHeaders != null)
            {
                sectionHeaders = null;
            }
            return false;
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Writes the ELF header, the whole section header table, then every section's data back to
        /// back, with no padding. The file is only consistent when section offsets were packed in
        /// that same order, as Transform does. Program headers raise NotSupportedException.
        /// </summary>
        public bool Save( Stream stm )
        {
			binaryWriter = new BinaryWriter( stm );
			if( binaryWriter == null )
			{
				return false;
			}

			elfHeader.Save( this );
			
			//  Write the program header

			if( programHeaders != null )
			{
				throw new System.NotSupportedException();
			}

			//  Write the section header

			if( sectionHeaders != null )
			{
				// Headers go out in array order, matching the offsets Transform assigned in that
				// order.
				foreach( SectionHeader sh in sectionHeaders )
				{
					sh.Save(this);
				}
			}

			//  Write all program section and section data

			if (programHeaders != null)
			{
				throw new System.NotSupportedException();
			}


			if( sectionHeaders != null  )
			{                
				// Sections with null data add no bytes, which matches Transform leaving data null
				// only for sections of size 0.
				foreach( SectionHeader sectionHeader in sectionHeaders )
				{
					if( sectionHeader.data != null )
						binaryWriter.Write( sectionHeader.data );
				}
			}

			// Closing the writer also closes the target stream.
			binaryWriter.Close();
			binaryWriter = null;

			return true;
        }
        #endregion

        #region Read/Write Methods
        /// <summary>
        /// Pins the buffer so PtrToStructure can read from its address. Bytes are mapped in the
        /// machine's native order, and no byte swapping happens.
        /// </summary>
        internal static object ReadStruct(Type type, byte[] buffer)
        {
            if (buffer == null || buffer.Length < Marshal.SizeOf(type))
            {
                throw new ArgumentException("Buffer is too small for the requested structure.", "buffer");
            }

            GCHandle hBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            object obj;
            obj = Marshal.PtrToStructure(hBuffer.AddrOfPinnedObject(), type);
            hBuffer.Free();
            return obj;
        }

        internal static object ReadStruct(Type type, byte[] buffer, uint offset)
        {
            // The sum is taken in long so an offset near uint.MaxValue cannot wrap past the bounds
            // check.
            if (buffer == null || (long)offset + Marshal.SizeOf(type) > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            GCHandle hBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            object obj;
            obj = Marshal.PtrToStructure(new System.IntPtr(hBuffer.AddrOfPinnedObject().ToInt64() + offset), type);
            hBuffer.Free();
            return obj;
        }

        /// <summary>
        /// Reads exactly the marshaled size of the type from the current position; a short read
        /// throws rather than returning null.
        /// </summary>
        internal object ReadStruct(Type type)
        {
            byte[] buffer;
            buffer = binaryReader.ReadBytes(Marshal.SizeOf(type));
            if (buffer.Length < Marshal.SizeOf(type))
            {
                throw new EndOfStreamException();
            }
            return ReadStruct(type, buffer);
        }

        /// <summary>
        /// Clamps a read to the bytes left in the stream. Example: a 1000-byte stream, offset 900
        /// and size 200 give 100; an offset at or past the end gives 0.
        /// </summary>
        private int GetReadLength(uint offset, uint size)
        {
            long available = binaryReader.BaseStream.Length - offset;
            if (available <= 0)
            {
                return 0;
            }
            return (int)Math.Min((long)size, available);
        }

        /// <summary>
        /// Decodes four bytes in the file's byte order. Example: bytes 12 34 56 78 give 0x12345678
        /// for a big-endian image. The little-endian branch relies on BitConverter's host order. It
        /// returns 0 with no header or with no encoding set.
        /// </summary>
        public UInt32 ReadUInt32(byte[] data, int index)
        {
            if (elfHeader == null)
            {
                return 0;
            }

            if (elfHeader.IsLittleEndian)
            {
                return BitConverter.ToUInt32(data, index);
            }
            else if (elfHeader.IsBigEndian)
            {
                return ((UInt32)data[index] << 24 | (UInt32)data[index + 1] << 16 | (UInt32)data[index + 2] << 8 | (UInt32)data[index + 3]);
            }
            return 0;
        }

        /// <summary>
        /// Marshals the object into a buffer of its native size and appends it at the writer's
        /// current position.
        /// </summary>
        internal void WriteStruct(object obj)
        {
            byte[] buffer = new byte[Marshal.SizeOf(obj)];
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            Marshal.StructureToPtr(obj, gch.AddrOfPinnedObject(), false);
            gch.Free();
            binaryWriter.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Valid only while Save holds the writer open.
        /// </summary>
        internal long WriteFileOffset
        {
            get { return this.binaryWriter.BaseStream.Position; }
        }

        /// <summary>
        /// Inverse of ReadUInt32. Example: 0x12345678 becomes bytes 12 34 56 78 in a big-endian
        /// image. It returns false with no header or with no encoding set.
        /// </summary>
        public bool WriteBufferUInt32(byte[] buffer, int index, UInt32 value)
        {
            if (elfHeader == null)
            {
                return false;
            }

            byte[] dwBytes = BitConverter.GetBytes(value);

            if (elfHeader.IsLittleEndian)
            {
                dwBytes.CopyTo(buffer, index);
                return true;
            }
            else if (elfHeader.IsBigEndian)
            {
                buffer[index] = dwBytes[3];
                buffer[index + 1] = dwBytes[2];
                buffer[index + 2] = dwBytes[1];
                buffer[index + 3] = dwBytes[0];
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Uses the open reader if there is one, otherwise opens elfFileName just for this read. It
        /// moves the stream position, so callers that read sequentially seek again afterwards. It
        /// returns at most the bytes left in the stream, and null for a null header.
        /// </summary>
        public byte[] GetSectionData(SectionHeader sectionHeader)
        {
            bool fShouldClose = (binaryReader == null);

            if (fShouldClose)
            {
                binaryReader = new BinaryReader(new System.IO.FileStream(elfFileName, FileMode.Open, FileAccess.Read));
                if (binaryReader == null)
                {
                    binaryReader.Close();
                    binaryReader = null;
                    return null;
                }
            }

            if (binaryReader == null)
            {
                return null;
            }
        
            byte[] data = null;
            if (sectionHeader != null)
            {
                binaryReader.BaseStream.Seek( (Int32)sectionHeader.offset, SeekOrigin.Begin );
                data = binaryReader.ReadBytes( GetReadLength( sectionHeader.offset, sectionHeader.size ) );
            }

            if (fShouldClose)
            {
                binaryReader.Close();
                binaryReader = null;
            }

            return data;
        }

        /// <summary>
        /// An index at or past the end of the table, or a table not yet loaded, gives null.
        /// </summary>
        public byte[] GetSectionData( int sectionIdx )
        {
            if( ( sectionHeaders != null ) && ( sectionIdx < sectionHeaders.Length ) )
                return GetSectionData( sectionHeaders[sectionIdx] );
            return null;
        }

        /// <summary>
        /// An unknown name throws InvalidOperationException from First inside GetSectionHeader
        /// rather than returning null.
        /// </summary>
        public byte[] GetSectionData( string sectionName )
        {
            SectionHeader sectionHeader = GetSectionHeader( sectionName );
            return GetSectionData( sectionHeader );
        }

        /// <summary>
        /// Returns the first section at that address; First throws when none matches, and several
        /// sections can share one address.
        /// </summary>
        public SectionHeader GetSectionHeader( uint address )
        {
            return sectionHeaders.Where( h => h.address == address ).First();
        }
        
        /// <summary>
        /// Exact, case-sensitive match on the resolved name; the first match wins.
        /// </summary>
        public SectionHeader GetSectionHeader(string sectionName)
        {
            return sectionHeaders.Where( h => h.strName == sectionName ).First(); 
        }

        /// <summary>
        /// Throws when the index is outside the section table.
        /// </summary>
        public string GetSectionHeaderName(ushort sectionHeaderIndex)
        {
            return sectionHeaders[sectionHeaderIndex].strName;
        }

        /// <summary>
        /// Returns only the segment's file bytes, up to fileSize; the rest up to memorySize is not
        /// included or zero-filled.
        /// </summary>
        public byte[] GetProgramSectionData( ProgramHeader progHdr )
        {
            bool fShouldClose = ( binaryReader == null );
            if ( fShouldClose )
            {
                binaryReader = new BinaryReader( new System.IO.FileStream( this.elfFileName, FileMode.Open, FileAccess.Read ) );
                if( binaryReader == null )
                {
                    binaryReader.Close();
                    binaryReader = null;
                    return null;
                }
            }

            if( binaryReader == null )
            {
                return null;
            }

            byte[] data = null;
            if (progHdr != null)
            {
                binaryReader.BaseStream.Seek( (Int32)progHdr.offset, SeekOrigin.Begin );
                data = binaryReader.ReadBytes( GetReadLength( progHdr.offset, progHdr.fileSize ) );
            }

            if ( fShouldClose )
            {
                binaryReader.Close();
                binaryReader = null;
            }
            return data;
        }

        /// <summary>
        /// Copies one section into buffer at bufferOffset and returns false only when no reader or
        /// no header is available. Buffer.BlockCopy throws if the section does not fit.
        /// </summary>
        private bool CopySectionData( SectionHeader sectionHeader, byte[] buffer, uint bufferOffset )
        {
            bool fShouldClose = ( binaryReader == null );

            if ( fShouldClose )
            {
                binaryReader = new BinaryReader( new System.IO.FileStream( elfFileName, FileMode.Open, FileAccess.Read ) );
                if( binaryReader == null )
                {
                    binaryReader.Close();
                    binaryReader = null;
                    return false;
                }
            }

           if( binaryReader == null )
            {
                return false;
            }

            byte[] data = null;
            if( sectionHeader != null )
            {
                binaryReader.BaseStream.Seek( (Int32)sectionHeader.offset, SeekOrigin.Begin );
                data = binaryReader.ReadBytes( GetReadLength( sectionHeader.offset, sectionHeader.size ) );
                Buffer.BlockCopy( data, 0, buffer, (Int32)bufferOffset, data.Length );
            }

            if ( fShouldClose )
            {
                binaryReader.Close();
                binaryReader = null;
            }
            return data == null ? false : true;
        }

        /// <summary>
        /// Copies every segment whose bytes lie wholly inside [startAddr, endAddr) into buffer,
        /// each at its physical address minus startAddr. Segments that cross a bound are skipped
        /// without any signal. A segment that would overrun the buffer makes the result false, but
        /// the others are still copied.
        /// </summary>
        public bool GetProgramHeadersData( byte[]buffer, uint startAddr, uint endAddr )
        {
            IEnumerable<ProgramHeader> validHeaders;

            // The sum is taken in ulong so a segment near the top of the address space cannot
            // wrap. Example: start 0x1000, end 0x2000, a segment at 0x1800 of size 0x800 ends
            // exactly at 0x2000 and is kept.
            validHeaders = programHeaders.Where( hdr => ( ( hdr.physicalAddr >= startAddr ) && !( ( (ulong)hdr.physicalAddr + hdr.fileSize ) > endAddr ) ) );
 
            bool fShouldClose = ( binaryReader == null );
            if( fShouldClose )
            {
                binaryReader = new BinaryReader( new System.IO.FileStream( elfFileName, FileMode.Open, FileAccess.Read ) );
                if( binaryReader == null )
                {
                    binaryReader.Close();
                    binaryReader = null;

                    return false;
                }
            }

            bool fCopied = true;

            foreach( ProgramHeader hdr in validHeaders )
            {
                 binaryReader.BaseStream.Seek( (Int32)hdr.offset, SeekOrigin.Begin );

                 byte[] data = binaryReader.ReadBytes( GetReadLength( hdr.offset, hdr.fileSize ) );

                 // Example: physical address 0x1800 with start 0x1000 lands at buffer offset
                 // 0x800.
                 long bufferOffset = (long)hdr.physicalAddr - startAddr;
                 if( bufferOffset + data.Length > buffer.Length )
                 {
                     fCopied = false;
                     continue;
                 }
                 data.CopyTo( buffer, bufferOffset );
            }

            if( fShouldClose )
            {
                binaryReader.Close();
                binaryReader = null;
            }
            return fCopied;
        }

        /// <summary>
        /// Reads ".symtab" once and caches the result, resolving names through ".strtab"; both must
        /// exist, since GetSectionHeader throws on a missing name. When no reader is open and the
        /// file does not exist, it returns false.
        /// </summary>
        private bool LoadSymbolTable()
        {
            if( symbolTable != null )
            {
                return true;
            }

            bool fShouldClose = (binaryReader == null);
            if( binaryReader == null && File.Exists( elfFileName ) )
            {
                binaryReader = new BinaryReader( new System.IO.FileStream( elfFileName, FileMode.Open, FileAccess.Read ) );
                if( binaryReader == null )
                {
                    binaryReader.Close();
                    binaryReader = null;
                    return false;
                }
            }

            if( binaryReader != null )
            {
                SectionHeader symTableHdr = GetSectionHeader( ".symtab" );
                
                // These bytes only confirm the section can be read; the entries are then read
                // again from the stream one at a time.
                var symbolData = GetSectionData( symTableHdr );
                if( symbolData == null )
                {
                    symbolData = null;
                    if( fShouldClose )
                    {
                        binaryReader.Close();
                        binaryReader = null;
                    }
                    return false;
                }

                StringTable strTable = new StringTable();
                if( !strTable.Load( GetSectionData( ".strtab" ) ) )
                {
                    strTable = null;
                    symbolData = null;
                    if ( fShouldClose )
                    {
                        binaryReader.Close();
                        binaryReader = null;
                    }
                    return false;
                }

                // Rejected up front because the entry count below divides by it.
                if( symTableHdr.entrySize == 0 )
                {
                    strTable = null;
                    symbolData = null;
                    if ( fShouldClose )
                    {
                        binaryReader.Close();
                        binaryReader = null;
                    }
                    return false;
                }

                symbolTable = new List<Symbol>();
                // The GetSectionData calls above moved the stream, so it must be repositioned at
                // the table start.
                binaryReader.BaseStream.Seek( (Int32)symTableHdr.offset, SeekOrigin.Begin );
                
                // Example: a 352-byte table with 16-byte entries gives 22 symbols, read one after
                // another from the current position.
                for (int i = 0; i < (symTableHdr.size / symTableHdr.entrySize); i++ )
                {
                    var symbol = Symbol.Load( this, strTable );
                    if (symbol != null)
                    {
                        symbolTable.Add( symbol );
                    }
                }
                strTable = null;
                symbolData = null;

                if (fShouldClose)
                {
                    binaryReader.Close();
                    binaryReader = null;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the value of the first symbol whose name matches exactly; on any failure addr is
        /// 0 and the result false.
        /// </summary>
        public bool FindSymbolAddress( string name, out uint addr )
        {
            if( LoadSymbolTable() )
            {
                Symbol symbol = symbolTable.Where( s => s.strName == name ).FirstOrDefault();
                if( symbol != null )
                {
                    addr = symbol.value;
                    return true;
                }
            }

            addr = 0;
            return false;
        }
          

        /// <summary>
        /// Loads the input, then builds a second image from the null entry, ".shstrtab", ".strtab"
        /// and the requested sections, packed right after the header and section header table, and
        /// saves it. Keeping program headers is not supported and throws.
        /// </summary>
        public static bool Transform( Stream readStream, Stream writeStream, bool fKeepPrgHdrs, params string[] sections )
        {
            Elf32 eReader = new Elf32();

            if( !eReader.Load( readStream ) )
            {
                return false;
            }

            Elf32 eWriter = new Elf32();

            // Both images share one header object, so the edits below also change
            // eReader.elfHeader.
            eWriter.elfHeader = eReader.elfHeader;

            // The section header table is placed right after the ELF header, the same order Save
            // writes.
            UInt32 offset = eWriter.elfHeader.headerSize;

            if( !fKeepPrgHdrs )
            {
                eWriter.elfHeader.programHeaderSize = 0;
                eWriter.elfHeader.programHeaderOffset = (UInt32)0;
                eWriter.elfHeader.programHeaderNumEntries = 0;
                eWriter.programHeaders = null;
            }
            else 
            {
                throw new System.NotSupportedException();
            }

            // "" selects the first section whose resolved name is empty; the full ".shstrtab" is
            // kept, so every copied name offset still resolves.
            string[] mandatorySections = {"", ".shstrtab", ".strtab"};

            eWriter.sectionHeaders = new SectionHeader[mandatorySections.Length + sections.Length];
            eWriter.elfHeader.sectionHeaderNumEntries = (UInt16)eWriter.sectionHeaders.Length;

            eWriter.elfHeader.sectionHeaderOffset = offset;
            eWriter.elfHeader.sectionHeaderSize = eReader.elfHeader.sectionHeaderSize;
            // Example: headerSize 52 and 5 entries of 40 bytes put the first section's data at
            // offset 252.
            offset += (UInt32)((UInt32)eWriter.elfHeader.sectionHeaderNumEntries * (UInt32)eWriter.elfHeader.sectionHeaderSize);

            // Replaced when ".shstrtab" is copied, which the mandatory list places at index 1.
            eWriter.elfHeader.sectionHeaderStringTableIndex = 0;

            //  add the Mandatory sections
            int i = 0;
            for( ; i < mandatorySections.Length; i++)
            {
                // The shared offset advances by each section's size, so data offsets follow in
                // array order.
                eWriter.sectionHeaders[i] = new SectionHeader( eWriter, eReader.GetSectionHeader( mandatorySections[i] ), ref offset );

                // Size-0 sections keep null data, so Save writes no bytes for them, matching the
                // zero advance in offset.
                if( eWriter.sectionHeaders[i].size != 0 )
                    eWriter.sectionHeaders[i].data = eReader.GetSectionData( mandatorySections[i] );

                if( eWriter.sectionHeaders[i].strName == ".shstrtab" )
                {
                    eWriter.elfHeader.sectionHeaderStringTableIndex = (UInt16)i;
                }
            }
        
            //  Add the requested sections
            for (; i < eWriter.sectionHeaders.Length; i++)
            {
                // Requested names map past the mandatory entries; an unknown name throws from
                // GetSectionHeader, and a repeated name is copied twice.
                eWriter.sectionHeaders[i] = new SectionHeader( eWriter, eReader.GetSectionHeader( sections[i - mandatorySections.Length] ), ref offset );

                if( eWriter.sectionHeaders[i].size != 0 )
                    eWriter.sectionHeaders[i].data = eReader.GetSectionData( sections[i - mandatorySections.Length] );

                // Naming ".shstrtab" again moves the string table index to this later copy.
                if( eWriter.sectionHeaders[i].strName == ".shstrtab" )
                {
                    eWriter.elfHeader.sectionHeaderStringTableIndex = (UInt16)i;
                }
            }

            // Save also closes writeStream.
            return eWriter.Save( writeStream );
        }
    }
}
