// Stands in for the Best HTTP plug-in's namespaces (and its Socket.IO part), which the client only imports.
namespace BestHTTP
{
	static class Imported
	{
	}
}

namespace BestHTTP.SocketIO
{
	static class Imported
	{
	}
}
