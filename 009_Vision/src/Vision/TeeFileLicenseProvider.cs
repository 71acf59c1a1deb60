/*
 * Looks up a license for a chart: at design time from files listed in a user-level environment
 * variable, otherwise from a packaged Android asset. Either source holds Base64 text that decodes
 * to UTF-8 XML, which goes to XmlLicenseManager.Validate. A validation failure yields null rather
 * than an exception.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Steema.TeeChart {
    public class TeeFileLicenseProvider {
        static string environmentVariable;

        internal static string EnvironmentVariable {
            get {
                return environmentVariable;
            }
        }

        /// <summary>
        /// Decodes the whole stream as Base64, reads the bytes as UTF-8 XML and returns what
        /// Validate gives, or null if Validate throws.
        /// </summary>
        ILicense ValidateStream(Stream stream, System.Type type, object instance) {
            XmlTextReader licenseKey;
            // Disposing the reader also closes the stream; the XML reader stays usable because it
            // reads from the already decoded string.
            using (var sr = new StreamReader(stream)) {
                var bytes = System.Convert.FromBase64String(sr.ReadToEnd());

                licenseKey = new XmlTextReader(new StringReader(Encoding.UTF8.GetString(bytes))) {
                                                      DtdProcessing = DtdProcessing.Prohibit
                                                  };
            }
            // Whitespace text is dropped, so the License element later reserialized for the
            // signature check carries none.
            licenseKey.WhitespaceHandling = WhitespaceHandling.None;
            var xmllm = new XmlLicenseManager();
            ILicense license = null;
            try {
                license = xmllm.Validate(licenseKey, type, instance);
            }
            catch {
            }

            return license;
        }

        public ILicense GetLicense(System.Type type, System.Object instance) {
            ILicense result = null;
            string fileName = "TeeChart.licenses";
            Chart mychart = instance as Chart;
            // Only a Chart with a parent, in design mode, takes this path; any other instance,
            // null included, reads the asset.
            if (mychart != null && mychart.Parent != null
                && System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
                string license_file = System.Environment.GetEnvironmentVariable(TeeFileLicenseProvider.EnvironmentVariable,
                                                                                System.EnvironmentVariableTarget.User);
                if (license_file != null) {
                    // Paths are tried in order: a missing file is skipped and the first one that
                    // validates ends the loop.
                    foreach (string s in license_file.Split(';')) {
                        if (File.Exists(s)) {
                            result = ValidateStream(File.OpenRead(s), type, instance);
                            if (result != null)
                                break;
                        }
                    }
                }
            }
            else {
                // The outer catch covers a missing asset or bad Base64 and the inner one covers
                // validation errors; both leave result null.
                try {
                    XmlTextReader licenseKey;
                    using (var sr = new StreamReader(Android.App.Application.Context.Assets.Open(fileName))) {
                        var bytes = System.Convert.FromBase64String(sr.ReadToEnd());

                        licenseKey = new XmlTextReader(new StringReader(Encoding.UTF8.GetString(bytes))) {
                                                              DtdProcessing = DtdProcessing.Prohibit
                                                          };
                    }
                    var xmllm = new XmlLicenseManager();
                    try {
                        result = xmllm.Validate(licenseKey, type, instance);
                    }
                    catch {
                    }
                }
                catch {
                }
            }

            return result;
        }
    }
}
