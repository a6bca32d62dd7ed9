/*
 * Parses DWARF debugging data from a 32-bit ELF image that an Elf32 instance supplies section by
 * section. The Dwarf object lazily loads the .debug_str string table and the .debug_abbrev
 * abbreviation sets. LoadDebugInfo reads only the compilation-unit headers and unit names from
 * .debug_info, and LoadCompilationUnit then parses one chosen unit into a tree of DebugInfoEntry
 * maps. Each attribute is stored as a two-slot array whose second slot later caches a decoded
 * location or a resolved Dwarf.Object. Object, ObjectClass and ObjectMember are built on demand to
 * follow types, members, base classes and enumerators. PubNames reads .debug_pubnames on its own.
 */
using Telvotec.Debug;
using Telvotec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace Telvotec.Elf
{
    /// <summary>
    /// Holds the ELF source and the lazily built tables that every nested type shares; nested
    /// parsers reach them through the Dwarf argument they receive, which is why most nested methods
    /// take a Dwarf as their first parameter.
    /// </summary>
    public class Dwarf
    {
        #region DW_TAG constants
        /// <summary>
        /// Tag codes as defined by the DWARF standard; the abbreviation parser casts a ULEB128
        /// value straight to this type, so a code with no named member still round-trips as its
        /// number. The lo_user/hi_user pair bounds the vendor range.
        /// </summary>
        public enum DW_TAG : uint
        {

            /// <summary>
            /// Zero is also the default tag of a DebugInfoEntry whose abbreviation code is not
            /// found in its unit's set.
            /// </summary>
            DW_TAG_padding               = 0x00,
            DW_TAG_array_type            = 0x01,
            DW_TAG_class_type            = 0x02,
            DW_TAG_entry_point           = 0x03,
            DW_TAG_enumeration_type      = 0x04,
            DW_TAG_formal_parameter      = 0x05,
            DW_TAG_imported_declaration  = 0x08,
            DW_TAG_label                 = 0x0a,
            DW_TAG_lexical_block         = 0x0b,
            DW_TAG_member                = 0x0d,
            DW_TAG_pointer_type          = 0x0f,
            DW_TAG_reference_type        = 0x10,
            DW_TAG_compile_unit          = 0x11,
            DW_TAG_string_type           = 0x12,
            DW_TAG_structure_type        = 0x13,
            DW_TAG_subroutine_type       = 0x15,
            DW_TAG_typedef               = 0x16,
            DW_TAG_union_type            = 0x17,
            DW_TAG_unspecified_parameters= 0x18,
            DW_TAG_variant               = 0x19,
            DW_TAG_common_block          = 0x1a,
            DW_TAG_common_inclusion      = 0x1b,
            DW_TAG_inheritance           = 0x1c,
            DW_TAG_inlined_subroutine    = 0x1d,
            DW_TAG_module                = 0x1e,
            DW_TAG_ptr_to_member_type    = 0x1f,
            DW_TAG_set_type              = 0x20,
            DW_TAG_subrange_type         = 0x21,
            DW_TAG_with_stmt             = 0x22,
            DW_TAG_access_declaration    = 0x23,
            DW_TAG_base_type             = 0x24,
            DW_TAG_catch_block           = 0x25,
            DW_TAG_const_type            = 0x26,
            DW_TAG_constant              = 0x27,
            DW_TAG_enumerator            = 0x28,
            DW_TAG_file_type             = 0x29,
            DW_TAG_friend                = 0x2a,
            DW_TAG_namelist              = 0x2b,
            DW_TAG_namelist_item         = 0x2c,
            DW_TAG_packed_type           = 0x2d,
            DW_TAG_subprogram            = 0x2e,
            DW_TAG_template_type_param   = 0x2f,
            DW_TAG_template_value_param  = 0x30,
            DW_TAG_thrown_type           = 0x31,
            DW_TAG_try_block             = 0x32,
            DW_TAG_variant_part          = 0x33,
            DW_TAG_variable              = 0x34,
            DW_TAG_volatile_type         = 0x35,
            DW_TAG_dwarf_procedure       = 0x36,
            DW_TAG_restrict_type         = 0x37,
            DW_TAG_interface_type        = 0x38,
            DW_TAG_namespace             = 0x39,
            DW_TAG_imported_module       = 0x3a,
            DW_TAG_unspecified_type      = 0x3b,
            DW_TAG_partial_unit          = 0x3c,
            DW_TAG_imported_unit         = 0x3d,
            DW_TAG_condition             = 0x3f,
            DW_TAG_lo_user               = 0x4080,
            DW_TAG_hi_user               = 0xffff
        };     
        #endregion

        #region DW_CHILDREN constants
        /// <summary>
        /// Read as one raw byte after the tag in each abbreviation declaration; only
        /// DW_CHILDREN_yes makes the parsers descend into nested declarations or child entries.
        /// </summary>
        public enum DW_CHILDREN : byte
        {
            DW_CHILDREN_no = 0,
            DW_CHILDREN_yes = 1
        };
        #endregion

        #region DW_AT constants
        /// <summary>
        /// Attribute codes from the DWARF standard. They are the keys of every DebugInfoEntry, so
        /// an entry's attributes are sorted by these numeric values, not by the order the
        /// abbreviation lists them.
        /// </summary>
        public enum DW_AT : uint
        {
            DW_AT_sibling                = 0x01,
            DW_AT_location               = 0x02,
            DW_AT_name                   = 0x03,
            DW_AT_ordering               = 0x09,
            DW_AT_subscr_data            = 0x0a,
            DW_AT_byte_size              = 0x0b,
            DW_AT_bit_offset             = 0x0c,
            DW_AT_bit_size               = 0x0d,
            DW_AT_stmt_list              = 0x10,
            DW_AT_low_pc                 = 0x11,
            DW_AT_high_pc                = 0x12,
            DW_AT_language               = 0x13,
            DW_AT_discr                  = 0x15,
            DW_AT_discr_value            = 0x16,
            DW_AT_visibility             = 0x17,
            DW_AT_import                 = 0x18,
            DW_AT_string_length          = 0x19,
            DW_AT_common_reference       = 0x1a,
            DW_AT_comp_dir               = 0x1b,
            DW_AT_const_value            = 0x1c,
            DW_AT_containing_type        = 0x1d,
            DW_AT_default_value          = 0x1e,
            DW_AT_inline                 = 0x20,
            DW_AT_is_optional            = 0x21,
            DW_AT_lower_bound            = 0x22,
            DW_AT_producer               = 0x25,
            DW_AT_prototyped             = 0x27,
            DW_AT_return_addr            = 0x2a,
            DW_AT_start_scope            = 0x2c,
            DW_AT_stride_size            = 0x2e,
            DW_AT_upper_bound            = 0x2f,
            DW_AT_abstract_origin        = 0x31,
            DW_AT_accessibility          = 0x32,
            DW_AT_address_class          = 0x33,
            DW_AT_artificial             = 0x34,
            DW_AT_base_types             = 0x35,
            DW_AT_calling_convention     = 0x36,
            DW_AT_count                  = 0x37,
            DW_AT_data_member_location   = 0x38,
            DW_AT_decl_column            = 0x39,
            DW_AT_decl_file              = 0x3a,
            DW_AT_decl_line              = 0x3b,
            DW_AT_declaration            = 0x3c,
            DW_AT_discr_list             = 0x3d,
            DW_AT_encoding               = 0x3e,
            DW_AT_external               = 0x3f,
            DW_AT_frame_base             = 0x40,
            DW_AT_friend                 = 0x41,
            DW_AT_identifier_case        = 0x42,
            DW_AT_macro_info             = 0x43,
            DW_AT_namelist_items         = 0x44,
            DW_AT_priority               = 0x45,
            DW_AT_segment                = 0x46,
            DW_AT_specification          = 0x47,
            DW_AT_static_link            = 0x48,
            DW_AT_type                   = 0x49,
            DW_AT_use_location           = 0x4a,
            DW_AT_variable_parameter     = 0x4b,
            DW_AT_virtuality             = 0x4c,
            DW_AT_vtable_elem_location   = 0x4d,
            DW_AT_allocated              = 0x4e,
            DW_AT_associated             = 0x4f,
            DW_AT_data_location          = 0x50,
            DW_AT_byte_stride            = 0x51,
            DW_AT_entry_pc               = 0x52,
            DW_AT_use_UTF8               = 0x53,
            DW_AT_extension              = 0x54,
            DW_AT_ranges                 = 0x55,
            DW_AT_trampoline             = 0x56,
            DW_AT_call_column            = 0x57,
            DW_AT_call_file              = 0x58,
            DW_AT_call_line              = 0x59,
            DW_AT_description            = 0x5a,
            DW_AT_binary_scale           = 0x5b,
            DW_AT_decimal_scale          = 0x5c,
            DW_AT_small                  = 0x5d,
            DW_AT_decimal_sign           = 0x5e,
            DW_AT_digit_count            = 0x5f,
            DW_AT_picture_string         = 0x60,
            DW_AT_mutable                = 0x61,
            DW_AT_threads_scaled         = 0x62,
            DW_AT_explicit               = 0x63,
            DW_AT_object_pointer         = 0x64,
            DW_AT_endianity              = 0x65,
            DW_AT_elemental              = 0x66,
            DW_AT_pure                   = 0x67,
            DW_AT_recursive              = 0x68,
            /// <summary>
            /// This code lies inside the lo_user..hi_user range declared at the end of the enum.
            /// </summary>
            DW_AT_MIPS_linkage_name      = 0x2007,
            DW_AT_signature              = 0x69,
            DW_AT_main_subprogram        = 0x6a,
            DW_AT_data_bit_offset        = 0x6b,
            DW_AT_const_expr             = 0x6c,
            DW_AT_enum_class             = 0x6d,
            DW_AT_linkage_name           = 0x6e,
            DW_AT_lo_user                = 0x2000,
            DW_AT_hi_user                = 0x3fff,
        };
        #endregion

        /// <summary>
        /// Base-type encoding codes from DWARF, the values a DW_AT_encoding attribute carries.
        /// </summary>
        public enum DW_ATE : int
        {
            DW_ATE_address = 0x1,
            DW_ATE_boolean = 0x2,
            DW_ATE_complex_float = 0x3,
            DW_ATE_float = 0x4,
            DW_ATE_signed = 0x5,
            DW_ATE_signed_char = 0x6,
            DW_ATE_unsigned = 0x7,
            DW_ATE_unsigned_char = 0x8,
            DW_ATE_imaginary_float = 0x9,
            DW_ATE_packed_decimal = 0xa,
            DW_ATE_numeric_string = 0xb,
            DW_ATE_edited = 0xc,
            DW_ATE_signed_fixed = 0xd,
            DW_ATE_unsigned_fixed = 0xe,
            DW_ATE_decimal_float = 0xf,
            DW_ATE_lo_user = 0x80,
            DW_ATE_hi_user = 0xff
        };

        /// <summary>
        /// Attribute form codes. LoadAttributeData decodes addr, data1, data2, data4, flag, ref4,
        /// block1, block2, string, strp and sdata, and throws NotImplementedException for every
        /// other form; LoadAttribute steps over only a handful of fixed-size forms.
        /// </summary>
        public enum DW_FORM : uint
        {
            DW_FORM_addr = 0x01,
            DW_FORM_block2 = 0x03,
            DW_FORM_block4 = 0x04,
            DW_FORM_data2 = 0x05,
            DW_FORM_data4 = 0x06,
            DW_FORM_data8 = 0x07,
            DW_FORM_string = 0x08,
            DW_FORM_block = 0x09,
            DW_FORM_block1 = 0x0a,
            DW_FORM_data1 = 0x0b,
            DW_FORM_flag = 0x0c,
            DW_FORM_sdata = 0x0d,
            DW_FORM_strp = 0x0e,
            DW_FORM_udata = 0x0f,
            DW_FORM_ref_addr = 0x10,
            DW_FORM_ref1 = 0x11,
            DW_FORM_ref2 = 0x12,
            DW_FORM_ref4 = 0x13,
            DW_FORM_ref8 = 0x14,
            DW_FORM_ref_udata = 0x15,
            DW_FORM_indirect = 0x16
        }

        /// <summary>
        /// Standard line-number program opcodes; DW_LNS_extended_op introduces one of the DW_LNE
        /// codes below.
        /// </summary>
        public enum DW_LNS : uint
        {
            DW_LNS_extended_op = 0,
            DW_LNS_copy = 1,
            DW_LNS_advance_pc = 2,
            DW_LNS_advance_line = 3,
            DW_LNS_set_file = 4,
            DW_LNS_set_column = 5,
            DW_LNS_negate_stmt = 6,
            DW_LNS_set_basic_block = 7,
            DW_LNS_const_add_pc = 8,
            DW_LNS_fixed_advance_pc = 9
        };

        /// <summary>
        /// Extended opcodes that follow DW_LNS_extended_op in a line-number program.
        /// </summary>
        public enum DW_LNE : uint
        {
            DW_LNE_end_sequence = 1,
            DW_LNE_address = 2,
            DW_LNE_define_file = 3
        };

        /// <summary>
        /// Member access codes; ObjectMember.Accessibility casts a one-byte DW_AT_accessibility
        /// value to this type and falls back to DW_ACCESS_public when the attribute is absent.
        /// </summary>
        public enum DW_ACCESS : uint
        {
            DW_ACCESS_public = 1,
            DW_ACCESS_protected = 2,
            DW_ACCESS_private = 3
        };

        /// <summary>
        /// Location-expression opcodes from DWARF; DebugInfoEntry.GetLocationData decodes only
        /// DW_OP_addr and DW_OP_plus_uconst. The lit, reg and breg runs are contiguous, so a
        /// literal or register number is the opcode minus the first code of its run, e.g.
        /// DW_OP_reg5 = 0x50 + 5.
        /// </summary>
        public enum DW_OP : uint
        {
            DW_OP_addr = 0x03,
            DW_OP_deref = 0x06,
            DW_OP_const1u = 0x08,
            DW_OP_const1s = 0x09,
            DW_OP_const2u = 0x0a,
            DW_OP_const2s = 0x0b,
            DW_OP_const4u = 0x0c,
            DW_OP_const4s = 0x0d,
            DW_OP_const8u = 0x0e,
            DW_OP_const8s = 0x0f,
            DW_OP_constu = 0x10,
            DW_OP_consts = 0x11,
            DW_OP_dup = 0x12,
            DW_OP_drop = 0x13,
            DW_OP_over = 0x14,
            DW_OP_pick = 0x15,
            DW_OP_swap = 0x16,
            DW_OP_rot = 0x17,
            DW_OP_xderef = 0x18,
            DW_OP_abs = 0x19,
            DW_OP_and = 0x1a,
            DW_OP_div = 0x1b,
            DW_OP_minus = 0x1c,
            DW_OP_mod = 0x1d,
            DW_OP_mul = 0x1e,
            DW_OP_neg = 0x1f,
            DW_OP_not = 0x20,
            DW_OP_or = 0x21,
            DW_OP_plus = 0x22,
            DW_OP_plus_uconst = 0x23,
            DW_OP_shl = 0x24,
            DW_OP_shr = 0x25,
            DW_OP_shra = 0x26,
            DW_OP_xor = 0x27,
            DW_OP_skip = 0x2f,
            DW_OP_bra = 0x28,
            DW_OP_eq = 0x29,
            DW_OP_ge = 0x2a,
            DW_OP_gt = 0x2b,
            DW_OP_le = 0x2c,
            DW_OP_lt = 0x2d,
            DW_OP_ne = 0x2e,
            DW_OP_lit0 = 0x30,
            DW_OP_lit1 = 0x31,
            DW_OP_lit2 = 0x32,
            DW_OP_lit3 = 0x33,
            DW_OP_lit4 = 0x34,
            DW_OP_lit5 = 0x35,
            DW_OP_lit6 = 0x36,
            DW_OP_lit7 = 0x37,
            DW_OP_lit8 = 0x38,
            DW_OP_lit9 = 0x39,
            DW_OP_lit10 = 0x3a,
            DW_OP_lit11 = 0x3b,
            DW_OP_lit12 = 0x3c,
            DW_OP_lit13 = 0x3d,
            DW_OP_lit14 = 0x3e,
            DW_OP_lit15 = 0x3f,
            DW_OP_lit16 = 0x40,
            DW_OP_lit17 = 0x41,
            DW_OP_lit18 = 0x42,
            DW_OP_lit19 = 0x43,
            DW_OP_lit20 = 0x44,
            DW_OP_lit21 = 0x45,
            DW_OP_lit22 = 0x46,
            DW_OP_lit23 = 0x47,
            DW_OP_lit24 = 0x48,
            DW_OP_lit25 = 0x49,
            DW_OP_lit26 = 0x4a,
            DW_OP_lit27 = 0x4b,
            DW_OP_lit28 = 0x4c,
            DW_OP_lit29 = 0x4d,
            DW_OP_lit30 = 0x4e,
            DW_OP_lit31 = 0x4f,
            DW_OP_reg0 = 0x50,
            DW_OP_reg1 = 0x51,
            DW_OP_reg2 = 0x52,
            DW_OP_reg3 = 0x53,
            DW_OP_reg4 = 0x54,
            DW_OP_reg5 = 0x55,
            DW_OP_reg6 = 0x56,
            DW_OP_reg7 = 0x57,
            DW_OP_reg8 = 0x58,
            DW_OP_reg9 = 0x59,
            DW_OP_reg10 = 0x5a,
            DW_OP_reg11 = 0x5b,
            DW_OP_reg12 = 0x5c,
            DW_OP_reg13 = 0x5d,
            DW_OP_reg14 = 0x5e,
            DW_OP_reg15 = 0x5f,
            DW_OP_reg16 = 0x60,
            DW_OP_reg17 = 0x61,
            DW_OP_reg18 = 0x62,
            DW_OP_reg19 = 0x63,
            DW_OP_reg20 = 0x64,
            DW_OP_reg21 = 0x65,
            DW_OP_reg22 = 0x66,
            DW_OP_reg23 = 0x67,
            DW_OP_reg24 = 0x68,
            DW_OP_reg25 = 0x69,
            DW_OP_reg26 = 0x6a,
            DW_OP_reg27 = 0x6b,
            DW_OP_reg28 = 0x6c,
            DW_OP_reg29 = 0x6d,
            DW_OP_reg30 = 0x6e,
            DW_OP_reg31 = 0x6f,
            DW_OP_breg0 = 0x70,
            DW_OP_breg1 = 0x71,
            DW_OP_breg2 = 0x72,
            DW_OP_breg3 = 0x73,
            DW_OP_breg4 = 0x74,
            DW_OP_breg5 = 0x75,
            DW_OP_breg6 = 0x76,
            DW_OP_breg7 = 0x77,
            DW_OP_breg8 = 0x78,
            DW_OP_breg9 = 0x79,
            DW_OP_breg10 = 0x7a,
            DW_OP_breg11 = 0x7b,
            DW_OP_breg12 = 0x7c,
            DW_OP_breg13 = 0x7d,
            DW_OP_breg14 = 0x7e,
            DW_OP_breg15 = 0x7f,
            DW_OP_breg16 = 0x80,
            DW_OP_breg17 = 0x81,
            DW_OP_breg18 = 0x82,
            DW_OP_breg19 = 0x83,
            DW_OP_breg20 = 0x84,
            DW_OP_breg21 = 0x85,
            DW_OP_breg22 = 0x86,
            DW_OP_breg23 = 0x87,
            DW_OP_breg24 = 0x88,
            DW_OP_breg25 = 0x89,
            DW_OP_breg26 = 0x8a,
            DW_OP_breg27 = 0x8b,
            DW_OP_breg28 = 0x8c,
            DW_OP_breg29 = 0x8d,
            DW_OP_breg30 = 0x8e,
            DW_OP_breg31 = 0x8f,
            DW_OP_regx = 0x90,
            DW_OP_fbreg = 0x91,
            DW_OP_bregx = 0x92,
            DW_OP_piece = 0x93,
            DW_OP_deref_size = 0x94,
            DW_OP_xderef_size = 0x95,
            DW_OP_nop = 0x96,
            DW_OP_lo_user = 0xe0,
            DW_OP_hi_user = 0xff
        };


        /// <summary>
        /// The ELF reader from which every section (.debug_info, .debug_abbrev, .debug_str,
        /// .debug_pubnames) is fetched by name; nested types reach it through the Dwarf they are
        /// passed.
        /// </summary>
        private Elf32 elf;

        /// <summary>
        /// Backing field for debugStr; null means not yet loaded or a previous load failed.
        /// </summary>
        private Elf32.StringTable _debugStr;

        /// <summary>
        /// Builds the string table from .debug_str on first read. An exception during the build is
        /// swallowed and the cache set back to null, so each later read tries the load again and
        /// callers receive null meanwhile.
        /// </summary>
        private Elf32.StringTable debugStr
        {
            get
            {
                if (_debugStr == null)
                {
                    try
                    {
                        _debugStr = new Elf32.StringTable();
                        _debugStr.Load(elf.GetSectionData(".debug_str"));
                    }
                    catch(Exception) { _debugStr = null; }
                }
                return _debugStr;
            }

            // Replaces the cached table; assigning null makes the next read reload it from the
            // section.
            set
            {
                _debugStr = value;
            }
        }

        /// <summary>
        /// Holds every compilation unit's header and name once LoadDebugInfo succeeds; stays null
        /// before that and after a failed load.
        /// </summary>
        DebugInfoCompilationUnitList debugInfoCompilationUnitList;

        /// <summary>
        /// Backing field for debugAbbrevList, with the same null meaning as _debugStr.
        /// </summary>
        DebugAbbrevList _debugAbbrevList;

        /// <summary>
        /// Parses the whole .debug_abbrev section on first read and caches the result; any
        /// exception leaves the cache null so the next read retries. DebugInfoCompilationUnit.Load
        /// looks up each unit's abbreviation set here by offset.
        /// </summary>
        private DebugAbbrevList debugAbbrevList
        {
            get
            {
                if (_debugAbbrevList == null)
                {
                    try
                    {
                        _debugAbbrevList = new DebugAbbrevList((byte[])elf.GetSectionData(".debug_abbrev"));
                    }
                    catch(Exception) { _debugAbbrevList = null; }
                }

                return _debugAbbrevList;
            }

            set
            {
                _debugAbbrevList = value;
            }
        }

        /// <summary>
        /// Wraps an already loaded ELF image; no section is read until a table or unit is first
        /// requested.
        /// </summary>
        public Dwarf(Elf32 elf)
        {
            this.elf = elf;

            Init();
        }

        /// <summary>
        /// Loads the file itself. When Elf32.Load reports failure, Init is skipped but the unloaded
        /// reader is still kept, so later section requests go to it.
        /// </summary>
        public Dwarf(string fileName)
        {
            elf = new Elf32();
            if(elf.Load(fileName))
                Init();
        }

        /// <summary>
        /// Has an empty body; both constructors call it after the ELF reader is set.
        /// </summary>
        public void Init()
        {
            
        }

        /// <summary>
        /// Reads the unit headers once, and later calls return true at once. A failed load discards
        /// any units read so far, so the next call starts again from the beginning of .debug_info.
        /// </summary>
        public bool LoadDebugInfo()
        {
            if(debugInfoCompilationUnitList != null)
                return true;

            debugInfoCompilationUnitList = new DebugInfoCompilationUnitList();
            if (!debugInfoCompilationUnitList.Load(this))
                debugInfoCompilationUnitList = null;
            return debugInfoCompilationUnitList != null;
        }

        /// <summary>
        /// Finds a unit by name and then parses its entry tree, which LoadEntries does only once
        /// per unit. With fullName false only the file-name part of each unit name is compared, so
        /// a unit named "src/app/main.c" matches "main.c". Returns null when the debug info cannot
        /// be loaded or no unit matches.
        /// </summary>
        public DebugInfoCompilationUnit LoadCompilationUnit(string name, bool fullName)
        {
            if (!LoadDebugInfo())
                return null;

            // With fullName false and a null name, only a unit whose own name is null matches,
            // since Path.GetFileName(null) returns null.
            DebugInfoCompilationUnit cUnit;
            // A null name takes the first unit, whatever its name.
            if (fullName)
                cUnit = debugInfoCompilationUnitList.Values.Where(c => name == null || c.Name == name).FirstOrDefault();
            else
                cUnit = debugInfoCompilationUnitList.Values.Where(c => System.IO.Path.GetFileName(c.Name) == name).FirstOrDefault();

            if (cUnit != null)
            {
                // Parses the unit's entries from the .debug_info bytes the list kept; a unit whose
                // entries are already loaded returns at once.
                debugInfoCompilationUnitList.LoadEntries(this, cUnit);
            }

            return cUnit;
        }

        /// <summary>
        /// Maps each abbreviation set's offset within .debug_abbrev to the set, the same offset a
        /// unit header stores as abbrevOffset. A set is a DebugAbbrev container whose own code
        /// stays 0 and whose values are its declarations.
        /// </summary>
        class DebugAbbrevList : SortedList<uint, DebugAbbrev>
        {
            /// <summary>
            /// Walks the section set by set. Each pass creates a container, and DebugAbbrev.Load
            /// reads declarations into it until it consumes a zero code. An exception is printed
            /// and the walk goes on from wherever off reached. The loop stops if a pass did not
            /// advance off, so it cannot spin on the same byte.
            /// </summary>
            internal DebugAbbrevList(byte[] data)
            { 
                uint off = 0;
                while (off < data.Length)
                {
                    uint start = off;
                    try
                    {
                        DebugAbbrev abbrev = new DebugAbbrev();
                        // The container takes the offset of its first declaration, which Load also
                        // uses as that declaration's key, so a set and its first declaration share
                        // one offset.
                        abbrev.offset = off;
                        DebugAbbrev.Load(abbrev, data, ref off);
                        // Values[0] is the declaration at the lowest offset. Load adds no
                        // declaration with code 0, so a set that is only a terminating zero byte
                        // ends up empty and is dropped.
                        if (abbrev.Values.Count > 0 && abbrev.Values[0].code != 0)
                            Add(abbrev);
                    }
                    catch(Exception e)
                    {
                        Console.WriteLine(e);
                    }

                    if (off <= start)
                        break;
                }
            }

            /// <summary>
            /// Keys the set by its section offset; SortedList.Add throws ArgumentException on a
            /// duplicate offset, which the constructor's catch prints.
            /// </summary>
            internal void Add(DebugAbbrev abbrev)
            {
                Add(abbrev.offset, abbrev);
            }

            /// <summary>
            /// Scans the keys for an exact match and returns that set, or null when no set starts
            /// at the offset. Keys are unique, so the Count check only separates zero matches from
            /// one.
            /// </summary>
            internal DebugAbbrev Find(uint offset)
            {
                var keyTest = Keys.Where(a => a == offset).Select(a => this[a]);

                if (keyTest.Count() == 1)
                    return keyTest.First();

                return null;
            }
        }

        /// <summary>
        /// Serves two roles: a set container (code 0, no attributes) and a single declaration with
        /// its code, tag, children flag and attribute specs. When a declaration has children, its
        /// own values hold the declarations read after it, so lookups by code must search
        /// recursively, as FindDebugAbbrev does.
        /// </summary>
        internal class DebugAbbrev : SortedList<uint,DebugAbbrev> 
        {
            /// <summary>
            /// The abbreviation code that debug-info entries refer to; 0 for a set container.
            /// </summary>
            internal uint code;
            /// <summary>
            /// Offset in .debug_abbrev where the declaration's code (or the set) starts; it is the
            /// key under the parent list.
            /// </summary>
            internal uint offset;

            internal DW_TAG tag;

            internal DW_CHILDREN children;

            /// <summary>
            /// The (attribute, form) specs in declaration order; null on a set container, which
            /// never calls LoadAttributes.
            /// </summary>
            List<Attribute> attributes;

            /// <summary>
            /// Reads declarations into parent until a zero code, and returns false there; the loop
            /// has no other exit. Take a set with code 1 (compile_unit, children yes), then codes 2
            /// and 3, then 0. Code 1 goes into the set, and codes 2 and 3 go under code 1. The zero
            /// ends the inner call, and because LoadChildren returns false, the outer call returns
            /// at once too.
            /// </summary>
            internal static bool Load(SortedList<uint,DebugAbbrev> parent, byte[] data, ref uint off)
            {
                while (true)
                {
                    uint declarationOffset = off;
                    uint lCode = GetULEB128(data, ref off);

                    if (lCode == 0)
                        return false;

                    DebugAbbrev newAbbrev = new DebugAbbrev();

                    newAbbrev.code = lCode;
                    newAbbrev.offset = declarationOffset;
                    newAbbrev.tag = (DW_TAG)GetULEB128(data, ref off);
                    // The children flag is a single byte rather than a LEB128 value, so it is read
                    // directly.
                    newAbbrev.children = (DW_CHILDREN)data[off++];

                    parent.Add(newAbbrev.offset, newAbbrev);

                    newAbbrev.LoadAttributes(data, ref off);

                    if (newAbbrev.children == DW_CHILDREN.DW_CHILDREN_yes)
						if (!newAbbrev.LoadChildren(data, ref off))
                            return false;
                }
            }

            /// <summary>
            /// Reads the rest of the set into this declaration and reports false, which makes the
            /// calling Load return as well; the zero code that ended the inner read has already
            /// been consumed.
            /// </summary>
            private bool LoadChildren(byte[] data, ref uint off)
            {
                Load(this, data, ref off);
                return false;
            }

            /// <summary>
            /// Reads LEB128 (attribute, form) pairs until the (0, 0) pair; a pair with only one
            /// zero is still stored.
            /// </summary>
            private void LoadAttributes(byte[] data, ref uint off)
            {
                attributes = new List<Attribute>();

                while (true)
                {
                    uint at = GetULEB128(data, ref off);
                    uint form = GetULEB128(data, ref off);

                    if (at != 0 || form != 0)
                        attributes.Add(new Attribute((DW_AT)at, (DW_FORM)form));
                    else
                        break;
                }
            }

            /// <summary>
            /// Reads one attribute of the set's first declaration from the entry's attribute bytes
            /// starting at offset, without building an entry. Earlier attributes are stepped over
            /// by form size: 4 for addr, data4, strp and ref4; 2 for data2 and ref2; 1 for data1
            /// and flag; 0 for any other form. Only string and strp values are returned; other
            /// forms or an absent attribute give null. With specs producer (strp), language
            /// (data1), name (strp), the name's .debug_str offset is read 5 bytes in.
            /// </summary>
            internal object LoadAttribute(Dwarf dwarf, DW_AT at, byte[] data, uint offset)
            {
                uint off = offset;
                foreach (Attribute attr in Values[0].attributes)
                {
                    if (attr.at == at)
                    {
                        switch (attr.form)
                        {
                            case DW_FORM.DW_FORM_string:
                                return DivMarshal.GetAsciiString((byte[])data, (int)off, (int)(data.Length - off));
                            case DW_FORM.DW_FORM_strp:
                                uint stringOff = BitConverter.ToUInt32(data, (int)off);
                                off += 4;
                                return dwarf.debugStr.GetString(stringOff);
                            default:
                                return null;
                        }
                    }
                    else
                    {
                        switch (attr.form)
                        {
                            case DW_FORM.DW_FORM_addr:
                            case DW_FORM.DW_FORM_data4:
                            case DW_FORM.DW_FORM_strp:
                            case DW_FORM.DW_FORM_ref4:
                                off += 4;
                                break;
                            case DW_FORM.DW_FORM_data2:
                            case DW_FORM.DW_FORM_ref2:
                                off += 2;
                                break;
                            case DW_FORM.DW_FORM_data1:
                            case DW_FORM.DW_FORM_flag:
                                ++off;
                                break;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Looks for the code among this list's direct declarations first and only then
            /// descends into each one depth-first, so a declaration nested under one with children
            /// is still found. With the layout traced in Load, a lookup of code 3 on the set misses
            /// the top level and finds it under code 1. Returns null when no level holds the code.
            /// </summary>
            internal DebugAbbrev FindDebugAbbrev(uint code)
            {
                DebugAbbrev abbrev = Values.Where(a => a.code == code).FirstOrDefault();
                if (abbrev != null)
                    return abbrev;
                else
                {
                    foreach (DebugAbbrev a in Values)
                    {
                        if ((abbrev = a.FindDebugAbbrev(code)) != null)
                            return abbrev;
                    }
                }

                return null;
            }

            /// <summary>
            /// Called on a unit's abbreviation set. It finds the declaration for the entry's code,
            /// then decodes one value per attribute spec in order. Offset moves past each value, so
            /// on return it points at the next entry. Returns false when the code is unknown or a
            /// repeated attribute has a different value type.
            /// </summary>
            internal bool LoadAttributeData(Dwarf dwarf, DebugInfoEntry entry, byte[] data, ref uint offset)
            {
                object attrData = null;

                DebugAbbrev abbrev;
                if ((abbrev = FindDebugAbbrev(entry.AbbrevCode)) == null)
                    return false;

                foreach (Attribute attr in abbrev.attributes)
                {
                    switch (attr.form)
                    {
                        case DW_FORM.DW_FORM_data1:
                        case DW_FORM.DW_FORM_flag:
                            // A data1 or flag value is stored as a byte; GetMemberLocationData and
                            // Accessibility unbox it as byte.
                            attrData = data[offset++];
                            break;
                        case DW_FORM.DW_FORM_data2:
                            // A data2 value becomes a ushort; BitConverter reads it in the host
                            // byte order.
                            attrData = BitConverter.ToUInt16(data, (int)offset);
                            offset += 2;
                            break;
                        case DW_FORM.DW_FORM_addr:
                        case DW_FORM.DW_FORM_data4:
                        case DW_FORM.DW_FORM_ref4:
                            // addr, data4 and ref4 all become a uint; a ref4 value is relative to
                            // the start of the unit's header, which Object.Load adds back through
                            // cu.Offset.
                            attrData = BitConverter.ToUInt32(data, (int)offset);
                            offset += 4;
                            break;
                        case DW_FORM.DW_FORM_block1:
                            // A block1 starts with a one-byte length, and the block bytes are
                            // copied out; a zero length stores null and consumes only the length
                            // byte.
                            int len = data[offset++];
                            if (len > 0)
                            {
                                byte[] blockData = new byte[len];
                                Buffer.BlockCopy(data, (int)offset, blockData, 0, len);
                                offset += (uint)len;
                                attrData = blockData;
                            }
                            else
                                attrData = null;
                            break;
                        case DW_FORM.DW_FORM_block2:
                            // Same as block1 but with a two-byte length, so a block2 can hold up
                            // to 65535 bytes.
                            len = BitConverter.ToUInt16(data, (int)offset);
                            offset += 2;
                            if (len > 0)
                            {
                                byte[] blockData = new byte[len];
                                Buffer.BlockCopy(data, (int)offset, blockData, 0, len);
                                offset += (uint)len;
                                attrData = blockData;
                            }
                            else
                                attrData = null;
                            break;
                        case DW_FORM.DW_FORM_string:
                            // Inline string; the offset skips its characters plus the terminating
                            // zero byte, so "main" moves it 5 bytes. If no string comes back, the
                            // offset stays where it was.
                            attrData = DivMarshal.GetAsciiString((byte[])data, (int)offset, (int)(data.Length - offset));
                            if (attrData != null)
                                offset += (uint)((attrData as string).Length + 1);
                            break;
                        case DW_FORM.DW_FORM_strp:
                            // The value is a 4-byte offset into .debug_str; only the string looked
                            // up there is stored, not the offset.
                            uint stringOff = BitConverter.ToUInt32(data, (int)offset);
                            offset += 4;
                            attrData = dwarf.debugStr.GetString(stringOff);
                            break;
                        case DW_FORM.DW_FORM_sdata:
                            // The signed value is reinterpreted as uint, so a single byte 0x7f
                            // (-1) is stored as 0xFFFFFFFF.
                            attrData = (uint)GetSLEB128(data, ref offset);
                            break;
                        default:
                            // Forms such as udata, ref_udata and data8 stop the parse with
                            // NotImplementedException, which propagates out of LoadEntries.
                            throw new NotImplementedException(attr.form.ToString());
                    }

                    // An attribute already in the entry is skipped when the stored and new values
                    // have the same type and, for uint and string, compare equal; other same-type
                    // pairs are skipped without comparing. A type mismatch fails the whole entry.
                    if (entry.ContainsKey(attr.at))
                    {
                        object[] entryAttrData = entry[attr.at];
                        if (entryAttrData[0].GetType() == attrData.GetType())
                        {
                            if (attrData.GetType() == typeof(uint))
                            {
                                if ((uint)entryAttrData[0] == (uint)attrData)
                                    continue;
                            }
                            else if (attrData.GetType() == typeof(string))
                            {
                                if (attrData as string == entryAttrData[0] as string)
                                    continue;
                            }
                            else
                                continue;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Slot 0 holds the decoded value; slot 1 starts null and is the cache later
                    // filled by GetLocationData and Object.Load.
                    entry.Add(attr.at, new object[] { attrData, null });
                }
                return true;
            }

            /// <summary>
            /// One (attribute, form) spec of a declaration; both fields are fixed at construction.
            /// </summary>
            internal class Attribute
            {
                internal readonly DW_AT at;
                internal readonly DW_FORM form;
                
                internal Attribute(DW_AT at, DW_FORM form)
                {
                    this.at = at;
                    this.form = form;
                }
            }
        }

        /// <summary>
        /// Maps each unit to the .debug_info offset just past its end, the value off holds after
        /// DebugInfoCompilationUnit.Load moves it. Two units of length 0x40 and 0x60 starting at 0
        /// get keys 0x44 and 0xA8. The list also keeps the section bytes for the later entry parse.
        /// </summary>
        public class DebugInfoCompilationUnitList : SortedList<uint, DebugInfoCompilationUnit>
        {
            /// <summary>
            /// The .debug_info bytes from the last Load; LoadEntries parses from this array, so
            /// Load must have run first.
            /// </summary>
            byte[] data;

            /// <summary>
            /// Reads unit headers one after another until the section ends. Reading debugAbbrevList
            /// and debugStr here loads both tables before any header is parsed. Returns false when
            /// the section is missing or a unit reports a version above 4; units added before that
            /// stay in the list, but LoadDebugInfo discards the list on false.
            /// </summary>
            internal bool Load(Dwarf dwarf)
            {
                data = dwarf.elf.GetSectionData(".debug_info");
                DebugAbbrevList abbl = dwarf.debugAbbrevList;
                Elf32.StringTable dstr = dwarf.debugStr;

                if (data == null)
                    return false;

                uint off = 0;
                while (off < data.Length)
                {
                    DebugInfoCompilationUnit cUnit;
                    if ((cUnit = DebugInfoCompilationUnit.Load(dwarf, data, ref off)) == null)
                        return false;

                    // Keyed by the updated off, the end of the unit just read.
                    Add(off, cUnit);
                }
                return true;
            }

            /// <summary>
            /// Passes along the stored section bytes; the unit itself decides whether it still
            /// needs parsing.
            /// </summary>
            internal bool LoadEntries(Dwarf dwarf, DebugInfoCompilationUnit cu)
            {
                return cu.LoadEntries(dwarf, data);
            }
        }

        /// <summary>
        /// One compilation unit: its header, abbreviation set and name, plus its top-level entries
        /// keyed by section offset once LoadEntries runs. Deeper entries hang under each entry's
        /// children.
        /// </summary>
        public class DebugInfoCompilationUnit : SortedList<uint, DebugInfoEntry>
        {
            /// <summary>
            /// Mirrors the 32-bit DWARF unit header byte for byte. With Pack 1 it is 11 bytes (4
            /// length, 2 version, 4 abbreviation offset, 1 address size), which Marshal.SizeOf also
            /// reports and the parsers use to find the first entry.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            class CompilationUnitHeader
            {
                [MarshalAs(UnmanagedType.U4)]
                internal UInt32 length;
                [MarshalAs(UnmanagedType.U2)]
                internal UInt16 version;
                [MarshalAs(UnmanagedType.U4)]
                internal UInt32 abbrevOffset;
                [MarshalAs(UnmanagedType.U1)]
                internal byte addressByteSize;
            }

            /// <summary>
            /// The header read from .debug_info; length excludes its own 4 bytes, so the unit spans
            /// length + 4 bytes from Offset.
            /// </summary>
            private readonly CompilationUnitHeader header;

            /// <summary>
            /// The abbreviation set found in .debug_abbrev at the header's abbrevOffset; every
            /// entry lookup in this unit goes through it.
            /// </summary>
            private DebugAbbrev debugAbbrev;
            /// <summary>
            /// The DW_AT_name string of the unit's first entry; null when that entry is not a
            /// compile unit or has no string name.
            /// </summary>
            private string name;

            /// <summary>
            /// Offset of the first entry, 11 bytes past the header start.
            /// </summary>
            private uint dataOffset;
            /// <summary>
            /// Offset of the header in .debug_info; unit-relative reference values become section
            /// offsets by adding it.
            /// </summary>
            private uint offset;

            internal uint Length { get { return header.length; } }
            public string Name
            {
                get
                {
                    return name;
                }
            }

            internal uint Offset
            {
                get
                {
                    return offset;
                }
            }

            private DebugInfoCompilationUnit(CompilationUnitHeader header)
            {
                this.header = header;
            }

            /// <summary>
            /// Reads one unit header at offset and moves offset to the next unit. Lengths at or
            /// above 0xFFFFFF00 throw NotImplementedException, and a version above 4 returns null
            /// without moving offset. For a unit at 0x100 with length 0x80, the first entry begins
            /// at 0x10B and offset becomes 0x184.
            /// </summary>
            internal static DebugInfoCompilationUnit Load(Dwarf dwarf, byte[] data, ref uint offset)
            {
                CompilationUnitHeader header = (CompilationUnitHeader)Elf32.ReadStruct(typeof(CompilationUnitHeader), data, offset);
                if (header.length >= 0xFFFFFF00)
                    throw new NotImplementedException();

                if(header.version > 4)
                    return null;

                DebugInfoCompilationUnit dicu = new DebugInfoCompilationUnit(header);
                dicu.debugAbbrev = dwarf.debugAbbrevList.Find(header.abbrevOffset);

                dicu.offset = offset;

                dicu.dataOffset = offset + (uint)Marshal.SizeOf(typeof(CompilationUnitHeader));

                uint off = dicu.dataOffset;
                // The first entry's code is read into a local cursor only, so offset is not
                // disturbed by this peek.
                uint code = GetULEB128(data, ref off);

                // Values[0] is the set's first declaration; a unit whose first entry uses another
                // code, or another tag, keeps a null name.
                if (dicu.debugAbbrev.Values[0].code == code && dicu.debugAbbrev.Values[0].tag == DW_TAG.DW_TAG_compile_unit)
                {
                    object cuName = dicu.debugAbbrev.LoadAttribute(dwarf, DW_AT.DW_AT_name, data, off);
                    if (cuName != null)
                        dicu.name = cuName as string;
                }
                // The +4 accounts for the length field itself.
                offset += header.length + 4;

                return dicu;
            }

            /// <summary>
            /// Parses the unit's entries once; a unit that already has entries returns true at
            /// once. The loop bound is length + 4 - 11, the byte count of entry data, so length
            /// 0x80 gives 0x79 bytes. Each top-level entry with children has its subtree read by
            /// LoadChildren before the next top-level entry. A null entry, such as a zero padding
            /// code, is passed over as long as it moves the cursor.
            /// </summary>
            internal bool LoadEntries(Dwarf dwarf, byte[] data)
            {
                if(Count > 0)
                    return true;

                uint off = dataOffset;
                while ((off - dataOffset) < ((header.length + 4) - Marshal.SizeOf(typeof(CompilationUnitHeader))))
                {
                    uint start = off;
                    bool hasChildren;
                    DebugInfoEntry diEntry;
                    if ((diEntry = DebugInfoEntry.Load(dwarf, debugAbbrev, data, ref off, out hasChildren)) != null)
                    {
                        Add(diEntry.Offset, diEntry);
                        if (hasChildren)
                        {
                            if (!LoadChildren(dwarf, diEntry, data, ref off))
                                return false;
                        }
                    }
                    else if (off <= start)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Reads sibling entries under parent until a zero code ends the chain or the unit's
            /// data runs out, recursing for each child that has children. For a compile unit with
            /// variables a and b followed by a zero byte, a and b go under the unit's entry. The
            /// zero then returns control to the caller's loop just after it.
            /// </summary>
            private bool LoadChildren(Dwarf dwarf, DebugInfoEntry parent, byte[] data, ref uint off)
            {
                parent.children = new SortedList<uint,DebugInfoEntry>();
                while ((off - dataOffset) < ((header.length + 4) - Marshal.SizeOf(typeof(CompilationUnitHeader))))
                {
                    bool hasChildren;
                    DebugInfoEntry diEntry;
                    if ((diEntry = DebugInfoEntry.Load(dwarf, debugAbbrev, data, ref off, out hasChildren)) != null)
                    {
                        parent.children.Add(diEntry.Offset, diEntry);
                        if (hasChildren)
                        {
                            if (!LoadChildren(dwarf, diEntry, data, ref off))
                                return false;
                        }
                    }
                    else
                        break;
                }
                return true;
            }

            /// <summary>
            /// Shows the first declaration's tag and offset from the unit's abbreviation set, not
            /// anything from the unit's entries.
            /// </summary>
            public override string ToString()
            {
                return String.Format("tag: {0}, off: {1}", debugAbbrev.Values[0].tag, debugAbbrev.Values[0].offset);
            }

            /// <summary>
            /// Only direct children of top-level entries are scanned, so variables nested in
            /// functions or namespaces are not listed.
            /// </summary>
            public string[] VariableNames
            {
                get
                {
                    // The unit's variables are the children of its compile-unit entry.
                    var varNames = Values.Where(cu => cu.children != null).SelectMany(cu => cu.children.Values).Where(v => v.Tag == DW_TAG.DW_TAG_variable && v.Keys.Contains(DW_AT.DW_AT_name)).Select(v => v[DW_AT.DW_AT_name][0] as string);

                    return varNames.ToArray();
                }
            }

            /// <summary>
            /// Returns the first variable among the children of any top-level entry whose name,
            /// compared through ToString, equals name and that also has attrib; null when none
            /// does.
            /// </summary>
            public DebugInfoEntry GetEntry(string name, DW_AT attrib)
            {
                var e = Values.Where(cu => cu.children != null).SelectMany(cu => cu.children.Values).Where(v => v.Tag == DW_TAG.DW_TAG_variable && v.Keys.Contains(DW_AT.DW_AT_name) && v[DW_AT.DW_AT_name][0].ToString() == name && v.Keys.Contains(attrib));
                return e.FirstOrDefault();
            }

            /// <summary>
            /// Searches only the children of the top-level entry at the lowest offset for an entry
            /// with the given tag and name; null when the unit has no entries.
            /// </summary>
            public DebugInfoEntry GetEntry(string name, DW_TAG tag)
            {
                if(Values.Count > 0)
                {
                    var e = Values[0].children.Values.Where(v => v.Tag == tag && v.Keys.Contains(DW_AT.DW_AT_name) && v[DW_AT.DW_AT_name][0].ToString() == name);
                    return e.FirstOrDefault();
                }

                return null;
            }

            /// <summary>
            /// Returns every matching variable directly under the top-level entry at the lowest
            /// offset. The array is empty when none match, and the result is null when the unit has
            /// no entries.
            /// </summary>
            public DebugInfoEntry[] GetVariableEntries(string name)
            {
                if (Values.Count > 0)
                {
                    var e = Values[0].children.Values.Where(v => v.Tag == DW_TAG.DW_TAG_variable && v.Keys.Contains(DW_AT.DW_AT_name) && v[DW_AT.DW_AT_name][0].ToString() == name);
                    return e.ToArray();
                }

                return null;
            }

            /// <summary>
            /// Defaults the tag filter to variables only.
            /// </summary>
            public DebugInfoEntry[] GetEntries_ByTypeName(DebugInfoEntry infoEntry, string name)
            {
                return GetEntries_ByTypeName(infoEntry, name, DW_TAG.DW_TAG_variable);
            }

            /// <summary>
            /// Matches direct children of infoEntry whose tag is in the list and whose own
            /// DW_AT_name string equals name. Unlike GetEntries_ByVariableName it has no
            /// specification fallback. Returns null when infoEntry has no children.
            /// </summary>
            public DebugInfoEntry[] GetEntries_ByTypeName(DebugInfoEntry infoEntry, string name, params DW_TAG[] tag)
            {
                if (infoEntry.children != null && infoEntry.children.Count > 0)
                {
                    var dbiEntries = infoEntry.children.Values.Where(v => tag.Contains(v.Tag) && v.Keys.Contains(DW_AT.DW_AT_name) && v[DW_AT.DW_AT_name][0] as string == name);
                    return dbiEntries.ToArray();
                }

                return null;
            }

            /// <summary>
            /// Defaults the tag filter to members and variables, which covers structure fields as
            /// well as variables.
            /// </summary>
            public DebugInfoEntry[] GetEntries_ByVariableName(DebugInfoEntry infoEntry, string name)
            {
                return GetEntries_ByVariableName(infoEntry, name, DW_TAG.DW_TAG_member, DW_TAG.DW_TAG_variable);
            }

            /// <summary>
            /// Compares through DebugInfoEntry.Name, so an entry without DW_AT_name still matches
            /// by the name of an already resolved specification. Returns null when infoEntry has no
            /// children.
            /// </summary>
            public DebugInfoEntry[] GetEntries_ByVariableName(DebugInfoEntry infoEntry, string name, params DW_TAG[] tag)
            {
                if (infoEntry.children != null && infoEntry.children.Count > 0)
                {
                    var dbiEntries = infoEntry.children.Values.Where(v => tag.Contains(v.Tag) && v.Name == name);
                    return dbiEntries.ToArray();
                }

                return null;
            }

            /// <summary>
            /// Returns the first top-level child variable of that name carrying DW_AT_location,
            /// which GetLocationData can then decode.
            /// </summary>
            public DebugInfoEntry GetEntryWithLocation(string name)
            {
                return GetEntry(name, DW_AT.DW_AT_location);
            }
        }

        /// <summary>
        /// One debugging entry mapping attribute codes to two-slot arrays. Slot 0 is the value
        /// decoded from .debug_info; slot 1 starts null and later caches a decoded location (uint)
        /// or a resolved Dwarf.Object for reference attributes.
        /// </summary>
        public class DebugInfoEntry : SortedList<DW_AT, object[]>
        {
            /// <summary>
            /// The LEB128 code read at the entry's start; it selects the declaration in the unit's
            /// abbreviation set.
            /// </summary>
            private uint abbrevCode;

            /// <summary>
            /// Taken from the declaration; stays DW_TAG_padding when the code is not found.
            /// </summary>
            private DW_TAG tag;

            /// <summary>
            /// Section offset where the entry's code starts, matching what unit-relative references
            /// resolve to after adding the unit's Offset.
            /// </summary>
            private uint offset;

            /// <summary>
            /// The object GetTypeObject built for this entry, either as a definition found for a
            /// declaration or as a structure resolving to itself.
            /// </summary>
            private Object dwarfObject;

            /// <summary>
            /// Child entries keyed by section offset; null for entries whose declaration has no
            /// children.
            /// </summary>
            internal SortedList<uint, DebugInfoEntry> children;

            internal uint AbbrevCode { get { return abbrevCode; } }

            internal DW_TAG Tag { get { return tag; } }

            internal uint Offset { get { return offset; } }

            /// <summary>
            /// Returns the DW_AT_name value, else the name of the object already cached in slot 1
            /// of DW_AT_specification. Nothing is loaded here, so an unresolved specification gives
            /// null.
            /// </summary>
            internal string Name
            {
                get
                {
                    if (ContainsKey(DW_AT.DW_AT_name) && this[DW_AT.DW_AT_name] != null && this[DW_AT.DW_AT_name][0] != null)
                    {
                        return this[DW_AT.DW_AT_name][0] as string;
                    }
                    else
                    {
                        if (ContainsKey(DW_AT.DW_AT_specification))
                        {
                            Object obj = this[DW_AT.DW_AT_specification][1] as Object;
                            if (obj != null)
                                return obj.Name;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Uses DW_AT_byte_size when present, converting the stored byte, ushort or uint.
            /// Otherwise it asks the already resolved type object, so a typedef of a 4-byte int
            /// reports 4 once its type is loaded. Returns -1 when neither applies.
            /// </summary>
            public int ByteSize
            {
                get
                {
                    if (ContainsKey(DW_AT.DW_AT_byte_size))
                    {
                        return Convert.ToInt32(this[DW_AT.DW_AT_byte_size][0]);
                    }

                    if (ContainsKey(DW_AT.DW_AT_type))
                    {
                        object[] typeAttribute = this[DW_AT.DW_AT_type];
                        if (typeAttribute != null && typeAttribute[1] != null)
                            return ((Dwarf.Object)(typeAttribute[1])).ByteSize;
                    }
                    return -1;
                }
            }

            /// <summary>
            /// Resolves this entry's type three ways, tried in order. A DW_AT_type reference
            /// returns the cached object or loads it, and loading caches it in slot 1. A
            /// declaration with a parent is matched to the structure or class under the first
            /// top-level entry whose DW_AT_specification points back at it. A structure resolves to
            /// itself. Returns null when nothing applies or a needed argument is null.
            /// </summary>
            public Dwarf.Object GetTypeObject(Dwarf dwarf, DebugInfoCompilationUnit cu, DebugInfoEntry diEntryParent)
            {
                object[] typeData = null;
                if (ContainsKey(DW_AT.DW_AT_type))
                    typeData = this[DW_AT.DW_AT_type];
                else if (ContainsKey(DW_AT.DW_AT_declaration) && diEntryParent != null)
                {
                    if (dwarf != null && cu != null)
                    {
                        // The specification value is unit-relative: with cu.Offset 0x100, a
                        // definition holding 0xA0 refers to the declaration at 0x1A0.
                        var dwarfObj = cu.Values[0].children.Values.Where(e => (e.Tag == DW_TAG.DW_TAG_structure_type || e.Tag == DW_TAG.DW_TAG_class_type) && e.ContainsKey(DW_AT.DW_AT_specification) && (uint)e[DW_AT.DW_AT_specification][0] + cu.Offset == this.Offset).FirstOrDefault();
                        if (dwarfObj != null)
                        {
                            // The definition's object is loaded again on each call and stored on
                            // the definition entry, not on this declaration.
                            dwarfObj.dwarfObject = Dwarf.Object.Load(dwarf, cu, dwarfObj, null, diEntryParent);
                            return dwarfObj.dwarfObject;
                        }
                    }
                }
                else if (Tag == DW_TAG.DW_TAG_structure_type)
                {
                    dwarfObject = Dwarf.Object.Load(dwarf, cu, this, null, diEntryParent);
                    return dwarfObject;
                }

                if (typeData == null)
                    return null;

                // Slot 1 was filled by an earlier Object.Load that received this same attribute
                // array.
                if (typeData[1] != null)
                    return typeData[1] as Dwarf.Object;

                if (cu == null || dwarf == null)
                    return null;

                return Dwarf.Object.Load(dwarf, cu, (uint)typeData[0], typeData, diEntryParent);
            }

            /// <summary>
            /// Returns a name only through the type entry's DW_AT_specification: the cached
            /// object's name, or the name of the object loaded for it. A type entry without a
            /// specification gives null even when it has its own DW_AT_name.
            /// </summary>
            public string GetTypeName(Dwarf dwarf, DebugInfoCompilationUnit cu, DebugInfoEntry diEntryParent)
            {
                Dwarf.Object typeObj = GetTypeObject(dwarf, cu, diEntryParent);

                if (typeObj == null)
                    return null;

                Dwarf.DebugInfoEntry infoEntry = typeObj.DebugInfoEntry;

                if (infoEntry.ContainsKey(DW_AT.DW_AT_specification))
                {
                    object[] objInfo = null;
                    objInfo = infoEntry[DW_AT.DW_AT_specification];

                    if (objInfo == null)
                        return null;

                    if (objInfo[1] != null)
                        return (objInfo[1] as Object).Name;

                    if (cu == null || dwarf == null)
                        return null;

                    Object obj = Object.Load(dwarf, cu, (uint)objInfo[0], objInfo, diEntryParent);
                    if (obj != null)
                        return obj.Name;
                }

                return null;
            }

            /// <summary>
            /// Reads one entry at offset and leaves offset at the next entry. A zero code returns
            /// null after consuming the code, which is how sibling chains end. An unknown code
            /// leaves the tag as DW_TAG_padding and hasChildren false; LoadAttributeData then
            /// fails, which raises the exception below.
            /// </summary>
            internal static DebugInfoEntry Load(Dwarf dwarf, DebugAbbrev debugAbbrev, byte[] data, ref uint offset, out bool hasChildren)
            {
                hasChildren = false;
                DebugInfoEntry diEntry = new DebugInfoEntry();
                diEntry.offset = offset;
                diEntry.abbrevCode = Dwarf.GetULEB128(data, ref offset);

                if (diEntry.abbrevCode == 0)
                {
                    return null;
                }

                DebugAbbrev abbrev = debugAbbrev.FindDebugAbbrev(diEntry.abbrevCode);
                if(abbrev != null)
                {
                    diEntry.tag = abbrev.tag;
                    hasChildren = (abbrev.children == DW_CHILDREN.DW_CHILDREN_yes);

                }

                // The set is passed, not the declaration, because LoadAttributeData does its own
                // lookup by code.
                if (!debugAbbrev.LoadAttributeData(dwarf, diEntry, data, ref offset))
                    throw new Exception("ERROR Loading Attribute Data");

                return diEntry;
            }

            /// <summary>
            /// Prefers DW_AT_location; a member's DW_AT_data_member_location is used only when
            /// there is no location.
            /// </summary>
            public bool GetLocationData(out uint value)
            {
                if (ContainsKey(DW_AT.DW_AT_location))
                    return GetLocationData(this[DW_AT.DW_AT_location], out value);
                else if (ContainsKey(DW_AT.DW_AT_data_member_location))
                    return GetMemberLocationData(this[DW_AT.DW_AT_data_member_location], out value);

                value = 0;
                return false;
            }

            /// <summary>
            /// Returns the cached value in slot 1 when present. Otherwise it decodes the block in
            /// slot 0 and writes the result to slot 1, so later calls skip the decode. A null array
            /// or a non-block slot 0 gives false.
            /// </summary>
            public bool GetLocationData(object[] data, out uint value)
            {
                if (data != null && data[1] != null)
                {
                    value = (uint)data[1];
                    return true;
                }

                byte[] location;

                if (data != null && (location = data[0] as byte[]) != null)
                {
                    // The first byte of the location expression is the opcode. Only DW_OP_addr (a
                    // little-endian target address) and DW_OP_plus_uconst (an unsigned LEB128) are
                    // decoded. Any other opcode gives false with value 0.
                    switch ((DW_OP)location[0])
                    {
                        case DW_OP.DW_OP_addr:
                            value = 0;
                            // Bytes after the opcode are assembled little-endian: [0x03, 0x78,
                            // 0x56, 0x34, 0x12] gives 0x12345678.
                            for (int i = location.Length - 1; i > 0; i--)
                                value = (value << 8) | location[i];
                            break;
                        case DW_OP.DW_OP_plus_uconst:
                            int shiftVal = 0;
                            value = 0;
                            // The ULEB128 operand [0x23, 0x90, 0x01] gives 0x10 | (0x01 << 7) =
                            // 0x90 = 144.
                            for (int i = 1; i < location.Length; i++)
                            {
                                value |= (uint)((location[i] & 0x7f) << shiftVal);
                                if ((location[i] & 0x80) == 0)
                                    break;
                                shiftVal += 7;
                            }
                            break;
                        default:
                            value = 0;
                            return false;
                    }
                    // Slot 1 now holds a uint, which the check at the top returns on the next
                    // call.
                    data[1] = value;
                    return true;
                }

                value = 0;
                return false;
            }

            /// <summary>
            /// A member offset is either a block or a plain constant. A block (DWARF 2) is a
            /// location expression, decoded as GetLocationData decodes one (DW_OP_plus_uconst
            /// gives the offset). Constants of byte, ushort or uint type are widened to uint.
            /// </summary>
            public bool GetMemberLocationData(object[] data, out uint value)
            {
                // Acts only while slot 1 is still null; any cached value makes it return false. A
                // block is decoded through a fresh array, so its result is not cached in the
                // entry. A data1 constant 8 gives 8.
                if (data != null && data.Length == 2 && data[0] != null && data[1] == null)
                {
                    byte[] loc;
                    if ((loc = data[0] as byte[]) != null)
                        return GetLocationData(new object[] { loc, null }, out value);
                    else if (data[0].GetType() == typeof(byte))
                    {
                        value = (byte)data[0];
                        return true;
                    }
                    else if (data[0].GetType() == typeof(ushort))
                    {
                        value = (ushort)data[0];
                        return true;
                    }
                    else if (data[0].GetType() == typeof(uint))
                    {
                        value = (uint)data[0];
                        return true;
                    }
                }

                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Wraps one entry and its resolved type. Instances are made through the static Load
        /// methods, which pick the subclass by tag and then run LoadObject to resolve the type and,
        /// for classes, the members.
        /// </summary>
        public class Object
        {
            /// <summary>
            /// The entry this object describes; Load sets it before LoadObject runs.
            /// </summary>
            protected DebugInfoEntry debugInfoEntry;
            
            /// <summary>
            /// Filled only by ObjectClass, and only when the class entry has children; null
            /// otherwise.
            /// </summary>
            protected List<ObjectMember> members;
            /// <summary>
            /// The object for this entry's DW_AT_type, or null when the entry has none or it cannot
            /// be resolved.
            /// </summary>
            protected Object objectType;

            public DebugInfoEntry DebugInfoEntry { get { return debugInfoEntry; } }

            /// <summary>
            /// One enumerator name with its value widened to uint.
            /// </summary>
            class EnumValue
            {
                public string Name;
                public uint Value;
            }

            /// <summary>
            /// Classes and structures become ObjectClass, members become ObjectMember, and every
            /// other tag, such as a typedef, pointer or inheritance entry, becomes a plain Object.
            /// </summary>
            internal static Object Load(Dwarf dwarf, DebugInfoCompilationUnit cu, DebugInfoEntry infoEntry, object[] attribute, DebugInfoEntry diEntryParent)
            {
                Object o = null;
                if (infoEntry.Tag == Dwarf.DW_TAG.DW_TAG_class_type || infoEntry.Tag == Dwarf.DW_TAG.DW_TAG_structure_type)
                    o = new ObjectClass();
                else if (infoEntry.Tag == Dwarf.DW_TAG.DW_TAG_member)
                    o = new ObjectMember();
                else
                {
                    o = new Object();
                }

                if (o != null)
                {
                    if (attribute != null)// store it here so we don't need to recreat it each time we call it, loops and circular dependencies are a pain.
                        attribute[1] = o;

                    o.debugInfoEntry = infoEntry;
                    o.LoadObject(dwarf, cu, infoEntry.Offset, diEntryParent);
                }

                return o;
            }

            /// <summary>
            /// Finds the entry at a section offset and loads it. The search order is: children of
            /// debugInfoEntry, children of namespaces directly under it, the unit's top-level
            /// entries, then children of top-level namespaces. Deeper nesting, such as a member
            /// inside a structure, is not searched and gives null. debugInfoEntry must have a
            /// children list.
            /// </summary>
            internal static Object Load(Dwarf dwarf, DebugInfoCompilationUnit cu, DebugInfoEntry debugInfoEntry, uint offset, object[] attribute, DebugInfoEntry diEntryParent)
            {
                DebugInfoEntry di2Entry;

                if (debugInfoEntry.children.Count > 0 && debugInfoEntry.children.ContainsKey(offset))
                {
                    di2Entry = debugInfoEntry.children[offset];
                    return Dwarf.Object.Load(dwarf, cu, di2Entry, attribute, diEntryParent);
                }

                var nSpaces = debugInfoEntry.children.Values.Where(e => e.Tag == Dwarf.DW_TAG.DW_TAG_namespace);
                foreach (var ns in nSpaces)
                {
                    if (ns.children != null && ns.children.ContainsKey(offset))
                    {
                        var di3Entry = ns.children[offset];
                        return Dwarf.Object.Load(dwarf, cu, di3Entry, attribute, diEntryParent);
                    }
                }

                if (cu.ContainsKey(offset))
                {
                    var di4Entry = cu[offset];
                    return Dwarf.Object.Load(dwarf, cu, di4Entry, attribute, diEntryParent);
                }

                var nSpaces2 = cu.Values.Where(e => e.Tag == Dwarf.DW_TAG.DW_TAG_namespace);
                foreach (var ns in nSpaces2)
                {
                    if (ns.children != null && ns.children.ContainsKey(offset))
                    {
                        var di5Entry = ns.children[offset];
                        return Dwarf.Object.Load(dwarf, cu, di5Entry, attribute, diEntryParent);
                    }
                }

                return null;
            }

            /// <summary>
            /// Converts a unit-relative reference to a section offset and searches from the unit's
            /// first top-level entry, so a ref4 of 0x2D in a unit at 0x100 looks for the entry at
            /// 0x12D. Returns null when the unit's entries are not loaded.
            /// </summary>
            internal static Object Load(Dwarf dwarf, DebugInfoCompilationUnit cu, UInt32 offset, object[] attribute, DebugInfoEntry diEntryParent)
            {
                offset += cu.Offset;
                if(cu.Values.Count > 0)
                    return Load(dwarf, cu, cu.Values[0], offset, attribute, diEntryParent);

                return null;
            }

            /// <summary>
            /// Resolves objectType from DW_AT_type, which can recursively load further types before
            /// this returns.
            /// </summary>
            virtual protected bool LoadObject(Dwarf dwarf, DebugInfoCompilationUnit cu, uint offset, Dwarf.DebugInfoEntry diEntryParent)
            {
                if(debugInfoEntry.ContainsKey(DW_AT.DW_AT_type))
                    objectType = debugInfoEntry.GetTypeObject(dwarf, cu, diEntryParent);

                return true;
            }

            /// <summary>
            /// Tag tests on the wrapped entry only; a typedef or pointer is not followed, so
            /// IsStruct is false for a typedef of a structure.
            /// </summary>
            public bool IsClass { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_class_type; } }
            public bool IsStruct { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_structure_type; } }
            public bool IsTypeDef { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_typedef; } }
            public bool IsEnumeration { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_enumeration_type; } }
            public bool IsSubProgram { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_subprogram; } }
            public bool IsPointer { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_pointer_type; } }
            public bool IsArray { get { return debugInfoEntry.Tag == DW_TAG.DW_TAG_array_type; } }

            /// <summary>
            /// Null unless this is an ObjectClass with children; base-class members are added at
            /// the point where their inheritance entry appears.
            /// </summary>
            public List<ObjectMember> Members
            {
                get
                {
                    return members;
                }
            }

            /// <summary>
            /// The resolved type, e.g. a pointer's target or a typedef's underlying type, or null.
            /// </summary>
            public Object ObjectType { get { return objectType; } }

            /// <summary>
            /// Same lookup as DebugInfoEntry.Name: its own name, else the name of the cached
            /// specification object; nothing is loaded here.
            /// </summary>
            public string Name
            {
                get
                {
                    if (debugInfoEntry.ContainsKey(DW_AT.DW_AT_name))
                    {
                        return debugInfoEntry[DW_AT.DW_AT_name][0] as string;
                    }
                    else
                    {
                        if (debugInfoEntry.ContainsKey(DW_AT.DW_AT_specification))
                        {
                            Object obj = debugInfoEntry[DW_AT.DW_AT_specification][1] as Object;
                            if (obj != null)
                                return obj.Name;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Delegates to the entry, so -1 means neither a byte size nor a resolved type was
            /// available.
            /// </summary>
            public int ByteSize
            {
                get
                {
                    return debugInfoEntry.ByteSize;
                }
            }

            /// <summary>
            /// Enumerator cache built on the first GetEnumerationValue call and reused afterwards.
            /// </summary>
            List<EnumValue> enumerationValues;

            /// <summary>
            /// For an enumeration, maps a value to the first enumerator name that holds it. The
            /// result is that string, or null when this is not an enumeration or no enumerator
            /// matches. Only children with both a name and a constant value are cached. Enumerators
            /// stored from sdata are unsigned reinterpretations, so -1 matches a query of
            /// 0xFFFFFFFF.
            /// </summary>
            public object GetEnumerationValue(uint value)
            {
                if (IsEnumeration)
                {
                    if (enumerationValues == null)
                    {
                        IEnumerable<DebugInfoEntry> children = debugInfoEntry.children.Select(ch => ch.Value);
                        var values = children.Where(e2 => e2.ContainsKey(DW_AT.DW_AT_name) && e2.ContainsKey(DW_AT.DW_AT_const_value)).Select(e2 =>
                            {
                                EnumValue eVal = new EnumValue();
                                eVal.Name = e2[DW_AT.DW_AT_name][0] as string;
                                // Convert widens a data1 byte or data2 ushort to uint, so
                                // enumerators of any stored width compare against the same uint
                                // query.
                                eVal.Value = Convert.ToUInt32(e2[DW_AT.DW_AT_const_value][0]);

                                return eVal;
                            });

                        enumerationValues = values.ToList();
                    }

                    if(enumerationValues != null)
                    {
                        return enumerationValues.Where(e => e.Value == value).Select(e => e.Name).FirstOrDefault();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A class or structure; adds base-class objects and a member list to the plain wrapper.
        /// </summary>
        public class ObjectClass : Object
        {
            /// <summary>
            /// One object per inheritance entry, each a plain Object whose ObjectType is the base
            /// class; null when the class inherits nothing.
            /// </summary>
            protected List<Object> inherited;

            public List<Object> Inherited { get { return inherited;  } }

            /// <summary>
            /// Resolves the type first, then builds the member list only when the entry has
            /// children, so a class without children keeps Members null.
            /// </summary>
            protected override bool LoadObject(Dwarf dwarf, DebugInfoCompilationUnit cu, uint offset, Dwarf.DebugInfoEntry diEntryParent)
            {
                if (!base.LoadObject(dwarf, cu, offset, diEntryParent))
                    return false;
            
                if (debugInfoEntry.children == null)
                    return true;

                members = new List<ObjectMember>();

                return _LoadMembers(dwarf, cu, debugInfoEntry, diEntryParent);
            }

            /// <summary>
            /// Walks children in offset order; a member is loaded by searching from this class's
            /// entry, which finds the class's own members. An inheritance entry adds the base
            /// object and walks the base class's children into this same list. Those base members
            /// lie in none of the searched lists, so Load gives null, and they are matched instead
            /// in the loaded base class by name and entry offset. Other tags add nothing.
            /// </summary>
            private bool _LoadMembers(Dwarf dwarf, DebugInfoCompilationUnit cu, DebugInfoEntry debugInfoEntry, Dwarf.DebugInfoEntry diEntryParent)
            {
                ObjectMember objMember;
                foreach (DebugInfoEntry di2Entry in debugInfoEntry.children.Values)
                {
                    objMember = null;
                    if (di2Entry.Tag == DW_TAG.DW_TAG_member)
                    {
                        // The as cast also yields null when the entry found is not an
                        // ObjectMember.
                        if ((objMember = Dwarf.Object.Load(dwarf, cu, this.debugInfoEntry, di2Entry.Offset, null, diEntryParent) as ObjectMember) == null)
                        {
                            if (Inherited != null)
                            {
                                foreach (Object inh in Inherited)
                                {
                                    if (inh.ObjectType != null)
                                    {
                                        foreach (ObjectMember objM in inh.ObjectType.Members)
                                        {
                                            if (di2Entry.Name == objM.Name && di2Entry.Offset == objM.DebugInfoEntry.Offset)
                                            {
                                                objMember = objM;
                                                break;
                                            }
                                        }

                                        if (objMember != null)
                                            break;
                                    }
                                }
                            }
                        }

                    }
                    else if (di2Entry.Tag == DW_TAG.DW_TAG_inheritance)
                    {
                        // Inherited is extended before the base's children are walked, so the
                        // fallback loop above can already see this base class.
                        Dwarf.Object inheritedMember = Dwarf.Object.Load(dwarf, cu, this.debugInfoEntry, di2Entry.Offset, null, diEntryParent);
                        if (inheritedMember != null)
                        {
                            if (inherited == null)
                                inherited = new List<Object>();

                            inherited.Add(inheritedMember);
                            // Resolves the base class through the inheritance entry's DW_AT_type,
                            // passing this class as the parent for any declaration lookup.
                            Dwarf.Object it = inheritedMember.DebugInfoEntry.GetTypeObject(dwarf, cu, this.debugInfoEntry);
                            _LoadMembers(dwarf, cu, it.DebugInfoEntry, diEntryParent);
                        }
                    }
                    else if (di2Entry.Tag == DW_TAG.DW_TAG_template_type_param)
                    {
                        DebugTrace.WriteLine("DW_TAG_template_type_param: {0}", di2Entry);
                    }

                    if(objMember != null)
                        members.Add(objMember);
                }
                return true;
            }

        }

        /// <summary>
        /// A data member, with its access level and its byte offset within the enclosing structure.
        /// </summary>
        public class ObjectMember : Object
        {
            public DW_ACCESS Accessibility
            {
                get
                {
                    if (debugInfoEntry.ContainsKey(DW_AT.DW_AT_accessibility))
                    {
                        // The value is expected from a one-byte data1 or flag form; the cast from
                        // object unboxes a byte.
                        return (DW_ACCESS)((byte)debugInfoEntry[DW_AT.DW_AT_accessibility][0]);
                    }
                    return DW_ACCESS.DW_ACCESS_public;
                }
            }

            /// <summary>
            /// The member's offset from DW_AT_data_member_location, or 0 when it is missing or not
            /// decodable; a DW_AT_location on the same entry would take precedence.
            /// </summary>
            public uint DataMemberLocation
            {
                get
                {
                    uint val;
                    if (debugInfoEntry.GetLocationData(out val))
                        return val;
                    return 0;
                }
            }
        }

        /// <summary>
        /// One .debug_pubnames tuple: the set's unit offset, the name's own offset and the name.
        /// </summary>
        public class PubName
        {
            public uint cu_debug_info_offset;
            public uint debug_info_offset;
            public string name;
        }

        /// <summary>
        /// Keyed by name; a name appearing twice makes SortedList.Add throw ArgumentException.
        /// </summary>
        public class PubNames : SortedList<string, PubName>
        {
            /// <summary>
            /// Reads set after set, each with a 4-byte length, a 2-byte version and a 4-byte
            /// .debug_info unit offset. A 4-byte unit size follows, 14 bytes in all, then the
            /// tuples. Any version other than 2 stops with false, as does a missing section or a
            /// failed set.
            /// </summary>
            public bool Load(Dwarf dwarf)
            {
                byte[] data = dwarf.elf.GetSectionData(".debug_pubnames");

                if (data == null)
                    return false;

                int idx = 0;
                while (idx < data.Length)
                {
                    uint sLength = BitConverter.ToUInt32(data, idx);
                    idx += 4;
                    ushort version = BitConverter.ToUInt16(data, idx);
                    idx += 2;

                    if (version != 2)
                    {
                        return false;
                    }

					uint diOffset = BitConverter.ToUInt32(data, idx);
                    idx+= 4;

                    uint pLength = BitConverter.ToUInt32(data, idx);
                    idx += 4;

                    if (!LoadSet(data, ref idx, sLength, diOffset))
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Reads (4-byte offset, zero-terminated name) tuples until an offset of 0, bounded by
            /// setLen counted from the first tuple. Bytes 2D 00 00 00 'm' 'a' 'i' 'n' 00 add "main"
            /// at offset 0x2D and advance 9 bytes. After the zero offset, the cursor sits just past
            /// it, where the next set begins.
            /// </summary>
            private bool LoadSet(byte[] data, ref int offset, uint setLen, uint dbgInfoOff)
            {
                int lastPos = offset;

                while (offset < (lastPos + setLen))
                {
                    uint pOffset = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    if (pOffset == 0)
                        break;

                    PubName pName = new PubName()
                    {
                        cu_debug_info_offset = dbgInfoOff,
                        debug_info_offset = pOffset,
                        name = DivMarshal.GetAsciiString(data, offset, data.Length)
                    };

                    // The +1 skips the terminating zero byte.
                    offset += pName.name.Length + 1;

                    Add(pName.name, pName);
                }
                return true;
            }
        }


        /// <summary>
        /// Decodes an unsigned LEB128 value, 7 bits per byte, low group first, until a byte with
        /// bit 7 clear; offset moves past all bytes read. Bytes E5 8E 26 give 0x65 + (0x0E &lt;&lt;
        /// 7) + (0x26 &lt;&lt; 14) = 624485. Reading past the array prints the exception and
        /// returns 0 with offset unchanged, which callers treat like a terminating zero code.
        /// </summary>
        private static UInt32 GetULEB128(byte[] data, ref uint offset)
        {
            uint result = 0;
            uint bytesRead;
            int shiftVal = 0;

            bytesRead = 0;

            try
            {
                while (true)
                {
                    byte b = data[offset + bytesRead++];
                    result |= (uint)((b & 0x7f) << shiftVal);
                    if ((b & 0x80) == 0)
                        break;

                    shiftVal += 7;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);

                return 0;
            }

            offset += bytesRead;

            return result;
        }

        /// <summary>
        /// Decodes a signed LEB128 value the same way, then sign-extends from the last byte read.
        /// Reading past the array throws IndexOutOfRangeException, unlike GetULEB128. Bytes 80 7F
        /// give 0x3F80 before sign extension and -128 after.
        /// </summary>
        private static int GetSLEB128(byte[] data, ref uint offset)
        {
            int result = 0;
            int shiftVal = 0;
            uint bytesRead = 0;
            byte b;

            do
            {
                b = data[offset + bytesRead++];
                result |= (int)((b & 0x7f) << shiftVal);
                shiftVal += 7;
            } while ((b & 0x80) != 0);

            // For the single byte 0x7F, shiftVal is 7 and bit 6 is set, so 0x7F is ORed with -128
            // (0xFFFFFF80), giving -1.
            if (shiftVal < 32 && (b & 0x40) != 0)
                result |= -(1 << shiftVal);

            offset += bytesRead;

            return result;
        }
    }
}
