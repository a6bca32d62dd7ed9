namespace GalmeFen.Windows {
    using System.Windows;
    using System.Windows.Forms;
    using Telvotec;
    using Telvotec.LDDLL;
    using Telvotec.EZLadder.Framework.LDObjs;
    using Telvotec.EZLadder.Framework;
	
	
    /// <summary>
    /// public enumeration that identifys the message direction.
    /// </summary>
    public enum enumJ1939BlockType : int {
        
        NotUsed = 1,
        
        J1939_Receive = 2,
        
        J1939_Send = 4,
    }
}
