/*
 * Carries a profile view model along with the add flag and placement it inherits from
 * EntityMessage.
 */
using SpendingTracker.ViewModels;

namespace SpendingTracker;
public class ProfileMessage : EntityMessage
{
    /// <summary>
    /// Chains to the full constructor with AppBarRight, so leaving out placement yields an app bar
    /// message.
    /// </summary>
    public ProfileMessage(ProfileViewModel profile, bool adding)
        : this(profile, adding, PlacementType.AppBarRight)
    {
    }
    public ProfileMessage(ProfileViewModel profile, bool adding, PlacementType placement)
    {
        Profile = profile;
        Adding = adding;
        Placement = placement;
    }
    public ProfileViewModel Profile { get; private set; }
}
