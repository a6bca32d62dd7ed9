/*
 * Creates, checks and reads back a small signed license stored as license.xml in the current
 * working directory. WriteKeyPairXML builds a license element with key and counter children, signs
 * it with an enveloped XML-DSig signature using an RSA key from an embedded resource, and writes
 * the file. VerifyLicense reloads that file and checks the signature against an embedded public
 * key. GetKeyPair reads the key and counter text. The file path is the only state the methods
 * share, so the other two depend on an earlier successful write.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace OptiCAN
{
    public class ActivationHelper
    {
        /// <summary>
        /// Any exception yields false, such as a missing resource, a key without private parameters
        /// or an unwritable file, so callers get no reason for the failure.
        /// </summary>
        public static bool WriteKeyPairXML(string key, string counter)
        {
            try
            {
                string RSAKeyInfo = "";

                XmlDocument xmlDoc = new XmlDocument();

                XmlElement licenseElement = xmlDoc.CreateElement("license");
                XmlElement keyElement = xmlDoc.CreateElement("key");
                keyElement.InnerText = key ?? "";
                XmlElement counterElement = xmlDoc.CreateElement("counter");
                counterElement.InnerText = counter ?? "";
                licenseElement.AppendChild(keyElement);
                licenseElement.AppendChild(counterElement);
                xmlDoc.AppendChild(licenseElement);

                RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider();
 
                Stream reader = null;
                reader = typeof(ActivationHelper).Assembly.GetManifestResourceStream("OptiCAN.keypair.xml");

                StreamReader keyReader = new StreamReader(reader);
                // Only the first line of the resource is read, so the key XML must fit on one line
                // for FromXmlString to receive all of it.
                RSAKeyInfo = keyReader.ReadLine();

                // ComputeSignature below needs private parameters, so this resource must hold the
                // full key pair, unlike the public key VerifyLicense loads.
                rsaKey.FromXmlString(RSAKeyInfo);

                // Create a SignedXml object.
                SignedXml signedXml = new SignedXml(xmlDoc);
                // Add the key to the SignedXml document.
                signedXml.SigningKey = rsaKey;
                // Specify a canonicalization method.
                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
                // Set a URI to an empty string, which signs the whole document.
                Reference reference = new Reference();
                reference.Uri = "";
                // Add an enveloped transformation to the reference.
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                // The enveloped transform leaves the Signature element out of its own digest,
                // which is needed because it is appended inside the signed root afterwards.
                reference.AddTransform(env);
                signedXml.AddReference(reference);

                // Compute the signature.
                signedXml.ComputeSignature();

                XmlElement xmlDigitalSignature = signedXml.GetXml();

                // Append the element to the XML document.
                xmlDoc.DocumentElement.AppendChild(xmlDigitalSignature);

                // The relative path resolves against the working directory, and an existing file
                // is replaced.
                XmlTextWriter tw = new XmlTextWriter("license.xml", null);
                tw.Formatting = Formatting.Indented;
                try
                {
                    xmlDoc.WriteTo(tw);
                }
                finally
                {
                    // A WriteTo failure still closes the writer here, then reaches the outer catch
                    // and returns false.
                    tw.Flush();
                    tw.Close();
                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Returns true only when the first XML-DSig Signature in license.xml validates against the
        /// embedded public key. A missing or malformed license.xml throws to the caller, because
        /// Load sits outside any try.
        /// </summary>
        public static bool VerifyLicense()
        {
            Stream reader = null;
            string RSAKeyInfo = "";
            try
            {
                reader = typeof(ActivationHelper).Assembly.GetManifestResourceStream("OptiCAN.pubkey.xml");

                StreamReader keyReader = new StreamReader(reader);
                RSAKeyInfo = keyReader.ReadToEnd();
                keyReader.Close();
            }
            catch (Exception except)
            {
                except.GetType();
                return false;
            }
            // Create a new RSA key.
            RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider();

            // Import the RSA Key information. This only needs
            // to include the public key information.
            rsaKey.FromXmlString(RSAKeyInfo);

            // Create a new XML document.
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;

            // Load an XML file into the XmlDocument object.
            xmlDoc.Load("license.xml");

            SignedXml signedXml = new SignedXml(xmlDoc);

            // Find the "Signature" node.
            try
            {
                // With no Signature element the indexer gives null, LoadXml then throws, and the
                // catch returns false.
                XmlNode node = xmlDoc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];

                // Load the signature node.
                signedXml.LoadXml((XmlElement)node);
            }
            catch
            {
                return false;
            }

            // Check the signature and return the result.
            if (signedXml.CheckSignature(rsaKey))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Index 0 holds key and 1 holds counter; an absent element leaves its slot null, and a
        /// load failure returns null.
        /// </summary>
        public static string[] GetKeyPair()
        {
            try
            {
                string[] content = new string[2];
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                xmlDoc.Load("license.xml");

                // The signature is not checked here, so these values are returned whether or not
                // VerifyLicense passes.
                XmlNode node = xmlDoc.SelectSingleNode("//key");

                if (node != null)
                {
                    content[0] = node.InnerText;
                }

                XmlNode node1 = xmlDoc.SelectSingleNode("//counter");

                if (node1 != null)
                {
                    content[1] = node1.InnerText;
                }
                return content;
            }
            catch
            {
                return null;
            }
        }
    }
}
