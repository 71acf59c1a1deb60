// Namespaces the files import that hold no types of their own.
namespace QuavaRel.DiagnosticApp.CoreShared.Utils { }
namespace QuavaRel.DiagnosticApp.CoreShared.Interface { }
namespace QuavaRel.DiagnosticApp.Core.Common { }
namespace QuavaRel.DiagnosticApp.Core.CacheManagers { }
namespace QuavaRel.DiagnosticApp.Core.Resources { }
namespace QuavaRel.DiagnosticApp.CoreAndroidShared { }
namespace Diagnostic.Core { }
