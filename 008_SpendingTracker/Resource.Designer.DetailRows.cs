// More of the Resource class (Resource.Designer.cs): ids of the category and account detail rows, which the Device taps.

namespace SpendingTracker
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int nameRow = 0x7f0b0c01;
            public const int iconRow = 0x7f0b0c02;
            public const int colourRow = 0x7f0b0c03;
        }
    }
}
