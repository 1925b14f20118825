/*
 * Proxy for the dealer service's login calls, with its address read from app settings when it is
 * constructed; IsLoggedIn and LogOut send no arguments, so they act on state the service keeps
 * from an earlier LogIn.
 */
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
namespace TestDealerService.WSService
{
    /// <summary>
    /// Client proxy of the dealer's main service: login, login state and logout.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class Service : SoapHttpClientProtocol
    {
        public Service()
        {
            Url = ConfigurationManager.AppSettings["WSService.Service"];
        }

        [SoapDocumentMethod("http://tempuri.org/LogIn")]
        public bool LogIn(string username, string password)
        {
            // The two arguments are sent by position, username then password, and element zero of
            // the reply is the bool result.
            return (bool)Invoke("LogIn", new object[] { username, password })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/IsLoggedIn")]
        public bool IsLoggedIn()
        {
            return (bool)Invoke("IsLoggedIn", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/LogOut")]
        public void LogOut()
        {
            Invoke("LogOut", new object[0]);
        }
    }
}
