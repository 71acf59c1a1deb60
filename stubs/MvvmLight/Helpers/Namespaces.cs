// Stand-in for MvvmLight namespaces the app imports but does not use (GalaSoft.MvvmLight.Helpers/.Threading/.Views).
namespace GalaSoft.MvvmLight.Helpers { internal static class NamespaceMarker { } }
namespace GalaSoft.MvvmLight.Threading { internal static class NamespaceMarker { } }
namespace GalaSoft.MvvmLight.Views { internal static class NamespaceMarker { } }
