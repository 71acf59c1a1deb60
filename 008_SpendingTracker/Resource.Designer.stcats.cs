// More of the Resource class (Resource.Designer.cs): ids of the category and account detail rows, which the Device taps;
// the icons of the multi-select's edit and delete items (action_mode.xml), which the app tints.

namespace SpendingTracker
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int ic_action_edit = 0x7f070c01;
            public const int ic_action_delete = 0x7f070c02;
        }

        public partial class Id
        {
            public const int nameRow = 0x7f0b0c01;
            public const int iconRow = 0x7f0b0c02;
            public const int colourRow = 0x7f0b0c03;
        }
    }
}
