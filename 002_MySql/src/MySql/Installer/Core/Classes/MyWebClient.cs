using System;
using System.Net;

namespace MySql.Installer.Core.Classes
{
  /// <summary>
  /// A <see cref="WebClient"/> that sends the support token on commercial downloads.
  /// </summary>
  public class MyWebClient : WebClient
  {
    /// <summary>
    /// The token sent with each request, or null for community downloads.
    /// </summary>
    private readonly string _authToken;

    private MyWebClient(string authToken)
    {
      _authToken = authToken;
    }

    /// <summary>
    /// Creates a web client for a commercial or a community download.
    /// </summary>
    /// <param name="isCommercial">Whether the download is a commercial one.</param>
    /// <param name="authToken">The support token to send on commercial requests.</param>
    public static MyWebClient GetInstance(bool isCommercial, string authToken)
    {
      return new MyWebClient(isCommercial ? authToken : null);
    }

    protected override WebRequest GetWebRequest(Uri address)
    {
      var request = base.GetWebRequest(address);
      if (request != null && !string.IsNullOrEmpty(_authToken))
      {
        request.Headers[HttpRequestHeader.Authorization] = "Basic " + _authToken;
      }

      return request;
    }
  }
}
