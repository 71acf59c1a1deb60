// Stand-in for AndroidX.AppCompat.App.AppCompatDialogFragment (androidx.appcompat).
namespace AndroidX.AppCompat.App
{
	public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
	{
	}
}
