// Namespaces the views import that hold no type of this build.
namespace HC24Android.Adapters { internal static class NamespacePlaceholder { } }
namespace Mindscape.Raygun4Net { internal static class NamespacePlaceholder { } }
namespace HC24Android.Adapters.Reports { internal static class NamespacePlaceholder { } }
namespace HC24Android.Helpers { internal static class NamespacePlaceholder { } }
namespace Android.Support.V7.Widget { internal static class NamespacePlaceholder { } }
namespace MvvmCross.Views { internal static class NamespacePlaceholder { } }
namespace HC24Android.Misc { internal static class NamespacePlaceholder { } }
namespace MvvmCross.Plugin.Color.Droid { internal static class NamespacePlaceholder { } }
