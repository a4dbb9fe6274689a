// Stand-in for the UnityTemplateProjects and GameJam namespaces the game's files name in `using`
// but take nothing from; one marker type each makes the namespace exist.
namespace UnityTemplateProjects
{
	internal static class NamespaceMarker
	{
	}
}

namespace GameJam
{
	internal static class NamespaceMarker
	{
	}
}
