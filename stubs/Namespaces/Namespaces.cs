// Stand-in for outside namespaces that scripts import without using any type from them (PureMVC's patterns and
// interfaces, the Debuger logger, Multiplayer, the QR code library): each only needs to exist.
namespace PureMVC.Patterns { internal static class NamespaceAnchor { } }
namespace PureMVC.Interfaces { internal static class NamespaceAnchor { } }
namespace Debuger { internal static class NamespaceAnchor { } }
namespace Multiplayer { internal static class NamespaceAnchor { } }
namespace QRNamespace { internal static class NamespaceAnchor { } }
