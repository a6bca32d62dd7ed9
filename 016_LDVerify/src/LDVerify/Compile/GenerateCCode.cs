/*
 * Writes C text: expression hooks append operands and operators to sbCodeLine, while Write appends
 * finished lines to sbCode. Because the base class calls ProcessAssignment before the child, a
 * temporary comes out as its name, " = ", then its expression. Device lookups report none by
 * default.
 */
using System;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.LDVerify.Compile;

namespace LDVerify.Compile
{
	public partial class GenerateCCode : GenerateTargetCode
	{
		protected bool fWriteCode;

		public GenerateCCode(Telvotec.EZLadder.Framework.LDData ldData) : base(ldData)
		{
			// If the body throws, the base is disposed before the exception is rethrown.
			try
			{
				fWriteCode = true;
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Writes one line of the program as it is (braces and all).
		/// </summary>
		public void Write(string text)
		{
			sbCode.AppendLine(text);
		}

		public void Write(string format, params object[] args)
		{
			Write(String.Format(format, args));
		}
		
		public virtual int GetDeviceIndex(string name)
		{
            return -1;
		}

		public virtual string GetDeviceSetting(string devName, string settingName)
		{
            return null;
		}

		/// <summary>
		/// Only the left side and " = " are written here; the base then appends the expression.
		/// </summary>
		protected override bool ProcessAssignment(string text)
		{
			sbCodeLine.Append(text);
			sbCodeLine.Append(" = ");
            return true;
        }

		protected override bool Process(ConstantNode node)
		{
			if(node.value == null)
                return false;
			sbCodeLine.Append(node.value.ToString());
            return true;
        }

		/// <summary>
		/// Parentheses appear only with several children: a, b, c become "(a | b | c)", one child a
		/// stays "a". A failing child stops the loop and leaves partial text in sbCodeLine.
		/// </summary>
		protected override bool Process(OrNode node)
		{
			if (node.ChildrenCount > 1)
				sbCodeLine.Append("(");
			for (int i = 0; i < node.ChildrenCount; i++)
			{
				if (!base.Process(node.Children[i]))
					return false;
				if(node.ChildrenCount > 1 && i != node.ChildrenCount - 1)
					sbCodeLine.Append(" | ");
			}
			if (node.ChildrenCount > 1)
				sbCodeLine.Append(")");
			return true;
		}

		protected override bool Process(AndNode node)
		{
			if (node.ChildrenCount > 1)
				sbCodeLine.Append("(");
			for (int i = 0; i < node.ChildrenCount; i++)
			{
				if (!base.Process(node.Children[i]))
					return false;
				if (node.ChildrenCount > 1 && i != node.ChildrenCount - 1)
					sbCodeLine.Append(" & ");
			}
			if (node.ChildrenCount > 1)
				sbCodeLine.Append(")");
			return true;
		}

		protected override bool ProcessObject(TmpNode tmpNode, stFunctionIo pFuncIo)
		{
			int varType = pFuncIo.varType;
			// Bit 0x2 is required; bit 0x4 adds a leading "&".
			if ((varType & 0x2)!=0)
			{
				if ((varType & 0x4) != 0)
					sbCodeLine.Append("&");
				sbCodeLine.Append(tmpNode.Text);
				return true;
			}
			return false;
		}

		protected override bool ProcessObject(LDObj pObj, stFunctionIo pFuncIo)
		{
			int varType = pFuncIo.varType;
			if ((varType & 0x2) != 0)
			{
				if ((varType & 0x4) != 0)
					sbCodeLine.Append("&");
				return Process(pObj);
			}
			return false;
		}

		/// <summary>
		/// Checked in order: bit 0x8 writes name, index and member, so name T, p1 3, member ACC
		/// gives "T[3].ACC" and p1 -1 gives "T.ACC"; else bit 0x1, or varType exactly 0x2, writes
		/// the bare name.
		/// </summary>
		protected override bool ProcessObject(string name, string member, uint varType, int p1, int p2, int p3)
		{
			if((varType & 0x8)!=0)
			{
				if((varType & 0x4)!=0)
					sbCodeLine.Append("&");
				if(p1 != -1)
					sbCodeLine.Append(String.Format("{0}[{1}]", name, p1));
				else
					sbCodeLine.Append(name);
				if(member != null && member.Length > 0)
				{
					sbCodeLine.Append(".");
					sbCodeLine.Append(member);
				}
				return true;
			}
			if ((varType & 0x1) != 0)
			{
				sbCodeLine.Append(name);
				return true;
			}
			if (varType == 0x2)
			{
				sbCodeLine.Append(name);
				return true;
			}
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}
}
