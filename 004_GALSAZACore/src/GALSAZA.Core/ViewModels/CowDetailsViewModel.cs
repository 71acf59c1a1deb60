/*
 * Presents one cow's card for binding, with most values read from the CowCard held in Cow and then
 * formatted or translated; assigning Cow raises change notices for them. The AI, calving,
 * pregnancy check and breed commands only stamp EventDateTime with the current time. The matching
 * StartSet…Task methods then add a day offset to that time, send the event to the server and, on
 * success, update the local CowCard and notify. Tag and group changes made on other screens come
 * back through messenger subscriptions made in the constructor, and they are applied only when the
 * cow id matches.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALSAZA.Core.ViewModels 
{
    public class CowDetailsViewModel : BaseViewModel 
    {
        /// <summary>
        /// Maximum number of characters Trancate keeps, used both for numbers and for the group
        /// name.
        /// </summary>
        private const int _tagNumberLength = 9;
        private BaseCommand _aiCommand;
        private BaseCommand _calvingCommand;
        private BaseCommand _pregnancyCheckCommand;
        private BaseCommand _breedCommand;
        private BaseCommandAsync _assignTagCommand;
        private BaseCommandAsync _changeGroupCommand;

        private CowCard _cow;

        /// <summary>
        /// The tokens are kept in fields so the subscriptions stay alive as long as this view
        /// model, since MvvmCross drops a subscription once its token is no longer referenced.
        /// </summary>
        private MvxSubscriptionToken _scrTagUpdatedToken; 
        private MvxSubscriptionToken _groupUpdatedToken;

        private bool _isUpdated; 

        public CowDetailsViewModel()
        {
            SubscribeToMessages();
        }

        /// <summary>
        /// The four event commands are created on first access and cached, and all share
        /// ExecuteInnerCommand, so each one only records when the user opened that event. Which
        /// event is sent is decided later by the StartSet task the view calls.
        /// </summary>
        public ICommand AICommand => _aiCommand ?? (_aiCommand = new BaseCommand(ExecuteInnerCommand));
        public ICommand CalvingCommand => _calvingCommand ?? (_calvingCommand = new BaseCommand(ExecuteInnerCommand));
        public ICommand PregnancyCheckCommand => _pregnancyCheckCommand ?? (_pregnancyCheckCommand = new BaseCommand(ExecuteInnerCommand));
        public ICommand BreedCommand => _breedCommand ?? (_breedCommand = new BaseCommand(ExecuteInnerCommand));
        /// <summary>
        /// Assign tag and change group are async and move to their own utility screens instead of
        /// stamping a time.
        /// </summary>
        public ICommand AssignTagCommand => _assignTagCommand ?? (_assignTagCommand = new BaseCommandAsync(ExecuteAssignTagCommand));
        public ICommand ChangeGroupCommand => _changeGroupCommand ?? (_changeGroupCommand = new BaseCommandAsync(ExecuteChangeGroupCommand));

        public string GroupTitle => LocalSettings.GetTranslation("Group");
        public string GroupSetTitle => LocalSettings.GetTranslation("SetGroup");
        public string GroupValue
        {
            get
            {
                if (Cow != null)
                {
                    // The group name is cut from the start, keeping its first nine characters,
                    // while tag and number fields keep their last nine.
                    return Trancate(Cow.GroupName, true);
                }

                return string.Empty;
            }
            set
            {
                Cow.GroupName = value;
                RaisePropertyChanged(() => GroupValue);
            }
        }
        /// <summary>
        /// The message handlers set this true and then false around each write, so observers see it
        /// true only during a write that came from another screen.
        /// </summary>
        public bool IsUpdated
        {
            get { return _isUpdated; }
            set { _isUpdated = value; RaisePropertyChanged(() => IsUpdated); }
        }

        public string LactationTitle => LocalSettings.GetTranslation("Lactation");
        public string LactationValue
        {
            get
            {
                if (!Cow.Lactation.HasValue)
                {
                    return string.Empty;
                }

                return Cow.Lactation.Value.ToString();
            }
        }

        public string CalvingTitle => LocalSettings.GetTranslation("Calving");
        public string CalvingSetTitle => LocalSettings.GetTranslation("SetCalving");
        public DateTime? CalvingValue => Cow.LastCalvingDate?.Date;

        public string AITitle => LocalSettings.GetTranslation("AI");
        public string AISetTitle => LocalSettings.GetTranslation("SetAI");
        public DateTime? AIValue => Cow.LastAiDate?.Date;

        public string PregnancyCheckTitle => LocalSettings.GetTranslation("PregnancyCheck");
        public string PregnancyCheckSetTitle => LocalSettings.GetTranslation("SetPregnancyCheck");

        public DateTime? PregnancyCheckValue => Cow.PregnancyDate?.Date;
        public bool? IsPositivePregnancyCheck => Cow.IsPositivePregnancyTest;

        /// <summary>
        /// When the session identifies cows by book number, this row shows the burn number, and
        /// otherwise the book number, so the card shows the other of the two numbers.
        /// </summary>
        public string OtherCowNumberTitle => LocalSettings.GetTranslation(translationKey: LocalSettings.Session.CowNumberType == CowNumberTypes.BookNumber ? "BurnNumber" : "BookNumber");
        public string OtherCowNumberValue => Trancate(value: LocalSettings.Session.CowNumberType == CowNumberTypes.BookNumber ? Cow.BurnNumber : Cow.BookNumber);
        public string SCRTagNumberTitle => LocalSettings.GetTranslation("SCR Tag");
        public string SCRTagNumberSetTitle => LocalSettings.GetTranslation("AssignTagUtility");
        public string RemoveTagSetTitle => LocalSettings.GetTranslation("RemoveTagUtility", "Remove");
        public string RemoveTagAlertTitle => LocalSettings.GetTranslation("RemoveTagDialog", "Remove Tag");
        public string SCRTagNumberValue
        {
            get
            {
                if (Cow != null)
                {
                    if (Cow.ScrTagNumber.HasValue)
                    {
                        // The tag number is turned into text and cut to its last nine digits, e.g.
                        // 123456789012 shows as 456789012.
                        return Trancate(value: Cow.ScrTagNumber.Value.ToString());
                    }
                }

                return string.Empty;
            }
            set
            {
                // Text that doesn't parse as a long, including empty or null text, clears the tag
                // rather than keeping the old one.
                if (long.TryParse(value, out var rId))
                {
                    Cow.ScrTagNumber = rId;
                }
                else
                {
                    Cow.ScrTagNumber = null;
                }

                RaisePropertyChanged(() => SCRTagNumberValue);
            }
        }

        public string DimTitle => LocalSettings.GetTranslation("DIM");
        public string DimValue
        {
            get
            {
                if (!Cow.DimAge.HasValue)
                {
                    return string.Empty;
                }

                return Cow.DimAge.Value.ToString();
            }
            set
            {
                // Same rule as the tag setter: text that can't be parsed sets DimAge to null.
                if (int.TryParse(value, out var rId))
                {
                    Cow.DimAge = rId;
                }
                else
                {
                    Cow.DimAge = null;
                }

                RaisePropertyChanged(() => DimValue);
            }
        }

        public string ISONumberTitle => LocalSettings.GetTranslation("ISONumber");
        public string ISONumberValue
        {
            get
            {
                if (!Cow.IsoTagNumber.HasValue)
                {
                    return string.Empty;
                }
                
                return Trancate(value: Cow.IsoTagNumber.Value.ToString());
            }
        }

        public string BreedTitle => LocalSettings.GetTranslation("DNB");
        public string BreedValue
        {
            get
            {
                // A null DoNotBreed counts as false, so a cow with no value shows No and offers
                // the do-not-breed utility. Once the flag is true, the labels and image below
                // switch to their allow-breed variants.
                return Cow.DoNotBreed.GetValueOrDefault(false) ? LocalSettings.GetTranslation("Yes") : LocalSettings.GetTranslation("No");
            }
        }

        public string BreedUtilityName
        {
            get
            {
                return Cow.DoNotBreed.GetValueOrDefault(false) ? LocalSettings.GetTranslation("AllowBreed") : LocalSettings.GetTranslation("DNB") ;
            }
        }
        public string BreedSetUtilityName
        {
            get
            {
                return Cow.DoNotBreed.GetValueOrDefault(false) ? LocalSettings.GetTranslation("SetAllowBreed") : LocalSettings.GetTranslation("SetDNB");
            }
        }

        public string BreedUtilityImageFileName
        {
            get
            {
                return Cow.DoNotBreed.GetValueOrDefault(false) ? "alb_set_item" : "dnb_set_item";
            }

        }

        public string PregnancyProbabilityTitle => LocalSettings.GetTranslation("PregnancyProbability");
        public string PregnancyProbabilityValue
        {
            get
            {
                // None and NotEnoughInformation show as blank; any other state is shown through
                // the translation keyed by its enum name.
                if (Cow.PregnancyProbability == PregnancyProbabilityState.None || Cow.PregnancyProbability == PregnancyProbabilityState.NotEnoughInformation)
                {
                    return string.Empty;
                }

                return LocalSettings.GetTranslation(Cow.PregnancyProbability.ToString());
            }
            set
            {
                PregnancyProbabilityState pregnancyProbabilityState;
                // Accepts an enum member name or a numeric string, and falls back to None when the
                // text can't be parsed, which then displays as blank.
                Cow.PregnancyProbability = Enum.TryParse(value, out pregnancyProbabilityState) ? pregnancyProbabilityState : PregnancyProbabilityState.None;
                
                RaisePropertyChanged(() => PregnancyProbabilityValue);
            }
        }

        public bool SuspectedForAbortion => Cow.SuspectedForAbortion;

        /// <summary>
        /// Holds the result of the most recent StartSet call and is overwritten on success and
        /// failure alike, so the view reads it after awaiting the task.
        /// </summary>
        public bool IsSetUtilityFailed { get; private set; }

        /// <summary>
        /// Set only by ExecuteInnerCommand, and every StartSet event method offsets from it. One of
        /// the event commands must therefore run first, or the offset starts from
        /// DateTime.MinValue.
        /// </summary>
        public DateTime EventDateTime { get; private set; }

        /// <summary>
        /// Formatted with the current culture as abbreviated month, two-digit day and four-digit
        /// year.
        /// </summary>
        public string EventDateTimeAsString => EventDateTime.ToString("MMM dd, yyyy");
        public CowCard Cow
        {
            get
            {
                return _cow;
            }
            set
            {
                _cow = value;
                RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Refreshes the Cow binding and the value fields listed here whenever a cow is assigned
        /// through the Cow setter.
        /// </summary>
        public void RaisePropertiesChanged()
        {
            RaisePropertyChanged(() => Cow);
            RaisePropertyChanged(() => GroupValue);
            RaisePropertyChanged(() => LactationValue);
            RaisePropertyChanged(() => CalvingValue);
            RaisePropertyChanged(() => AIValue);
            RaisePropertyChanged(() => PregnancyCheckValue);
            RaisePropertyChanged(() => OtherCowNumberValue);
            RaisePropertyChanged(() => SCRTagNumberValue);
            RaisePropertyChanged(() => DimValue);
            RaisePropertyChanged(() => PregnancyProbabilityValue);
            RaisePropertyChanged(() => ISONumberValue);
            RaisePropertyChanged(() => BreedValue);
        }

        /// <summary>
        /// These wrappers let the view await an event call. dateIndex is a day offset from
        /// EventDateTime, e.g. -1 for the day before the command ran.
        /// </summary>
        public async Task StartSetAITask(int dateIndex)
        {
            await StartSetAIAsync(dateIndex);
        }
        public async Task StartSetCalvingTask(int dateIndex)
        {
            await StartSetCalvingAsync(dateIndex);
        }
        public async Task StartSetPregnancyCheckTask(bool isPossitivePregnancyCheck, int dateIndex)
        {
            await StartSetPregnancyCheckAsync(isPossitivePregnancyCheck, dateIndex);
        }
        public async Task StartSetBreedTask(int dateIndex)
        {
            await StartSetBreedAsync(dateIndex);
        }
        public async Task StartSetRemoveTagTask()
        {
            await StartSetRemoveTagAsync();
        }

        protected void ExecuteInnerCommand()
        {
            // The time is captured once, when the event command runs, so the day offset chosen
            // later counts from that moment rather than from when the user confirms.
            EventDateTime = DateTime.Now;
        }
        protected async Task ExecuteAssignTagCommand()
        {
            // Passes the cow's id and number, plus this class's name as ViewModelType, to the
            // assign tag screen; change group below builds the same args.
            await NavigationHelper.NavigateToView<AssignTagUtilityViewModel, CowArgs>(new CowArgs { CowId = Cow.Id, CowNumber = Cow.CowNumber, ViewModelType = this.GetType().Name});
        }
        protected async Task ExecuteChangeGroupCommand()
        {
            await NavigationHelper.NavigateToView<ChangeGroupUtilityViewModel, CowArgs>(new CowArgs { CowId = Cow.Id, CowNumber = Cow.CowNumber, ViewModelType = this.GetType().Name});
        }

        private void SubscribeToMessages()
        {
            var messager = IocHelper.Resolve<IMvxMessenger>();

            _scrTagUpdatedToken = messager.SubscribeOnMainThread<SCRTagUpdatedMessage>(OnSCRTagUpdatedMessage);
            _groupUpdatedToken = messager.SubscribeOnMainThread<GroupUpdatedMessage>(OnGroupUpdatedMessage);
        }
        private void OnSCRTagUpdatedMessage(SCRTagUpdatedMessage message)
        {

            // Only messages whose sending view model worked on this cow are applied. The sender is
            // cast to the utility type that sends this message.
            if((message.Sender as AssignTagUtilityViewModel).CowId == Cow.Id)
            {
                IsUpdated = true;
                // Goes through the SCRTagNumberValue setter, so the number is parsed back into
                // Cow.ScrTagNumber and the change is raised.
                SCRTagNumberValue = message.Tag.ScrTagNumber.ToString();
                IsUpdated = false;
            }
        }
        private void OnGroupUpdatedMessage(GroupUpdatedMessage message)
        {
            if ((message.Sender as ChangeGroupUtilityViewModel).CowId == Cow.Id)
            {
                IsUpdated = true;
                // Writes through GroupValue, so Cow.GroupName is updated and the displayed group
                // refreshes.
                GroupValue = message.Group.Name;
                IsUpdated = false;
            }
        }

        private async Task StartSetAIAsync(int dateIndex)
        {
            // The offset is counted in whole days and keeps the time of day, e.g. a command run at
            // 14:30 with dateIndex -2 sends two days earlier at 14:30.
            var eventDateTime = EventDateTime.AddDays(dateIndex);
            var result = await CowCardWebAccessManager.GetInstance().SetAIAsync(Cow.Id, eventDateTime);

            IsSetUtilityFailed = result.IsError;

            // The local card changes only after the server accepts the event, so a failed call
            // leaves the displayed date as it was.
            if (!result.IsError)
            {
                Cow.LastAiDate = eventDateTime;
                await RaisePropertyChanged(() => AIValue);
            }
        }
        private async Task StartSetCalvingAsync(int dateIndex)
        {
            var eventDateTime = EventDateTime.AddDays(dateIndex);
            var result = await CowCardWebAccessManager.GetInstance().SetCalvingAsync(Cow.Id, eventDateTime);

            IsSetUtilityFailed = result.IsError;

            if (!result.IsError)
            {
                Cow.LastCalvingDate = eventDateTime;
                // A successful calving adds one lactation, and a cow with no lactation value goes
                // to 1.
                Cow.Lactation = Cow.Lactation.GetValueOrDefault(0) + 1;
                await RaisePropertyChanged(() => CalvingValue);
                await RaisePropertyChanged(() => LactationValue);
            }
        }
        private async Task StartSetPregnancyCheckAsync(bool isPossitivePregnancyCheck, int dateIndex)
        {
            var eventDateTime = EventDateTime.AddDays(dateIndex);
            var result = await CowCardWebAccessManager.GetInstance().SetPregnancyCheckAsync(Cow.Id, isPossitivePregnancyCheck, eventDateTime);

            IsSetUtilityFailed = result.IsError;

            if (!result.IsError)
            {
                Cow.PregnancyDate = eventDateTime;
                Cow.IsPositivePregnancyTest = isPossitivePregnancyCheck;

                await RaisePropertyChanged(() => PregnancyCheckValue);
                await RaisePropertyChanged(() => IsPositivePregnancyCheck);
            }
        }
        private async Task StartSetBreedAsync(int dateIndex)
        {
            var eventDateTime = EventDateTime.AddDays(dateIndex);
            // Sends the opposite of the current flag, with null counting as false, and flips the
            // local flag only on success; e.g. null sends true and becomes true. Raising Cow makes
            // bindings on the whole card read it again.
            var result = await CowCardWebAccessManager.GetInstance().SetDNBAsync(Cow.Id, !Cow.DoNotBreed.GetValueOrDefault(),eventDateTime);
           
            IsSetUtilityFailed = result.IsError;

            if (!result.IsError)
            {
                Cow.DoNotBreed = !Cow.DoNotBreed.GetValueOrDefault();
                await RaisePropertyChanged(() => BreedValue);
                await RaisePropertyChanged(() => Cow);
            }
        }

        private async Task StartSetRemoveTagAsync()
        {
            var result = await CowCardWebAccessManager.GetInstance().SetRemoveTagAsync(Cow.Id);

            IsSetUtilityFailed = result.IsError;

            if (!result.IsError)
            {
                // Clearing the tag makes SCRTagNumberValue return an empty string.
                Cow.ScrTagNumber = null;
                await RaisePropertyChanged(() => SCRTagNumberValue);
            }
        }

        /// <summary>
        /// Returns null or empty input unchanged. With fromStart it keeps the first nine
        /// characters, otherwise the last nine, so "ABCDEFGHIJKL" becomes "ABCDEFGHI" or
        /// "DEFGHIJKL"; shorter strings pass through whole.
        /// </summary>
        private string Trancate(string value, bool fromStart = false)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            if (fromStart)
                return value.Substring(0, Math.Min(value.Length, _tagNumberLength));

            return value.Substring(Math.Max(0, value.Length - _tagNumberLength), Math.Min(value.Length, _tagNumberLength));
        }
    }
}
