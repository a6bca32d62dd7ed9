namespace Telvotec.Communications.Wireless
{
    /// <summary>
    /// Interface IAeroCommPacket
    /// Use as needed.
    /// Alternative IAeroCommPacket like formats
    /// implement this.
    /// </summary>
    public interface IAeroCommPacket
    {

        #region Methods

        /// <summary>
        /// Method Deinit- Run this method to decorate any class incorporating this interface with a Deinit method
        /// </summary>
        void Deinit();

        #endregion
    }
}
