/*
 * Offers a Google+ +1 button in a dialog, backed by a Google API client with the Plus API and its
 * login and profile scopes. The constructor builds the client and a framed +1 button, and the host
 * activity calls connect and disconnect. showPlusOneDialog opens the dialog once connected. If a
 * connection failure can be resolved, it starts sign-in with request code 1 instead. The activity
 * must pass its results to handleActivityResult, which reconnects after a successful sign-in so
 * that OnConnected can open the dialog.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Gms.Plus;

namespace SpendingTracker.Managers
{
	public class GoogleSocialManager : Java.Lang.Object, SocialManager, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener, IGooglePlayServicesClientOnConnectionFailedListener
	{
		#region Fields

		private Activity context;
		private IGoogleApiClient googleApiClient;
		private ConnectionResult connectionResult;

		private PlusOneButton plusOneButton;
		private ViewGroup     plusOneButtonContainer;
		private Dialog        dialog;

		private Boolean googleConnected;
		/// <summary>
		/// Marks a sign-in in progress: repeat calls to showPlusOneDialog are ignored, and
		/// OnConnected opens the dialog once the connection completes.
		/// </summary>
		private Boolean signingIn;

		#endregion

		public GoogleSocialManager(Activity context)
		{
			this.context = context;
			setup();
		}

		public void setup()
		{
			googleApiClient = new GoogleApiClientBuilder(context)
				.AddConnectionCallbacks(this)
				.AddOnConnectionFailedListener(this)
				.AddApi(PlusClass.Api)
				.AddScope(PlusClass.ScopePlusLogin)
				.AddScope(PlusClass.ScopePlusProfile)
				.Build();

			var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			layoutParams.Gravity = GravityFlags.Center;
			layoutParams.SetMargins(0, Utilities.Utils.getDP(20), 0, Utilities.Utils.getDP(20));

			plusOneButtonContainer = new FrameLayout(context);

			plusOneButton = new PlusOneButton(context);
			plusOneButton.SetSize(PlusOneButton.SizeStandard);
			plusOneButton.SetAnnotation(PlusOneButton.AnnotationBubble);

			plusOneButtonContainer.AddView(plusOneButton, layoutParams);
		}

		public void initialise()
		{
			// Request code 4 is the one handleActivityResult uses to dismiss the dialog after the
			// +1 flow returns.
			plusOneButton.Initialize("https://play.google.com/store/apps/details?id=com.example.spendingtracker", 4);
		}

		public void connect()
		{
			googleApiClient.Connect();
		}

		public void disconnect()
		{
			googleApiClient.Disconnect();
		}

		#region GooglePlay Callbacks

		public void OnConnectionFailed(ConnectionResult result)
		{
			Utilities.Utils.logDebug("Google Plus: Connection Failed");
			signingIn    = false;
			// Kept so a later showPlusOneDialog call can start this failure's resolution.
			connectionResult = result;
		}

		public void OnConnected(Bundle connectionHint)
		{
			Utilities.Utils.logDebug("Google Plus: Connected");
			googleConnected = true;

			if (signingIn)
			{
				signingIn = false;
				showPlusOneDialog();
			}
		}

		public void OnConnectionSuspended(int cause)
		{
			Utilities.Utils.logDebug("Google Plus: Suspended");
			googleApiClient.Connect();
		}

		#endregion

		#region PlusOne

		/// <summary>
		/// Does nothing while the client is still connecting and has neither connected nor reported
		/// a failure.
		/// </summary>
		public void showPlusOneDialog()
		{
			if (signingIn)
			{
				return;
			}
			else if (googleConnected)
			{
				// The same container is reused for every dialog, and a view with a parent cannot
				// be added again, so it is detached from the previous dialog first.
				if (plusOneButtonContainer.Parent != null)
				{
					((ViewGroup) plusOneButtonContainer.Parent).RemoveView(plusOneButtonContainer);
				}

				var builder = new AlertDialog.Builder(context);
				builder.SetNegativeButton("Cancel", (a, b) => {});
				builder.SetView(plusOneButtonContainer);
				dialog = builder.Show();
			}
			else if (connectionResult != null)
			{
				if (connectionResult.HasResolution)
				{
					try
					{
						Utilities.Utils.logDebug("Google Plus: Attempt to Sign In");
						signingIn = true;
						// Request code 1 is routed back through handleActivityResult.
						context.StartIntentSenderForResult(connectionResult.Resolution.IntentSender, 1, null, 0, 0, 0);
					}
					catch (Android.Content.IntentSender.SendIntentException)
					{
						signingIn    = false;
						connectionResult = null;
						// If the resolution intent cannot be sent, the stale result is dropped and
						// a fresh connection attempt may report a new one.
						googleApiClient.Connect();
					}
				}
				else
				{
					var errorDialogBuilder = new AlertDialog.Builder(context);
					errorDialogBuilder.SetMessage("Google Plus: An unknown error has occurred. Please try again later.");
					errorDialogBuilder.SetCancelable(true);
					var errorDialogAlert = errorDialogBuilder.Create();

					errorDialogAlert.Show();
				}
			}
		}

		#endregion

		public void handleActivityResult(Int32 requestCode, Result resultCode)
		{
			if (requestCode == 4)
			{
				if (dialog != null)
				{
					dialog.Dismiss();
					dialog = null;
				}
			}
			else if (requestCode == 1 || requestCode == 2 || requestCode == 3)
			{
				Utilities.Utils.logDebug("Google Plus: Activity Result " + resultCode);

				// signingIn stays true here, so the resulting OnConnected opens the dialog.
				// Clearing connectionResult stops a later call from reusing the resolved failure.
				if (resultCode == Android.App.Result.Ok && !googleApiClient.IsConnected && !googleApiClient.IsConnecting)
				{
					Utilities.Utils.logDebug("Google Plus: Call connect");
					connectionResult = null;
					googleApiClient.Connect();
				}
				else if (resultCode != Android.App.Result.Ok)
				{
					// A cancelled or failed sign-in leaves connectionResult set, so the next call
					// can retry its resolution.
					signingIn = false;
				}
			}
		}
	}
}
