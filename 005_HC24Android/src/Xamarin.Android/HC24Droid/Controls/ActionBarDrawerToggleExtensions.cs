/*
 * Forwards each drawer callback from the support-library drawer toggle as a C# event, then lets
 * the base toggle carry on. Each override checks for subscribers and invokes its event with an
 * ActionBarDrawerEventArgs holding only the values that callback supplies. It then calls the base
 * method, so the toggle's own handling still runs after subscribers have seen the change.
 */
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using System;

namespace HC24Android
{
    /// <summary>
    /// Only the fields a given callback fills are set, and the rest keep their defaults. Open and
    /// close leave SlideOffset and NewState at 0, and state changes leave DrawerView null.
    /// </summary>
    public class ActionBarDrawerEventArgs : EventArgs
    {
        public View DrawerView { get; set; }
        public float SlideOffset { get; set; }
        public int NewState { get; set; }
    }

    public class MyActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public event ActionBarDrawerChangedEventHandler DrawerClosed;
        public event ActionBarDrawerChangedEventHandler DrawerOpened;
        public event ActionBarDrawerChangedEventHandler DrawerSlide;
        public event ActionBarDrawerChangedEventHandler DrawerStateChanged;

        public MyActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : base(activity, drawerLayout, drawerImageRes, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }

        /// <summary>
        /// Subscribers run before the base toggle reacts, so they see the closed drawer before the
        /// toggle updates.
        /// </summary>
        public override void OnDrawerClosed(View drawerView)
        {
            if (this.DrawerClosed != null)
                this.DrawerClosed(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });

            base.OnDrawerClosed(drawerView);
        }

        public override void OnDrawerOpened(View drawerView)
        {
            if (this.DrawerOpened != null)
                this.DrawerOpened(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });

            base.OnDrawerOpened(drawerView);
        }

        /// <summary>
        /// This fires many times during a drag, and slideOffset runs from 0 when closed to 1 when
        /// fully open. Handlers should stay light because a new args object is allocated on every
        /// call.
        /// </summary>
        public override void OnDrawerSlide(View drawerView, float slideOffset)
        {
            if (this.DrawerSlide != null)
                this.DrawerSlide(this, new ActionBarDrawerEventArgs { DrawerView = drawerView, SlideOffset = slideOffset });

            base.OnDrawerSlide(drawerView, slideOffset);
        }

        /// <summary>
        /// The state callback carries no view, so DrawerView stays null and only NewState is set.
        /// </summary>
        public override void OnDrawerStateChanged(int newState)
        {
            if (this.DrawerStateChanged != null)
                this.DrawerStateChanged(this, new ActionBarDrawerEventArgs { NewState = newState });

            base.OnDrawerStateChanged(newState);
        }
    }
}
