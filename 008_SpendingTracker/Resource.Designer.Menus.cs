// The rest of the Resource class (Resource.Designer.cs): the bottom tabs' menus (tab_layout*.xml app:menu).
namespace SpendingTracker
{
    public partial class Resource
    {
        public partial class Menu
        {
            public const int bottom_tabs = 0x7f0e0f01;
            public const int bottom_tabs_tablet = 0x7f0e0f02;
        }
    }
}
