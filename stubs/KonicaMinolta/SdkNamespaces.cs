// Stands in for the Konica Minolta OpenAPI SDK's older library namespaces, which some pages name in a using
// directive only. A namespace needs a type to exist; nothing of these is called.
namespace SDKCommonLibrary { internal static class NamespaceMarker { } }
namespace SDKSequenceCommonLibrary { internal static class NamespaceMarker { } }
namespace SDKSequenceSetupLibrary { internal static class NamespaceMarker { } }
namespace SDKSequenceScanLibrary { internal static class NamespaceMarker { } }
namespace SDKSequencePanelLibrary { internal static class NamespaceMarker { } }
