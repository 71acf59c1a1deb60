// Stand-in for AndroidX.Biometric.BiometricPrompt (a plain stand-in): an authentication ends in "no hardware".
namespace AndroidX.Biometric
{
	public partial class BiometricPrompt : Java.Lang.Object
	{
		readonly AuthenticationCallback callback;

		public BiometricPrompt (AndroidX.Fragment.App.FragmentActivity activity, Java.Util.Concurrent.IExecutor executor, AuthenticationCallback callback)
		{
			this.callback = callback;
		}

		public void Authenticate (PromptInfo info) => callback.OnAuthenticationError (BiometricConstants.ErrorHwNotPresent, new Java.Lang.String ("No biometric hardware"));
		public void CancelAuthentication () { }

		public abstract partial class AuthenticationCallback : Java.Lang.Object
		{
			public virtual void OnAuthenticationError (int errorCode, Java.Lang.ICharSequence errString) { }
			public virtual void OnAuthenticationFailed () { }
			public virtual void OnAuthenticationSucceeded (AuthenticationResult result) { }
		}

		public partial class AuthenticationResult : Java.Lang.Object
		{
		}

		public partial class PromptInfo : Java.Lang.Object
		{
			public partial class Builder : Java.Lang.Object
			{
				public Builder SetTitle (string title) => this;
				public Builder SetDescription (string description) => this;
				public Builder SetNegativeButtonText (string text) => this;
				public Builder SetConfirmationRequired (bool required) => this;
				public PromptInfo Build () => new PromptInfo ();
			}
		}
	}
}
