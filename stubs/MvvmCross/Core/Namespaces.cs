// Stand-in for MvvmCross namespaces that the core only imports.
namespace MvvmCross.Commands { public static class NamespacePlaceholder { } }
namespace MvvmCross.Logging { public static class NamespacePlaceholder { } }
