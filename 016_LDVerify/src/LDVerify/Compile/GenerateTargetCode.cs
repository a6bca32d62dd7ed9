using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.EZLadder.LDVerify.Compile;

namespace LDVerify.Compile
{
	public partial class GenerateTargetCode : Telvotec.EZLadder.Framework.IGenerateTargetCode, IDisposable
	{
		protected Telvotec.EZLadder.Framework.LDData ldData;
		protected StringBuilder sbCodeLine;
		/// <summary>The generated program text, one Write per line.</summary>
		protected StringBuilder sbCode = new StringBuilder();
		/// <summary>Messages for the user, one WriteLogOut per line.</summary>
		protected StringBuilder sbLogOut = new StringBuilder();

		public GenerateTargetCode(Telvotec.EZLadder.Framework.LDData ldData)
		{
			this.ldData = ldData;
			sbCodeLine = new StringBuilder();
		}

		public Telvotec.EZLadder.Framework.LDData LdData
		{
			get
			{
				return ldData;
			}
		}

		public string Code { get { return sbCode.ToString(); } }
		public string LogOut { get { return sbLogOut.ToString(); } }

		public DeviceSettings DeviceSettings { get { return ldData.DeviceSettings; } }

		public TargetFunctionInfo TargetFunctionInfo
		{
			get
			{
				var project = ldData as Telvotec.LDDLL.LDData;
				return project == null ? null : project.TargetFunctionInformation;
			}
		}

		public void WriteLogOut(string text)
		{
			sbLogOut.AppendLine(text);
		}

		/// <summary>
		/// The name of a ladder variable as the project defines it, or null when the project has
		/// no variable of that name.
		/// </summary>
		public string GetVariableName(string name)
		{
			var varDef = ldData.IVarDefList.FindName(name);
			return varDef == null ? null : varDef.sName;
		}

		/// <summary>
		/// True when a ladder object of the given type is in the program.
		/// </summary>
		public bool IsLdObjectUsed(uint ldObjType)
		{
			var project = ldData as Telvotec.LDDLL.LDData;
			return project != null && project.ldObjs.Any(o => o.lType == ldObjType);
		}

		/// <summary>
		/// The port register address of a pin; the base knows no ports.
		/// </summary>
		public virtual uint GetPortAddress(int pin)
		{
			return 0;
		}

		/// <summary>
		/// Writes one operand node by its runtime type (a temporary by its name); a type with no
		/// hook fails.
		/// </summary>
		protected bool Process(Node node)
		{
			if (node is OrNode) return Process((OrNode)node);
			if (node is AndNode) return Process((AndNode)node);
			if (node is TmpNode) return ProcessObject(node.Text, null, 0x1, -1, 0, 0);
			if (node is ConstantNode) return Process((ConstantNode)node);
			if (node is LDObjNode) return Process(((LDObjNode)node).LDObj);
			if (node is LDObjFunctionNode) return Process((LDObjFunctionNode)node, ((LDObjFunctionNode)node).LdInputNodesCount);
			if (node is VerticalLinkNode) return Process(node.Children[0]);
			return false;
		}

		/// <summary>
		/// Each hook is marshalled as a one-byte bool for native callers; the base versions return
		/// false, so a target that lacks an override reports failure.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(LDObjFunctionNode ldObjFuncNode, int numInputs) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(LDObj pObj) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(LDObjJumpLabelNode node) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(ConstantNode node) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(OrNode node) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(AndNode node) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool Process(TmpNode tmpNode) 
		{ 
			// The temporary's name and assignment are written first, then its child expression,
			// giving "tmp = expr".
			if(!ProcessAssignment(tmpNode.Text))
				return false;
			return Process(tmpNode.ChildNode);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessAssignment(string text) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessAssignment(LDObj pObj) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessLatch(string latchTmpName, LDObj pObj) 
		{
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessObject(TmpNode tmpNode, stFunctionIo pFuncIo) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessObject(LDObj pObj, stFunctionIo pFuncIo) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessObject(string name, string member, uint varType, int p1, int p2, int p3) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessNegatedCoil(LDObj pObj) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected internal virtual bool WriteCode() 
		{ 
			return false; 
		}

		/// <summary>
		/// Nothing is held outside managed memory; derived generators release their own.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			// Cleanup already happened, so the finalizer is skipped.
			GC.SuppressFinalize(this);
		}
	}
}
