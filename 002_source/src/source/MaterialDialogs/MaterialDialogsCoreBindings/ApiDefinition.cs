using Android.Runtime;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat;
using AndroidX.RecyclerView;
using Kotlin.Jvm.Functions;
using Java.Interop;
using Java.Lang;
using Java.IO;
using Java.Util;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Internal.Main;
using GarlaTix.MaterialDialogs.Internal.Button;
using GarlaTix.MaterialDialogs.Internal.List;
using GarlaTix.MaterialDialogs.Icons;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.CustomView;

namespace GarlaTix.MaterialDialogs {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']"
	[Register ("com/garlatix/materialdialogs/DialogBehavior", "", "GarlaTix.MaterialDialogs.IDialogBehaviorInvoker")]
	public interface IDialogBehavior : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='createView' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.view.Window'] and parameter[3][@type='android.view.LayoutInflater'] and parameter[4][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("createView", "(Landroid/content/Context;Landroid/view/Window;Landroid/view/LayoutInflater;Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/view/ViewGroup;", "GetCreateView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_Handler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		ViewGroup CreateView (Context creatingContext, Window dialogWindow, LayoutInflater layoutInflater, MaterialDialog dialog);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='getDialogLayout' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
		[Register ("getDialogLayout", "(Landroid/view/ViewGroup;)Lcom/garlatix/materialdialogs/internal/main/DialogLayout;", "GetGetDialogLayout_Landroid_view_ViewGroup_Handler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		DialogLayout GetDialogLayout (ViewGroup root);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='getThemeRes' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("getThemeRes", "(Z)I", "GetGetThemeRes_ZHandler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		int GetThemeRes (bool isDark);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='onDismiss' and count(parameter)=0]"
		[Register ("onDismiss", "()Z", "GetOnDismissHandler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		bool OnDismiss ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='onPostShow' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("onPostShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;)V", "GetOnPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_Handler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		void OnPostShow (MaterialDialog dialog);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='onPreShow' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("onPreShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;)V", "GetOnPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_Handler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		void OnPreShow (MaterialDialog dialog);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='setBackgroundColor' and count(parameter)=3 and parameter[1][@type='com.garlatix.materialdialogs.internal.main.DialogLayout'] and parameter[2][@type='int'] and parameter[3][@type='float']]"
		[Register ("setBackgroundColor", "(Lcom/garlatix/materialdialogs/internal/main/DialogLayout;IF)V", "GetSetBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IFHandler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		void SetBackgroundColor (DialogLayout view, int color, float cornerRadius);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']/method[@name='setWindowConstraints' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.view.Window'] and parameter[3][@type='com.garlatix.materialdialogs.internal.main.DialogLayout'] and parameter[4][@type='java.lang.Integer']]"
		[Register ("setWindowConstraints", "(Landroid/content/Context;Landroid/view/Window;Lcom/garlatix/materialdialogs/internal/main/DialogLayout;Ljava/lang/Integer;)V", "GetSetWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_Handler:GarlaTix.MaterialDialogs.IDialogBehaviorInvoker, MaterialDialogsCoreBindings")]
		void SetWindowConstraints (Context p0, Window p1, DialogLayout p2, Integer p3);

	}
}
