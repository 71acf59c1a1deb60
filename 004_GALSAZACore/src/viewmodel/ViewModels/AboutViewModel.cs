/*
 * Backs an about screen. GetAboutModelAsync fetches an AboutModel from AuthWebAccessManager and
 * stores it in Model. It then fills the translated agreement, terms, work-mode and
 * application-plan strings from that model. Label properties read LocalSettings translations on
 * every get. The values derived from Model have no backing field, so the Model setter raises
 * change notifications for them. IsFinishLoading turns true once the fetch ends, whether it
 * produced data, returned nothing or threw. The two commands open URLs carried by the loaded
 * model, so they need GetAboutModelAsync to have stored a model first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.ExtensionMethod;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using Newtonsoft.Json;

namespace GALSAZA.Core.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public string Title
        {
            get
            {
                return LocalSettings.GetTranslation("About", "About");
            }
        }

        public string VersionNumberTitle
        {
            get
            {
                return LocalSettings.GetTranslation("VersionNumberTitle", "VersionNumberTitle");
            }
        }

        public string DeviceTypeTitle
        {
            get
            {
                return LocalSettings.GetTranslation("DeviceTypeTitle", "DeviceTypeTitle");
            }
        }

        public string DeviceModeTitle
        {
            get
            {
                return LocalSettings.GetTranslation("DeviceModeTitle", "DeviceModeTitle");
            }
        }

        public string ApplicationPlanTitle
        {
            get
            {
                return LocalSettings.GetTranslation("ApplicationPlan", "ApplicationPlan");
            }
        }

        /// <summary>
        /// False until GetAboutModelAsync ends. Its finally block sets it to true, and nothing in
        /// this class sets it back.
        /// </summary>
        private bool _isFinishLoading;

        public bool IsFinishLoading
        {
            get => _isFinishLoading;
            set => SetProperty(ref _isFinishLoading, value);
        }

        private string _termsOfServicesTitle;
        public string TermsOfServicesTitle
        {
            get => _termsOfServicesTitle;
            set => SetProperty(ref _termsOfServicesTitle, value);
        }

        private string _termsOfServicesValue;
        public string TermsOfServicesValue
        {
            get => _termsOfServicesValue;
            set => SetProperty(ref _termsOfServicesValue, value);
        }

        private string _agreementTitle;
        public string AgreementTitle
        {
            get => _agreementTitle;
            set => SetProperty(ref _agreementTitle, value);
        }

        private string _agreementValue;
        public string AgreementValue
        {
            get => _agreementValue;
            set => SetProperty(ref _agreementValue, value);
        }

        private string _applicationPlanValue;
        public string ApplicationPlanValue
        {
            get => _applicationPlanValue;
            set => SetProperty(ref _applicationPlanValue, value);
        }

        private string _workModeTypes;
        public string WorkModeTypes
        {
            get => _workModeTypes;
            set => SetProperty(ref _workModeTypes, value);
        }

        public string IsLinkTitle
        {
            get
            {
                return LocalSettings.GetTranslation("IsLinked", "IsLinked");
            }
        }

        public string IsLinkValue
        {
            get
            {
                // Gives one of three results: an empty string before any model is loaded,
                // otherwise the Yes or No translation chosen by Model.Link.
                return Model == null ? string.Empty : Model.Link ? LocalSettings.GetTranslation("Yes", "Yes") : LocalSettings.GetTranslation("No", "No");
            }
        }

        public string PaymentPlanTitle
        {
            get
            {
                return LocalSettings.GetTranslation("PaymentPlan", "PaymentPlan");
            }
        }

        public string PaymentPlanValue
        {
            get
            {
                // This is null rather than empty while Model is null, because the ?. stops before
                // ToString. Otherwise it is the name of the selected mode.
                return Model?.ModeSelected.ToString();
            }
        }

        private AboutModel _model;
        public AboutModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                // The three properties notified after Model are computed from it and have no field
                // of their own. Without these calls, bound views would keep showing values from
                // the previous model.
                _model = value;
                RaisePropertyChanged(() => Model);
                RaisePropertyChanged(() => IsLinkValue);
                RaisePropertyChanged(() => PaymentPlanValue);
                RaisePropertyChanged(() => DeviceType);
            }
        }

        /// <summary>
        /// With no model both parts are null and the result is a single space. With type X and
        /// version 2 it is "X 2".
        /// </summary>
        public string DeviceType { get { return $"{Model?.ScrDeviceType} {Model?.ScrDeviceVersion}"; } }

        private BaseCommand _goToAgreementCommand;
        /// <summary>
        /// Created on first access and cached, so every get returns the same command. A null or
        /// empty agreement URL makes the command do nothing.
        /// </summary>
        public BaseCommand GoToAgreementCommand => _goToAgreementCommand ?? (_goToAgreementCommand = new BaseCommand(
                                                                             () =>
                                                                             {
                                                                                 if (!string.IsNullOrEmpty(Model.PlatformAgreementUrl))
                                                                                 {
                                                                                     IocHelper.Resolve<MvvmCross.Plugin.WebBrowser.IMvxWebBrowserTask>().ShowWebPage(Model.PlatformAgreementUrl);
                                                                                 }
                                                                             }));

        private BaseCommand _goToPrivacyPolicyCommand;
        /// <summary>
        /// Built and cached the same way as GoToAgreementCommand, but reads PrivacyPolicyUrl.
        /// </summary>
        public BaseCommand GoToPrivacyPolicyCommand => _goToPrivacyPolicyCommand ?? (_goToPrivacyPolicyCommand = new BaseCommand(
                                                                             () =>
                                                                             {
                                                                                 if (!string.IsNullOrEmpty(Model.PrivacyPolicyUrl))
                                                                                 {
                                                                                     IocHelper.Resolve<MvvmCross.Plugin.WebBrowser.IMvxWebBrowserTask>().ShowWebPage(Model.PrivacyPolicyUrl);
                                                                                 }
                                                                             }));

        /// <summary>
        /// Loads the model and derives the display strings. There is no catch, so a failure from
        /// the service reaches the caller, after the finally block has still set IsFinishLoading.
        /// </summary>
        public async Task GetAboutModelAsync()
        {
            try
            {
                var result = await AuthWebAccessManager.GetInstance().GetAboutModelAsync();
                // A missing result or missing data leaves Model and every derived string
                // unchanged, but loading is still marked finished.
                if (result?.Data == null)
                {
                    return;
                }
                // Assigned first because its setter raises the notifications for IsLinkValue,
                // PaymentPlanValue and DeviceType, and the steps below read Model.
                Model = result.Data;
                // The key is the prefix joined with the string form of WorkModeTypes; for example,
                // a value A gives "WorkModeTypesA". The same key is also passed as the second
                // argument.
                var wmtTraslationKey = $"WorkModeTypes{result.Data.WorkModeTypes}";
                WorkModeTypes = LocalSettings.GetTranslation(wmtTraslationKey, wmtTraslationKey);
                // Starter and Full share one set of agreement and terms strings. Every other mode
                // value takes the default set.
                switch (Model.ModeSelected)
                {
                    case BizModelModes.Starter:
                    case BizModelModes.Full:
                        {
                            AgreementTitle = LocalSettings.GetTranslation("ScrLegalAgreement", "Contoso legal agreement");
                            AgreementValue = LocalSettings.GetTranslation("ReadScrLegalAgreement", "Read Contoso legal agreement");
                            TermsOfServicesTitle = LocalSettings.GetTranslation("TermsTitle", "TermsTitle");
                            TermsOfServicesValue = LocalSettings.GetTranslation("TermsValue", "TermsValue");
                        }
                        break;
                    default:
                        {
                            AgreementTitle = LocalSettings.GetTranslation("AgreementTitle", "AgreementTitle");
                            AgreementValue = LocalSettings.GetTranslation("AgreementValue", "AgreementValue");
                            TermsOfServicesTitle = LocalSettings.GetTranslation("TermsOfSerivesTitle", "TermsOfSerives");
                            TermsOfServicesValue = LocalSettings.GetTranslation("TermsOfSerivesValue", "ReadTermsOfSerives");
                        }
                        break;
                }
                

                // Runs last, so the plan list is built from the model just stored.
                FillAplicationPlan(Model.ApplicationPlans);
            }
            finally
            {
                IsFinishLoading = true;
            }
        }
        /// <summary>
        /// Builds one line per plan and writes them, joined, to ApplicationPlanValue. Example:
        /// entries YoungStock/P0, A/P1, A/P2 and B/P3 give the lines YoungStock, A and "B (P3)".
        /// Here the two A entries collapse into a bare plan name, while the lone B entry keeps its
        /// population.
        /// </summary>
        private void FillAplicationPlan(List<ApplicationPlanLiteModel> applicationsPlans)
        {
            List<string> listApps = new List<string>();
            // Entries whose population or plan is None are dropped before anything else, so they
            // never appear in the text.
            var apps = applicationsPlans?
                                 .Where(ap => ap.Population != Population.None && ap.Plan != ApplicationBundleType.None)
                                 .ToList();
            // When IsNotNullOrEmpty reports nothing left, the whole text is the None plan name.
            if (apps.IsNotNullOrEmpty())
            {
                // Any number of young stock entries, matched by either plan or population, produce
                // a single YoungStock line, placed first.
                var youngApp = apps.FirstOrDefault(ap => ap.Plan == ApplicationBundleType.YoungStock || ap.Population == Population.YoungStock);
                if (youngApp != null)
                {
                    listApps.Add($"{ApplicationBundleType.YoungStock}");
                }
                // This excludes by the same plan-or-population test, so no young stock entry is
                // counted twice.
                var otherApps = apps.Where(ap => ap.Plan != ApplicationBundleType.YoungStock && ap.Population != Population.YoungStock).ToList();
                if (otherApps.IsNotNullOrEmpty())
                {
                    // A lone remaining entry shows only its plan, without population. With several
                    // entries, each plan group with exactly one member shows plan and population,
                    // and larger groups show only the plan.
                    if (otherApps.Count > 1)
                    {
                        // GroupBy keeps groups in the order their plans first appear, which fixes
                        // the order of the lines.
                        var plans = otherApps.GroupBy(ap => ap.Plan);
                        foreach (var planApps in plans)
                        {
                            if (planApps.Count() == 1)
                            {
                                var planApp = planApps.First();
                                listApps.Add($"{planApp.Plan} ({planApp.Population})");
                            }
                            else
                            {
                                listApps.Add($"{planApps.Key}");
                            }
                        }
                    }
                    else
                    {
                        listApps.Add($"{otherApps[0].Plan}");
                    }
                }
            }
            else
            {
                listApps.Add($"{ApplicationBundleType.None}");
            }
            // Lines are joined by a newline with a space on each side; for example, "YoungStock",
            // newline, "A", with a space on each side of the newline.
            ApplicationPlanValue = string.Join(" " + System.Environment.NewLine + " ", listApps);
        }
    }
}
