// Stand-in for the namespaces SentryASC, TI.Sentry and TIShelExLib of TI Connect's libraries: the
// program names them in using lines and one field type, and calls nothing in them.
namespace SentryASC
{
	public class SpellCheckerClass
	{
	}
}

namespace TI.Sentry
{
	internal class NamespaceMarker
	{
	}
}

namespace TIShelExLib
{
	internal class NamespaceMarker
	{
	}
}
