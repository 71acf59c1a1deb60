/*
 * Checks a signed XML license. The License element, reserialized without formatting, must verify
 * against the SHA-256 RSA signature using the key blob in the Signature element. The requested
 * type and the instance must both be Chart, the license must name the current assembly, and it
 * must expire no earlier than the date packed into the version. Only then is an XmlLicense
 * returned; otherwise the result is null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Steema.TeeChart {
    class XmlLicenseManager {

        internal ILicense Validate(XmlReader licenseKey, Type type, object instance) {

            var lic = XElement.Load(licenseKey);

            // The signed bytes are this compact serialization, so any change to its attributes or
            // whitespace makes verification fail.
            var string1 = lic.Element("License").ToString(SaveOptions.DisableFormatting);


            var enc = System.Text.Encoding.UTF8;
            byte[] message = enc.GetBytes(string1);
            var sig = lic.Element("Signature");
            var key = Convert.FromBase64String(sig.Element("SignatureValue").Value);
            var rsakeys = Convert.FromBase64String(sig.Element("RSAKeys").Value);


            var tmpKey = new RSACryptoServiceProvider();
            // The public key comes from the RSAKeys element of the same document, read as a CSP
            // blob.
            tmpKey.ImportCspBlob(rsakeys);
            var data = tmpKey.VerifyData(message, (string)CryptoConfig.MapNameToOID("SHA256"), key);



            // Both checks use exact type equality, so a subclass of Chart fails.
            if (data && type.Equals(typeof(Chart)) && instance.GetType().Equals(typeof(Chart))) {

                var assemblies = lic.Element("License").Elements("Assembly").Attributes("name");

                // The match ignores case under the current culture, and any one Assembly entry is
                // enough.
                if (assemblies.Any(i => i.Value.Equals(Utils.Name, StringComparison.CurrentCultureIgnoreCase))) {

                    string expireDate = lic.Element("License").Attribute("expireDate").Value;

                    // expireDate is read as four year digits, then two for the month and two for
                    // the day.
                    var year = Convert.ToInt32(expireDate.Substring(0, 4));
                    var month = Convert.ToInt32(expireDate.Substring(4, 2));
                    var day = Convert.ToInt32(expireDate.Substring(6, 2));

                    var proExprDate = new DateTime(year, month, day);

                    string bPackVer = Utils.Version;
                    var splitBpackver = bPackVer.Split('.');
                    // Version parts 1 to 3 become year, month and day; part 0 is ignored. Fewer
                    // than four parts, or an impossible date, throws.
                    var VerMajor = Convert.ToInt32(splitBpackver[1]);
                    var VerMinor = Convert.ToInt32(splitBpackver[2]);
                    var VerBuild = Convert.ToInt32(splitBpackver[3]);

                    var BpackverDate = new DateTime(VerMajor, VerMinor, VerBuild);

                    // Equal dates pass, so a build dated on the expiry day is still licensed.
                    if (BpackverDate <= proExprDate) {

                        var xmlLicense = new XmlLicense();
                        xmlLicense.Name = Utils.Name;
                        xmlLicense.Version = Utils.Version;
                        // Type gets the product name from the license, not a CLR type.
                        xmlLicense.Type = lic.Element("License").Element("Product").Attribute("name").Value;
                        return xmlLicense;
                    }
                }

            }
            return null;

        }
    }
}
