/*
 * Abstract base for a ladder-diagram project's data. It keeps the unmanaged handle given to the
 * constructor and exposes it as a raw pointer, holds a debug-info array, and leaves every
 * project-specific value to subclasses.
 */
using System;

namespace Telvotec.EZLadder.Framework
{
    public abstract class LDData : ILDData
    {
        /// <summary>
        /// ResetDebugInfo clears each slot and then drops the array, so a null array means no debug
        /// info is held.
        /// </summary>
        public object[] dbgInfo;

        public abstract Telvotec.EZLadder.ST.STRoot stRoot
        {
            get;
        }

        public abstract Telvotec.LDDLL.IVarDefList IVarDefList
        {
            get;
        }
        public abstract Telvotec.EZLadder.Framework.LDObjs.ILDObj GetLdObj(Telvotec.EZLadder.Framework.IVarDef varDef);

        public abstract ST_1131.Generator.Generator.ITargetInformation ITargetInformation
        {
            get;
        }

        public abstract string CvtTimeToString(int value, bool ticks);

        public abstract string Filename
        {
            get;
        }

        public abstract string TargetDescription
        {
            get;
        }
        
        public abstract Telvotec.LDDLL.ProjectSettings ProjectSettings
        {
            get;
        }

        public abstract Telvotec.EZLadder.Framework.Targets.DeviceSettings DeviceSettings
        {
            get;
        }

        public abstract string UserPassword
        {
            get;
            set;
        }


        public abstract uint PasswordPermissions
        {
            get;
            set;
        }

        public LDData(IntPtr ldData)
        {
            this.ldData = ldData;
        }

        public void ResetDebugInfo()
        {
            // A null array returns at once, so a second reset does nothing.
            if (dbgInfo == null) return;
            for (int x = 0; x < dbgInfo.Length; x++)
            {
                dbgInfo[x] = null;
            }
            dbgInfo = null;
        }

        /// <summary>
        /// Stored exactly as given with no check; when IntPtr.Zero was passed, Pointer yields a
        /// null pointer.
        /// </summary>
        private IntPtr ldData;
        /// <summary>
        /// Callers need an unsafe context to use the returned pointer.
        /// </summary>
        public unsafe void* Pointer
        {
            get
            {
                return ldData.ToPointer();
            }
        }
    }
}
