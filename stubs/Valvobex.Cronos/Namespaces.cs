// Stand-in for the maker's imaging SDK; not the real library.
// Namespaces that the programs import but whose types they don't use.
namespace Valvobex.Cronos.Image { internal static class NamespaceHolder { } }
namespace Valvobex.Cronos.R { internal static class NamespaceHolder { } }
namespace Valvobex.Cronos.Core.Rendering { internal static class NamespaceHolder { } }
namespace Valvobex.Cronos.Diagnostics { internal static class NamespaceHolder { } }
