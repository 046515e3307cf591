// Stands in for the Master Audio plug-in's namespace, which the client only imports.
namespace DarkTonic.MasterAudio
{
	static class Imported
	{
	}
}
