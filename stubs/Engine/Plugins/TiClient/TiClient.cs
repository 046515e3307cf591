// Stands in for the com.ti.client SDK's namespace, which the client only imports.
namespace com.ti.client
{
	static class Imported
	{
	}
}
