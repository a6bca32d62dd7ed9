/*
 * Holds one CAN frame's identifier, extended-id and remote-frame flags, data length code, receive
 * time and data bytes, and formats them as display text and CSV rows. The Data property stores the
 * array reference it is given, so the SetData overloads write into that same array in place. Only
 * the first DataLengthCode bytes are printed, whatever the array length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DradaNo.Interfaces
{
    public class CanMessage : ICanMessage
    {
        #region ICanMessageVariables
        protected uint id;
        protected bool extendedId;
        protected bool rtrFrame;
        protected uint dlc;
        protected uint rxTime;
        protected byte[] data;
        #endregion

        #region Cstors
        public CanMessage()
        { }
        /// <summary>
        /// Assigns through the properties rather than the fields, so a subclass that overrides the
        /// virtual Id setter also sees the constructor's value.
        /// </summary>
        public CanMessage(uint id, bool extId, bool rtrFrame, uint dlc, uint rxTime, byte[] data)
        {
            this.Id = id;
            this.ExtendedId = extId;
            this.RtrFrame = rtrFrame;
            this.DataLengthCode = dlc;
            this.RxTime = rxTime;
            this.Data = data;
        }

        /// <summary>
        /// For Id 0x123, DLC 2 and data {0x01, 0xAB}, this gives "ID: 0x123, DLC: 2, Data: 0x01
        /// 0xAB " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ID: 0x{0:X}, DLC: {1}, Data: {2}",
                this.Id, this.DataLengthCode, this.GetDataAsString());
        }
        #endregion

        #region ICanMessage Members
        public virtual uint Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public bool ExtendedId
        {
            get
            {
                return extendedId;
            }
            set
            {
                extendedId = value;
            }
        }

        public bool RtrFrame
        {
            get
            {
                return rtrFrame;
            }
            set
            {
                rtrFrame = value;
            }
        }

        public uint DataLengthCode
        {
            get
            {
                return dlc;
            }
            set
            {
                dlc = value;
            }
        }

        public uint RxTime
        {
            get
            {
                return rxTime;
            }
            set
            {
                rxTime = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        #endregion

        #region CanMessage Specific Functions
        public string GetDataAsString()
        {
            string str = "";

            if (Data != null)
            {
                byte[] localdata = Data;
                // Prints dlc bytes, each as two uppercase hex digits plus a space, so DLC 0 or
                // null Data gives an empty string.
                for (int i = 0; i < dlc; i++)
                {
                    str = str + string.Format("0x{0:X2} ", localdata[i]);
                }
            }
            return str;
        }

        #region SetData functions
        /// <summary>
        /// Writes the four bytes in the order BitConverter.GetBytes returns them, or returns false
        /// without writing when the array is null or too short; on an 8-byte array, offset 4 fits
        /// (8 &gt;= 8) but offset 5 does not.
        /// </summary>
        public bool SetData(int offset, uint uiData)
        {
            if (data == null || data.Length < offset + 4)
            {
                return false;
            }

            byte[] temp = BitConverter.GetBytes(uiData);
            temp.CopyTo(data, offset);
            return true;
        }

        /// <summary>
        /// Two-byte version of the same check: on an 8-byte array, offset 6 is the last offset that
        /// fits.
        /// </summary>
        public bool SetData(int offset, ushort uiData)
        {
            if (data == null || data.Length < offset + 2)
            {
                return false;
            }

            byte[] temp = BitConverter.GetBytes(uiData);
            temp.CopyTo(data, offset);
            return true;
        }

        /// <summary>
        /// The cast reinterprets the bits, so -1 writes FF FF FF FF through the uint overload.
        /// </summary>
        public bool SetData(int offset, int iData)
        {
            return this.SetData(offset, (uint)iData);
        }
        public bool SetData(int offset, short iData)
        {
            // Reinterprets the bits and writes two bytes, so -1 writes FF FF.
            return this.SetData(offset, (ushort)iData);
        }
        #endregion
        #endregion

        #region ICanMessageFileExport Members

        /// <summary>
        /// Names the columns in the order ToCSV writes them; both methods are virtual, so a
        /// subclass that adds columns should override them together.
        /// </summary>
        public virtual string GetCSVHeader()
        {
            return "ID,DLC,Data";
        }

        /// <summary>
        /// The data column holds spaces but no commas, so it stays one CSV field: Id 0x123, DLC 2,
        /// data {0x01, 0xAB} gives "0x123,2,0x01 0xAB ".
        /// </summary>
        public virtual string ToCSV()
        {
            return string.Format("0x{0:X},{1},{2}",
                this.Id, this.DataLengthCode, this.GetDataAsString());
        }
        #endregion
    }
}
