// Earlier names of this binding's namespaces, still imported by the app's files (using lines only).
namespace MaterialDialogsCore.Callbacks
{
}

namespace Garlatix.MaterialDialogsBindings
{
}
