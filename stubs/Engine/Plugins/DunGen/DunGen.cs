// Stands in for the DunGen plug-in's namespace, which the client only imports.
namespace DunGen
{
	static class Imported
	{
	}
}
