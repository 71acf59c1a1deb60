using Android.App;
using Android.OS;

namespace QuavaRel.DiagnosticApp.Android {
    /// <summary>
    /// Shown while a login is in progress; Cancel stops the login
    /// </summary>
    public class ProgressDialogFragment : DialogFragment {
        private ILoginObject _loginObject;
        private Activity _activity;

        public ProgressDialogFragment()
        {
        }

        public ProgressDialogFragment(ILoginObject loginObject, Activity activity)
        {
            _loginObject = loginObject;
            _activity = activity;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            builder.SetMessage(Resource.String.LoggingIn.GetResourceString());
            builder.SetNegativeButton(Resource.String.Cancel.GetResourceString(), (sender, e) =>
            {
                if (_loginObject != null)
                    _loginObject.Logout();
            });

            return builder.Create();
        }
    }
}
