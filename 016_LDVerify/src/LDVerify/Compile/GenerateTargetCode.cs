using System;
using System.Text;
using System.Runtime.InteropServices;
using Telvotec.LDDLL;
using Telvotec.EZLadder.LDVerify.Compile;

namespace LDVerify.Compile
{
	public partial class GenerateTargetCode : Telvotec.EZLadder.Framework.IGenerateTargetCode, IDisposable
	{
		protected unsafe CGenerateTargetCode *pGenerateTargetCode;
		protected StringBuilder sbCodeLine;

		unsafe public GenerateTargetCode(CGenerateTargetCode *pGenerateTargetCode)
		{
			// Keeps the native generator pointer; every unsafe member dereferences it, so it must
			// stay valid for this object's lifetime.
			this                .pGenerateTargetCode = pGenerateTargetCode;
			// Registers this managed object with the native host handle so native code can call
			// back into it.
			Module1.SetTargetHandle((TargetHandle *)&this.pGenerateTargetCode->pHost, this);
			sbCodeLine = new StringBuilder();
		}

		unsafe public void InitTempVars(int lNumTemps, int nNumTmpEdgeDetect)
		{
			// InitTempVars needs the native generator; it has no managed fallback.
			System.Diagnostics.Debug.Assert(pGenerateTargetCode != null);
			this.pGenerateTargetCode->InitTempVars(lNumTemps, nNumTmpEdgeDetect);
		}

		unsafe public Telvotec.LDDLL.LDData LdData
		{
			get
			{
				// Each read wraps the native data in a new LDData object, so two reads give two
				// different wrappers.
				return new LDData(pGenerateTargetCode->pLDData);
			}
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
		protected virtual unsafe bool Process(CLDObj *pObj) 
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
		protected virtual unsafe bool ProcessAssignment(CLDObj *pObj) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual unsafe bool ProcessLatch(string latchTmpName, CLDObj *pObj) 
		{
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual unsafe bool ProcessObject(TmpNode tmpNode, stFunctionIo *pFuncIo) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual unsafe bool ProcessObject(CLDObj *pObj, stFunctionIo *pFuncIo) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool ProcessObject(string name, string member, uint varType, int p1, int p2, int p3) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual unsafe bool ProcessNegatedCoil(CLDObj *pObj) 
		{ 
			return false; 
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool WriteCode() 
		{ 
			return false; 
		}

		/// <summary>
		/// Native cleanup runs only on explicit disposal; the finalizer path releases nothing here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Cleanup already happened, so the finalizer is skipped.
			GC.SuppressFinalize(this);
		}
	}
}
