// The rest of the app's Resource class (Resource.Designer.cs): ids of the export screen's options.

namespace SpendingTracker
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int export_category = 0x7f0b0e01;
            public const int export_category_totals = 0x7f0b0e02;
            public const int export_charts = 0x7f0b0e03;
            public const int export_delimiter = 0x7f0b0e04;
            public const int export_exclude_carry_over = 0x7f0b0e05;
            public const int export_negate_expense = 0x7f0b0e06;
            public const int export_sort = 0x7f0b0e07;
            public const int export_transactions = 0x7f0b0e08;
        }
    }
}
