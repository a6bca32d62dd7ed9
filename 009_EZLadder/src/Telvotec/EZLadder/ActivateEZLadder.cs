/*
 * Builds an activation key from fixed slices of the license serial number, then passes activation
 * and saving to the License object, with this class as the callback.
 */
using Telvotec.Licensing;
using System.Windows;
using System.Runtime.InteropServices;

namespace Telvotec.EZLadder
{
    internal partial class ActivateEZLadder : Telvotec.Licensing.IActivate
    {
        #region Methods

        public virtual int Activate(Telvotec.Licensing.License license,[MarshalAs(UnmanagedType.U1)] bool fAskToActivate)
        {
            int retVal;
            License_KeyCounterPair activationItem = new License_KeyCounterPair();

            //set the format of the activation key
            string key = "{0}{1}{2}";
            // Takes characters 0–2, 4–7 and 9–11 and drops those at 3 and 8, so "ABC-1234-XYZ"
            // becomes "ABC1234XYZ"; a serial under 12 characters throws.
            activationItem.Key = string.Format(key, license.SerialNumber.Substring(0, 3), license.SerialNumber.Substring(4, 4), license.SerialNumber.Substring(9, 3));
            retVal = license.Activate(this, EZLadderGetLicenseFileName(), activationItem, fAskToActivate);

            return retVal;
        }

        public virtual string GetLicenseFileName()
        {
            return (EZLadderGetLicenseFileName());
        }
        public virtual string GetLicenseAgreementFileName()
        {
            // Null means there is no agreement file.
            return (null);
        }
        public virtual string GetActivationLink()
        {
            return ("http://www.vendor.example/EZ.php");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool WriteLicenseFile(License license)
        {
                // Saves the KP_PARAMS XML to the same file name used during activation.
                return (license.Save(EZLadderGetLicenseFileName(), license.GetXml(KeyProperties.KP_PARAMS)));
        }

        #endregion
    }
}
