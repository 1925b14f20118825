<%@ WebService Language="C#" Class="Service" %>
// Stand-in for the dealer's main service: checks the users in the data file and keeps the login in the session.
using System.Web.Services;
using System.Xml;

[WebService(Namespace = "http://tempuri.org/")]
public class Service : WebService
{
    [WebMethod(EnableSession = true)]
    public bool LogIn(string username, string password)
    {
        foreach (XmlElement u in DealerData.Load().SelectNodes("/dealer/user"))
        {
            if (u.GetAttribute("name") == username && u.GetAttribute("password") == password)
            {
                Session["user"] = username;
                return true;
            }
        }
        return false;
    }

    [WebMethod(EnableSession = true)]
    public bool IsLoggedIn()
    {
        return Session["user"] != null;
    }

    [WebMethod(EnableSession = true)]
    public void LogOut()
    {
        Session.Remove("user");
    }
}
