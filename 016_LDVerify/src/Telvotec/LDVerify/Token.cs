using System;
using Telvotec.LDDLL;
using System.Xml.Serialization;

namespace Telvotec.LDVerify
{
    public class Token
    {
        /// <summary>
        /// TT_OPERATOR (0x3) is TT_OBJECT combined with TT_FUNCTION, so compare token types with
        /// ==, not as bits.
        /// </summary>
        [Flags]
        public enum TOKEN_TYPE
        {
            TT_INVALID = 0x0,
            TT_OBJECT = 0x1,
            TT_FUNCTION = 0x2,
            TT_OPERATOR = 0x3,
            TT_EQUAL = 0x4
        } ;

        /// <summary>
        /// OT_PARAN (0x3) is OT_AND combined with OT_OR, so compare operator types with ==, not as
        /// bits.
        /// </summary>
        [Flags]
        public enum OPERATOR_TYPE
        {
            OT_INVALID = 0x0,
            OT_AND = 0x1,
            OT_OR = 0x2,
            OT_PARAN = 0x3,
            OT_INVERT = 0x4
        };

        /// <summary>
        /// Each value is a distinct bit, so these can be combined.
        /// </summary>
        [Flags]
        public enum VARIABLE_TYPE
        {
            IMMEDIATE = 0x01,
            VARIABLE = 0x02,
            POINTER = 0x04,
            STRUCT = 0x08,
            PARAM = 0x010,
            ARRAY = 0x020
        };

        /// <summary>
        /// Each value is a distinct bit, so these can be combined.
        /// </summary>
        [Flags]
        public enum VARIABLE_ATTRIBUTE
        {
            NOT_USED = 0x1,
            BOOLEAN = 0x00000002,		//< Set if the variable is a boolean
            INTEGER = 0x00000004,		//< Set if the variable is an integer
            REAL = 0x00000008,			//< Set if the variable is real
            CHAR = 0x00000010,			//< Set if the variable is a character
            STRING = 0x00000020,		//< Set if the variable is a string
            TIMER = 0x00000040,			//< Set if the variable is a timer
            LABEL = 0x00000080,			//< Set if the variable is a label
            POINTER = 0x00000100		//< Set if the variable is a pointer
        };
        public string m_sName;          //< Name of token (ie variable name or operator )
        public string m_sStructName;    //< Set if this token represents a sub element of a struct
        public string m_sFuncName;      //< Set if this token is a function
        public TOKEN_TYPE tokenType;					//< The type of this token.
        public OPERATOR_TYPE operatorType;				//< Only valid if tokenType is an operator
        public VARIABLE_TYPE m_lVarType;				//< VARIABLE or POINTER
        public int m_lStructIndex;						//< Only valid if m_lVarType == POINTER. Index into the pointer pool for the index
        public int m_lStructSize;						//< Only valid if m_lVarType == POINTER. Size of struct
        public int m_lStructOffset;						//< Only valid if m_lVarType == POINTER. offset into the index
        public VARIABLE_ATTRIBUTE m_lVarAttrib;			//< Set the flags for the attritbute of this variable
        public bool m_bInvert;							//< True if this token is inverted i.e. not( X )
        public LDObj m_pObj;							//< Pointer to LDOBJ of token.
        public int m_lTempNum;							//< Temp number1
        public int m_lNumFuncInputs;
        public TokenList[] m_plsFunctionInputs;
        public int[] m_pFunctionInputVarAttrib;
        public int[] m_pFunctionInputVarType;
    }

}
