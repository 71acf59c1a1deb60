/*
 * Describes the farm, its device, the selected business mode, the application bundle and its
 * plans, and the policy and agreement links. ScrDeviceType and ScrDeviceVersion only read back the
 * Renrevel device fields. JsonIgnore keeps them out of JSON, so those values are serialized only
 * under the Renrevel names.
 */
namespace GALSAZA.Core.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class AboutModel
    {
        public string FarmName { get; set; }

        public string WorkModeTypes { get; set; }

        public string RenrevelDeviceType { get; set; }

        public string RenrevelDeviceVersion { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string ScrDeviceType => RenrevelDeviceType;

        [Newtonsoft.Json.JsonIgnore]
        public string ScrDeviceVersion => RenrevelDeviceVersion;

        public BizModelModes ModeSelected { get; set; }

        public string PrivacyPolicyUrl { get; set; }

        public string PlatformAgreementUrl { get; set; }

        public ApplicationBundleType ApplicationBundle { get; set; }

        public List<ApplicationPlanLiteModel> ApplicationPlans { get; set; }

        public bool Link { get; set; }
    }
}
