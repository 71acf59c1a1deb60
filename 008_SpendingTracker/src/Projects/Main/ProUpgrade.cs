/*
 * Builds the upgrade-offer panel shown inside a dialog. It inflates pro_version, shows the in-app
 * purchase price, fills a speech bubble with a tiled hatch bitmap and renders the feature list as
 * HTML in a WebView. If no price is cached it asks the purchase manager to load one. It then
 * listens for IAPMessage, updating the price label and the purchase button margin on GotPrice. The
 * close, purchase and restore buttons each stop listening, animate the panel out and dismiss the
 * dialog when the animation ends; purchase and restore first require an internet connection.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using Android.Webkit;
using SpendingTracker.ViewModels;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using System.Text;

namespace SpendingTracker.Views
{
    public class ProUpgrade : RelativeLayout
    {
        /// <summary>
        /// Kept as a field so updatePrice can change the label when a price arrives after
        /// construction.
        /// </summary>
        private TextView price;

        public ProUpgrade(Context context, Android.App.Dialog dialog, Action closeAction = null) : base(context)
        {
            // An empty cached price triggers a load; its result comes back through the IAPMessage
            // registration below.
            if(string.IsNullOrEmpty(ManagerFactory.IAPManager.Price))
            {
                ManagerFactory.IAPManager.loadPrice();
            }

            Messenger.Default.Register<IAPMessage>(this, updatePrice);
            
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.pro_version, this, true);

            var purchaseButton = (TextView)FindViewById(Resource.Id.purchaseProButton);

            price = (TextView)FindViewById(Resource.Id.price);
            price.Text = ManagerFactory.IAPManager.Price;

            // With no price text yet, the purchase button is pushed down 10dp; updatePrice removes
            // the same 10dp once a price is shown.
            if(string.IsNullOrEmpty(price.Text))
            {
                var l1 = (RelativeLayout.LayoutParams)purchaseButton.LayoutParameters;
                l1.TopMargin += Utils.getDP(10f);
            }

            var bubble = (SpeechBubble)FindViewById(Resource.Id.speechBubble);
            bubble.VoicePosition = SpeechBubble.Position.BottomMiddle;

            // The hatch bitmap is tiled in both directions and used as the bubble's fill shader.
            Bitmap background = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.hatch_background);
            BitmapShader shader = new BitmapShader(background, Shader.TileMode.Repeat, Shader.TileMode.Repeat); 
            bubble.FillPaint.SetShader(shader);

            var closeButton = (ImageButton)FindViewById(Resource.Id.closeButton);
            // Nagging is cleared and closeAction runs immediately, while hiding, dismissing and
            // the consent hand-off wait for the slide-out animation to finish.
            closeButton.Click += (s, e) => 
            {
                Messenger.Default.Unregister<IAPMessage>(this, updatePrice);

                var animation = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Resource.Animation.dissident_slide2_close);

                animation.AnimationEnd += (s2, e2) =>
                {
                    this.Visibility = ViewStates.Gone;
                    dialog.Dismiss();

                    // A pending consent request is released only after the panel is gone, by
                    // clearing the flag and broadcasting ConsentMessage.
                    if(NagManager.Instance.ConsentPending)
                    {
                        NagManager.Instance.ConsentPending = false;
                        Messenger.Default.Send<ConsentMessage>(new ConsentMessage());
                    }
                };
                this.StartAnimation(animation);

                NagManager.Instance.Nagging = false;

                if(closeAction != null)
                {
                    closeAction();
                }
            };

            var purchaseProButton = (Button)FindViewById(Resource.Id.purchaseProButton);
            purchaseProButton.Click += (s, e) => 
            {
                Messenger.Default.Unregister<IAPMessage>(this, updatePrice);

                // When offline, an error alert is shown and the panel stays open with no purchase
                // started.
                if(!Utils.hasInternet())
                {
                    ViewModelLocator.AlertService.showAsync("Please check your internet connection. It that seems ok, then please try again a bit later.", AlertType.Error);
                    return;
                }

                // The purchase flow is started before the fade-out, so the dialog closes while the
                // purchase carries on.
                ManagerFactory.IAPManager.initiatePurchase();

                var animation = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Android.Resource.Animation.FadeOut);

                animation.AnimationEnd += (s2, e2) =>
                {
                    this.Visibility = ViewStates.Gone;
                    dialog.Dismiss();
                };
                this.StartAnimation(animation);
            };

		    var restorePurchaseButton = (Button)FindViewById(Resource.Id.restorePurchaseButton);
            restorePurchaseButton.Click += (s, e) =>
            {
                Messenger.Default.Unregister<IAPMessage>(this, updatePrice);

                if(!Utils.hasInternet())
                {
                    ViewModelLocator.AlertService.showAsync("Please check your internet connection. It that seems ok, then please try again a bit later.", AlertType.Error);
                    return;
                }

                // Same order as purchase: the internet check, then the restore request, then the
                // fade-out and dismissal.
                ManagerFactory.IAPManager.restorePurchase();

                var animation = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Android.Resource.Animation.FadeOut);

                animation.AnimationEnd += (s2, e2) =>
                {
                    this.Visibility = ViewStates.Gone;
                    dialog.Dismiss();
                };
                this.StartAnimation(animation);
            };

            var web = (WebView)FindViewById(Resource.Id.webView);
			web.SetBackgroundColor(Android.Graphics.Color.Transparent);
			web.VerticalScrollBarEnabled = false;

			// The markup is built by hand and loaded as UTF-8 HTML; the WebView's transparent
			// background lets the panel show through.
			var sb = new StringBuilder();

            sb.Append("<html><head></head><body style=\"font-family:Helvetica; font-size:16px;\">");

            sb.Append("<div style=\"padding-left:5px; padding-top:5px; text-align:left;\">");
            sb.Append("To unlock the full power of Spending Tracker, you should upgrade to the Pro Version. You will then be able to enjoy the following features:");
            sb.Append("</div>");

			sb.Append("<ul style=\"color:darkblue; font-size:17px; margin-top:20px\">");
			sb.Append("<li>Dropbox Sync");
			sb.Append("<li>Export to PDF");
			sb.Append("<li>Priority Support");
			sb.Append("<li>No Ads or Popups");
			sb.Append("</ul>");

			sb.Append("</body></html>");

			web.LoadData(sb.ToString(), "text/html", "UTF-8");
        }

        /// <summary>
        /// Receives every IAPMessage but acts only on GotPrice; other types return at once.
        /// </summary>
        private void updatePrice(IAPMessage msg)
        {
            if(msg.Type != IAPMessage.MessageType.GotPrice)
            {
                return;                
            }
                
            // The label text and button layout changes are posted to the UI thread.
            ViewModelLocator.AppService.runInUIThread(() => 
            {
                if(price != null)
                {
                    price.Text = msg.Price;
                }

                var purchaseButton = (TextView)FindViewById(Resource.Id.purchaseProButton);
                
                if(purchaseButton != null && !string.IsNullOrEmpty(price.Text))
                {
                    var l1 = (RelativeLayout.LayoutParams)purchaseButton.LayoutParameters;
                    l1.TopMargin -= Utils.getDP(10f);
                    // RequestLayout is needed for the changed top margin to take effect.
                    purchaseButton.RequestLayout();
                }
            });
        }
    }
}
