using SpendingTracker.Services;

namespace SpendingTracker.Messages
{
    public class RefreshTransactionsSignal
    {
    }

    public class RefreshProfilesSignal
    {
    }

    public class RefreshCategoriesSignal
    {
    }

    public class RefreshChartsSignal
    {
    }

    public class RefreshHubSignal
    {
    }

    public class ResetGroupsSignal
    {
    }

    public class AppInitialised
    {
    }

    public class ModelUpToDate
    {
    }

    public class DropboxLinkedSignal
    {
    }

    public class NavigateToSignal
    {
        public NavigateToSignal(PageName pageName)
        {
            PageName = pageName;
        }

        public PageName PageName { get; private set; }
    }

    public class AdMessage
    {
        public AdMessage(AdType type, InterstitialMode mode, bool load, bool show)
        {
            Type = type;
            Mode = mode;
            Load = load;
            Show = show;
        }

        public AdType Type { get; private set; }

        public InterstitialMode Mode { get; private set; }

        public bool Load { get; private set; }

        public bool Show { get; private set; }
    }
}
