/*
 * Base activity that loads a layout with a toolbar, a fragment container and a calculator keyboard
 * view. It adds the fragment from createFragment only when the container is empty. It also gives
 * child fragments helpers to collapse or expand the app bar and to drive the calculator view.
 * While the calculator is open, Back closes it before the activity handles Back normally.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.AppBar;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Android.Views.Animations;

namespace SpendingTracker.Views
{
    public abstract class SingleFragmentActivity : MyFragmentActivity
    {
        /// <summary>
        /// The calculator keyboard from the layout, shared by every helper below; it assumes the
        /// layout contains calcView.
        /// </summary>
        CalculatorInputView calcInput;

        protected abstract AndroidX.Fragment.App.Fragment createFragment();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MainActivity);
            
            AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.materialToolbarMain);
            this.SetSupportActionBar(toolbar);

            this.calcInput = FindViewById<CalculatorInputView>(Resource.Id.calcView);

            FragmentManager fm = this.SupportFragmentManager;
            // After the activity is recreated, the fragment manager may already have restored the
            // fragment; creating another one would stack a duplicate in the container.
            AndroidX.Fragment.App.Fragment fragment = fm.FindFragmentById(Resource.Id.fragment_container_main);
            if(fragment == null)
            {
                fragment = createFragment();
                fm.BeginTransaction().Add(Resource.Id.fragment_container_main, fragment).Commit();
            }
        }

        public void collapseToolbar()
        {
            AppBarLayout layout = FindViewById<AppBarLayout>(Resource.Id.appBar);
            // The second argument animates the collapse.
            layout.SetExpanded(false, true);
        }

        public void expandToolbar()
        {
            AppBarLayout layout = FindViewById<AppBarLayout>(Resource.Id.appBar);
            layout.SetExpanded(true, true);
        }

        public void setCalculatorKeyboardFragment(TransactionFragment fragment)
        {
            this.calcInput.setFragment(fragment);
        }

        public void setCalculatorKeyboardEditText(EditText editText)
        {
            this.calcInput.setEditText(editText);
        }

        public bool setCalculatorKeyboardVisibility(ViewStates viewState)
        {
            // Returns false and skips the animation when the keyboard is already in the requested
            // state, and true when the state changed.
            if(viewState == this.calcInput.Visibility)
                return false;
            // Visible slides the keyboard in from the bottom; Gone or Invisible slides it out,
            // both over 250 ms.
            if(viewState == ViewStates.Visible)
            {
                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Animation.abc_slide_in_bottom);
                anim.Duration = 250;
                this.calcInput.StartAnimation(anim);
            }
            else
            {
                Animation anim = AnimationUtils.LoadAnimation(this, Resource.Animation.abc_slide_out_bottom);
                anim.Duration = 250;
                this.calcInput.StartAnimation(anim);
            }
            // The new visibility is set right after the animation starts, so the slide-out plays
            // on a view that is already marked as hidden.
            this.calcInput.Visibility = viewState;
            return true;
        }

        public void evaluateCalculatorExpression(string expression)
        {
            this.calcInput.evaluateExpression(expression, "");
        }

        public void evaluateCalculatorExpressionAndFinish(string expression)
        {
            // Evaluates first and then hides the keyboard, so the result is applied before it
            // slides away.
            this.calcInput.evaluateExpression(expression, "");
            this.setCalculatorKeyboardVisibility(ViewStates.Gone);
        }

        public override void OnBackPressed()
        {
            // With the calculator open, the first Back only hides it, and a second Back leaves the
            // activity.
            if(this.calcInput.Visibility != ViewStates.Visible)
            {
                base.OnBackPressed();
                return;
            }
            
            this.setCalculatorKeyboardVisibility(ViewStates.Gone);
        }
    }
}
