// Namespaces the part's files import that hold no type of their own.
namespace GALSAZA.Core.Constants { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Cows { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Data { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.DBServices { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.ExtensionMethods { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Infra.Utils { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Messages.Receivers { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Messages.Senders { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Models.Sorting { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Resources { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Settings.Localization { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Tools { public static class NamespacePlaceholder { } }
namespace GALSAZA.Core.Units { public static class NamespacePlaceholder { } }
