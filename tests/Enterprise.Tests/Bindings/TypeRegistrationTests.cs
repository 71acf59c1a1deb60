using Java.Interop;
using Xunit;

namespace Enterprise.Tests.Bindings
{
	public class TypeRegistrationTests
	{
		[Fact]
		public void Registered_java_names_resolve_through_TypeManager()
		{
			System.Reflection.Assembly.Load ("ViewPagerDots");
			System.Reflection.Assembly.Load ("MaterialDialogs");

			Assert.Equal ("GarlaTix.ViewPagerDots.DotsIndicator", TypeManager.GetJavaToManagedTypeName ("com/garlatix/viewpagerdots/DotsIndicator"));
			Assert.Equal ("GarlaTix.ViewPagerDots.DotsIndicator/Companion", TypeManager.GetJavaToManagedTypeName ("com/garlatix/viewpagerdots/DotsIndicator$Companion"));
			Assert.Same (typeof (GarlaTix.MaterialDialogs.MaterialDialog), TypeManager.GetJavaToManagedType ("com/garlatix/materialdialogs/MaterialDialog"));
			Assert.Null (TypeManager.GetJavaToManagedTypeName ("com/garlatix/viewpagerdots/Missing"));
		}
	}
}
