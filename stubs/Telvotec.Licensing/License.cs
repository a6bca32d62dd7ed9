// Stand-in for the maker's licensing library Telvotec.Licensing, which the tree does not hold.
// It ALWAYS refuses: no licence is activated, none is saved, and no key is made or checked.
// Only the members EZLadder's ActivateEZLadder calls are here.
namespace Telvotec.Licensing
{
    /// <summary>What a product hands the licensing library to activate its licence.</summary>
    public interface IActivate
    {
        int Activate(License license, bool fAskToActivate);
        string GetLicenseFileName();
        string GetLicenseAgreementFileName();
        string GetActivationLink();
        bool WriteLicenseFile(License license);
    }

    public enum KeyProperties
    {
        KP_PARAMS
    }

    public class License_KeyCounterPair
    {
        public string Key;
    }

    public class License
    {
        /// <summary>Without the library there is no installation serial number: all zeros.</summary>
        public string SerialNumber { get { return "000-0000-000"; } }

        /// <summary>Refuses: returns 0, the unlicensed level.</summary>
        public int Activate(IActivate activate, string licenseFileName, License_KeyCounterPair activationItem, bool fAskToActivate)
        {
            return 0;
        }

        /// <summary>Refuses: nothing is written.</summary>
        public bool Save(string licenseFileName, string paramsXml)
        {
            return false;
        }

        /// <summary>An unlicensed copy has no licence parameters.</summary>
        public string GetXml(KeyProperties keyProperties)
        {
            return null;
        }
    }
}
