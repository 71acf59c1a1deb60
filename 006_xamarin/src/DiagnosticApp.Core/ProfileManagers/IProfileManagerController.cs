/*
 * Receives a Profile together with a flag that marks whether it is new.
 */
namespace QuavaRel.DiagnosticApp.Core.ProfileManagers
{
	public interface IProfileManagerController
	{
		void SetProfileAndState(Profile profile, bool newProfile);
	}
}
