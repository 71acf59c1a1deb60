/*
 * Shows one app-wide, non-cancelable loading dialog with a spinning animation. Start does the
 * dialog work on the given activity's UI thread and records every dialog it creates. Stop
 * dismisses the current dialog and then each recorded one. Exceptions in Start are passed to
 * LogHelper rather than thrown.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Mindscape.Raygun4Net;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Models;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Content.PM;

namespace HC24Android
{
    public static class ProgressDialog
    {
        private static Dialog _loadDialog;
        private static Activity _parentActivity;
        /// <summary>
        /// Holds every dialog created by Start, so Stop can dismiss dialogs that _loadDialog no
        /// longer points to.
        /// </summary>
        private static List<Dialog> _dialogs = new List<Dialog>();

        public static void Start(Activity parentActivity, LayoutInflater layoutInflater)
        {
            try
            {
                // This check runs on the caller's thread before the UI-thread post. Two Start
                // calls made before the first post runs can each create a dialog, and _dialogs
                // keeps both.
                if (_loadDialog != null && _loadDialog.IsShowing)
                    return;

                _parentActivity = parentActivity;
                parentActivity.RunOnUiThread(() =>
                {
                    _loadDialog = new Dialog(parentActivity, Resource.Style.ProgressDialogTheme);
                    _dialogs.Add(_loadDialog);

                    if (_loadDialog != null)
                    {
                        var view = layoutInflater.Inflate(Resource.Layout.FragmentSynchView, null);
                        _loadDialog.SetContentView(view);
                        _loadDialog.SetCanceledOnTouchOutside(false);
                        // Back presses and outside taps cannot close it, so only Stop dismisses
                        // it.
                        _loadDialog.SetCancelable(false);

                        var textView = _loadDialog.FindViewById<TextView>(Resource.Id.progressDialogTextView);
                        textView.SetTypeface(TypefaceFactory.GetInstance().GuardianSansLight, TypefaceStyle.Normal);
                        textView.Text = LocalizationFactory.GetInstance().LoadingText;
                        textView.Text += "...";

                        try
                        {
                            // Showing a dialog on a finishing activity is skipped, and any
                            // exception from Show is logged.
                            if (!parentActivity.IsFinishing)
                                _loadDialog.Show();
                        }
                        catch (System.Exception ex)
                        {
                            LogHelper.BreakOnException(ex);
                        }
                        var img = _loadDialog.FindViewById<ImageView>(Resource.Id.progressDialogImage);
                        img.SetBackgroundResource(Resource.Drawable.spin_animation);
                        // The cast requires spin_animation to be a frame animation drawable.
                        var frameAnimation = (AnimationDrawable)img.Background;
                        frameAnimation.Start();
                    }
                });
            }
            catch (System.Exception ex)
            {
                LogHelper.BreakOnException(ex);
            }
        }

        public static void Stop()
        {
            if (_loadDialog != null && _loadDialog.IsShowing)
            {
                var img = _loadDialog.FindViewById<ImageView>(Resource.Id.progressDialogImage);
                img.Dispose();
                _loadDialog.Dismiss();
                _loadDialog = null;
            }

            // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
            for (int i = _dialogs.Count - 1; i >= 0; i--)
            {
                if (_dialogs[i] != null)
                {
                    var img = _dialogs[i].FindViewById<ImageView>(Resource.Id.progressDialogImage);
                    img.Dispose();
                    _dialogs[i].Dismiss();
                    _dialogs[i] = null;
                    _dialogs.RemoveAt(i);
                }
            }
        }
    }
}
