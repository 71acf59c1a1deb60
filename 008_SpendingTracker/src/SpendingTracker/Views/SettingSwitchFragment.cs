/*
 * Shows one on/off setting with a header, label and footer, and saves the switch state to the
 * store that setting uses. newInstance packs the setting kind and texts into the arguments bundle,
 * OnCreate reads them back, and OnCreateView loads the current value and then wires the switch.
 * The Type picks the store: CarryOver and HideFuture go through OptionsViewModel, and Preference
 * reads and writes the option named by prefName through Utils. When more than one account exists,
 * the non-Preference kinds also show the active account name and a hint.
 */
namespace SpendingTracker.Views;

using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using ViewModels;
using GalaSoft.MvvmLight.Messaging;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using Utilities;
using Services;
using Managers;
using Messages;

public class SettingSwitchFragment : MySherlockFragment
{
    /// <summary>
    /// Passed around as its int value, so CarryOver is 0, HideFuture is 1 and Preference is 2 when
    /// callers hand an int to newInstance; reordering the members changes which kind an existing
    /// caller gets.
    /// </summary>
    public enum Type
    {
        CarryOver, HideFuture, Preference
    }

    private OptionsViewModel viewModel;
    private Type type;
    private string prefName;
    private string header;
    private string displayName;
    private string footer;
    private TextView accountName;
    private TextView headerView;
    private TextView nameView;
    private TextView footerView;
    private CompoundButton settingButton;

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Any int outside the three members still casts without error and then falls into the
        // default branches, which treat it like Preference.
        type = (Type)Arguments.GetInt("type");
        prefName = Arguments.GetString("prefName");
        header = Arguments.GetString("header");
        displayName = Arguments.GetString("displayName");
        footer = Arguments.GetString("footer");
        viewModel = new OptionsViewModel(ViewModelLocator.AppService);
        HasOptionsMenu = true;
    }

    public override void OnStop()
    {
        base.OnStop();
        // Clearing hintShown while the per-account hint has not yet been marked as seen lets
        // showHints try again the next time the fragment is shown.
        if (ProfileManager.Instance.hasMultipleAccounts() && !HintHandler.Instance.hintShown("hint_settings_per_account"))
        {
            hintShown = false;
        }
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = inflater.Inflate(Resource.Layout.setting_switch_frag, container, false);
        if (NavUtils.GetParentActivityName(Activity) != null)
        {
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        settingButton = (CompoundButton)view.FindViewById(Resource.Id.settingCheck);
        accountName = (TextView)view.FindViewById(Resource.Id.accountName);
        headerView = (TextView)view.FindViewById(Resource.Id.settingHeader);
        nameView = (TextView)view.FindViewById(Resource.Id.settingName);
        footerView = (TextView)view.FindViewById(Resource.Id.settingFooter);

        // The initial value is loaded before the CheckedChange handler is attached below, so
        // setting it here does not write the stored value straight back.
        settingButton.Checked = type switch
        {
            Type.CarryOver => viewModel.CarryOver,
            Type.HideFuture => viewModel.HideFuture,
            _ => Utils.optionEnabled(prefName)
        };
        accountName.Text = ProfileManager.Instance.ActiveProfile.Name;
        headerView.Text = header;
        nameView.Text = displayName;
        footerView.Text = footer;

        Activity.Title = header;

        settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(setting_CheckedChange);

        // The account name appears only when several accounts exist and the type is not
        // Preference; in that case the switch wrapper's top margin drops from 20dp to 10dp so it
        // sits under the name.
        accountName.Visibility = ProfileManager.Instance.hasMultipleAccounts() && type != Type.Preference ? ViewStates.Visible : ViewStates.Gone;
        var layoutCheck = (LinearLayout.LayoutParams)view.FindViewById(Resource.Id.checkBoxWrapper).LayoutParameters;
        layoutCheck.TopMargin = ProfileManager.Instance.hasMultipleAccounts() && type != Type.Preference ? Utils.getDP(10) : Utils.getDP(20);

        return view;
    }

    private void setting_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        // Writes to the same store that OnCreateView read the initial value from, chosen by the
        // same type test.
        switch (type)
        {
            case Type.CarryOver:
                viewModel.CarryOver = e.IsChecked;
                break;
            case Type.HideFuture:
                viewModel.HideFuture = e.IsChecked;
                break;
            default:
                Utils.setOptionValueForKey(prefName, e.IsChecked);
                break;
        }
        // This check is on the name alone, whatever the type; changing this option broadcasts
        // ResetGroupsSignal to any subscribers.
        if (prefName == "show_note_pref")
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new ResetGroupsSignal());
        }
    }

    [Obsolete]
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            // The action-bar Up button simply finishes the hosting activity.
            case Android.Resource.Id.Home:
                Activity.Finish();
                return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    protected override void showHints(object sender, EventArgs e)
    {
        // Does nothing if the hint was already handled, or if the fragment is not currently on
        // screen.
        if (hintShown || !IsVisible || IsHidden)
            return;

        if (ProfileManager.Instance.hasMultipleAccounts() && type != Type.Preference)
        {
            HintHandler.Instance.showHint("hint_settings_per_account", 240, 180, $"You are viewing the '{this.header}' Settings for the '{ProfileManager.Instance.ActiveProfile.Name}' Account.", null, SpeechBubble.Position.TopMiddle);
        }

        // Set even when no hint was needed, so the check runs only once until OnStop clears the
        // flag.
        hintShown = true;
    }

    /// <summary>
    /// All inputs go into the arguments bundle that OnCreate reads back; type arrives as an int and
    /// is cast to Type there.
    /// </summary>
    public static SettingSwitchFragment newInstance(int type, string prefName, string header, string displayName, string footer)
    {
        Bundle args = new Bundle();
        args.PutInt("type", type);
        args.PutString("prefName", prefName);
        args.PutString("header", header);
        args.PutString("displayName", displayName);
        args.PutString("footer", footer);
        SettingSwitchFragment fragment = new SettingSwitchFragment();
        fragment.Arguments = args;
        return fragment;
    }
}
