// Stands in for the StrangeIoC namespaces the game only imports; each needs one type to exist.
namespace strange.extensions.context.impl
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.injector.api
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.mediation
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.mediation.impl
{
	internal static class NamespaceMarker
	{
	}
}
