using System.Net;

/// <summary>
/// Holds a web request, its response and an error text, all starting null.
/// </summary>
public class RequestState
{
    // This class stores the state of the request.
    public WebRequest webRequest;
    public WebResponse webResponse;
    public string errorMessage = null;
    public RequestState()
    {
        webRequest = null;
        webResponse = null;
        errorMessage = null;
    }
}
