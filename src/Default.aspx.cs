/*
 * When the page loads, it runs a fixed smoke test of a dealer web service and writes each step
 * into labels on the page. It reads the login name and password from appSettings, logs in through
 * the main Service proxy, then gives the StockEnq and ProductEnq proxies the same CookieContainer
 * so they carry the login session cookie. It runs hard-coded stock and product queries, prints the
 * results, and finally logs out. The lblMessage label collects a timestamped trace of each step.
 * If a call throws after a successful login, the catch block still attempts a logout.
 */
using System;
using System.Configuration;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TestDealerService.WSService;
using TestDealerService.WSProductEnq;
using TestDealerService.WSStockEnq;
namespace TestDealerService
{
   public class _Default : System.Web.UI.Page 
   {
       /// <summary>
       /// ASP.NET binds these protected fields to the server controls that have matching IDs. Their
       /// Text values are written as raw HTML, which is why the strings built below contain
       /// &lt;br/&gt; tags.
       /// </summary>
       protected HtmlForm form1;
       protected Label lblMessage;
       protected Label lblStockEnq;
       protected Label lblStockItem;
       protected Label lblByBrand;
       protected Label lblStockItemEngNewByDate;
       protected Label lblStockItemEngUpdatedByDate;
       protected Label lblProductByCode;
       protected HyperLink hlGenDoc;
       protected Label lblLoggedOut;
       /// <summary>
       /// Runs the whole test in one linear pass. The order matters: login, then copy the session
       /// cookie, then the stock and product calls, then logout. Each enquiry proxy depends on the
       /// cookie that the login response left in the shared container.
       /// </summary>
       protected void Page_Load(object sender, EventArgs e)
       {
           // Declared outside the try block so that the catch block can still reach the proxy to
           // log out.
           Service wss = null;
           bool loggedIn = false; // true from a successful LogIn until the logout starts
           try
           {

               lblMessage.Text += "Dealer Test Web Services Started at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // GetValue returns null when the key is missing from appSettings, and that null is
               // passed straight to LogIn.
               string username = GetValue("pinUN");
               string pwd = GetValue("pinPW");


               lblMessage.Text += "Set Connection: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // Set up connection
               wss = new Service(); // main service proxy
               
               // This single container is shared by all three proxies, so a cookie set by the
               // login response is sent again on the later stock and product requests.
               CookieContainer cntr = new CookieContainer();
               // The empty cookie and collection here are only initial values; both variables are
               // reassigned after login.
               Cookie c = new Cookie();
               System.Net.CookieCollection cc = new System.Net.CookieCollection();
               // Once a container is attached, the proxy stores the cookies it receives from
               // responses. Without it, the session from LogIn would be lost after that call.
               wss.CookieContainer = cntr;
               
               lblMessage.Text += "Finished With Connection: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               // Login

               lblMessage.Text += "Starting Login " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               // On a false result the method returns straight away. No logout is needed because
               // no session was opened, and the labels that would have shown the query results are
               // left unset.
               if (wss.LogIn(username, pwd))
               {
                   lblMessage.Text += "Login Successful<br />";
                   loggedIn = true;
               }
               else
               {
                   lblMessage.Text += "Login Failed<br />";
                   return;
               }

               lblMessage.Text += "Login Completed " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               // Takes the cookies that apply to the service URL and keeps the one called
               // "CookieName" in Session. The indexer yields null when no cookie has that name,
               // which is why the reads below check for null.
               cc = wss.CookieContainer.GetCookies(new System.Uri(wss.Url));
               Session["sessioncookie"] = cc["CookieName"];


               lblMessage.Text += String.Format("Logged in : {0}<br />", wss.IsLoggedIn().ToString());


               // Stock Enq Testing
               lblMessage.Text += "Get Stock WS " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               WSStockEnq.StockEnq stockEnq = new WSStockEnq.StockEnq();

               // Reuses the login container; adding the stored session cookie on top of it makes
               // sure that cookie is present for this proxy's requests.
               stockEnq.CookieContainer = cntr;
               c = (System.Net.Cookie)Session["sessioncookie"];
               if (c != null)
               {
                   stockEnq.CookieContainer.Add(c);
               }

               lblMessage.Text += "All Cred Set " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               lblMessage.Text += "Check Stock Credentials " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";


               // HelloWorld serves as a cheap round trip that confirms the stock service can be
               // reached before the real queries run.
               lblStockEnq.Text = stockEnq.HelloWorld(); // test connection

               lblMessage.Text += "End Stock Credential Check " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";


               // Test StockItemEnqByCode
               lblMessage.Text += "Call StockItemEnqByCode: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               lblStockItem.Text = "Calling StockItemEnqByCode('KLV-40BX400')<br/>";
               StockItem si = stockEnq.StockItemEnqByCode("KLV-40BX400");
               // A code that is not found is reported through the item's IsNull flag rather than
               // by an exception.
               if (!si.IsNull)
               {
                   lblStockItem.Text +=
                       String.Format("Code: {0} Price: {1} Quantity Available: {2} Active: {3}", si.Code, si.Price,
                                     si.Availability, si.Active);
               }
               else
               {
                   lblStockItem.Text += "Stock Item Code Invalid";
               }

               lblMessage.Text += "End StockItemEnqByCode: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/><br/>";


               // Call StockItemEnqByBrandname
               lblMessage.Text += "Start StockItemEnqByBrandname: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               StockItem[] sia = stockEnq.StockItemEnqByBrandName("Asonic");
               lblByBrand.Text = "Calling wss.StockItemEnqByBrandName('Asonic')<br/>";
               // An empty array means no matches, and "No Items" is shown in place of a list.
               if (sia.Length > 0)
               {
                   lblByBrand.Text += "Search By Brand Name<br/>";

                   foreach (StockItem s in sia)
                   {
                       lblByBrand.Text += String.Format("Code: {0} IsNull: {1} Price: {2} Quantity Available: {3} Active: {4}<br/>", s.Code, s.IsNull, s.Price, s.Availability, s.Active);
                   }
               }
               else
               {
                   lblByBrand.Text += "No Items";
               }
               lblMessage.Text += "End StockItemEnqByBrandName: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/><br/>";

               // Call StockItemEnqNewByDate
               lblMessage.Text += "Start StockItemEngNewByDate: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // The cutoff is three calendar months before now. AddMonths clamps the day to the
               // end of the target month, so on 31 May it gives 28 February, or 29 February in a
               // leap year.
               sia = stockEnq.StockItemEnqNewByDate(DateTime.Now.AddMonths(-3));
               lblStockItemEngNewByDate.Text = "Calling wss.StockItemEnqNewByDate(DateTime.Now.AddMonths(-3))<br/>";
               if (sia.Length > 0)
               {
                   // DateTime.Now is read again here, so the cutoff shown can be a few
                   // milliseconds later than the one sent in the request.
                   lblStockItemEngNewByDate.Text += "New since " + DateTime.Now.AddMonths(-3) + "<br/>";

                   foreach (StockItem s in sia)
                   {
                       lblStockItemEngNewByDate.Text += String.Format("Code: {0} IsNull: {1} Price: {2} Quantity Available: {3} Active: {4}<br/>", s.Code, s.IsNull, s.Price, s.Availability, s.Active);
                   }
               }
               else
               {
                   lblStockItemEngNewByDate.Text += "No Items";
               }
               lblMessage.Text += "End StockItemEngNewByDate: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/><br/>";


               // Call StockItemEnqUpdatedByDate
               lblMessage.Text += "Start StockItemEngUpdatedByDate: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // This cutoff is computed separately from the new-items query, so the two calls can
               // use slightly different instants.
               sia = stockEnq.StockItemEnqUpdatedByDate(DateTime.Now.AddMonths(-3));
               lblStockItemEngUpdatedByDate.Text = "Calling wss.StockItemEnqUpdatedByDate(DateTime.Now.AddMonths(-3))<br/>";
               if (sia.Length > 0)
               {
                   lblStockItemEngUpdatedByDate.Text += "Updated since " + DateTime.Now.AddMonths(-3) + "<br/>";
                   foreach (StockItem s in sia)
                   {
                       lblStockItemEngUpdatedByDate.Text += String.Format("Code: {0} IsNull: {1} Price: {2} Quantity Available: {3} Active: {4}<br/>", s.Code, s.IsNull, s.Price, s.Availability, s.Active);
                   }
               }
               else
               {
                   lblStockItemEngUpdatedByDate.Text += "No Items";
               }
               lblMessage.Text += "End StockItemEngUpdatedByDate: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/><br/>";



               // ProductEnq

               lblMessage.Text += "Set Credentials for Product Eng: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // The product proxy gets the same shared container and session cookie as the stock
               // proxy, so it runs under the same login.
               WSProductEnq.ProductEnq prod = new ProductEnq();
               
               prod.CookieContainer = cntr;
               c = (System.Net.Cookie)Session["sessioncookie"];
               if(c!=null)
               {
                prod.CookieContainer.Add(c);
               }
               lblMessage.Text += "End Set Credentials for Product Eng: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               lblMessage.Text += "Start ProductEnqByCode: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               lblProductByCode.Text = "Search By Code : DWL-2100AP" + "<br/>";
               Product product = prod.ProductEnqByCode("DWL-2100AP");
               if (!product.IsNull)
               {
                   lblProductByCode.Text += String.Format(
                       "Code: {0}<br />Name: {1}<br />Brand: {2}<br />Description: {3}<br />Specs: {4}<br />Image URL: {5}",
                       product.Code, product.Name, product.BrandName, product.ShortDescription, product.FullDescription,
                       product.ImageURL);
                   // Stock details can be missing in two ways, a null StockInfo or one flagged
                   // IsNull; both show "Unknown" for price and quantity.
                   if (product.StockInfo != null && !product.StockInfo.IsNull)
                   {
                       lblProductByCode.Text += String.Format("<br />Price: {0}<br />Quantity Available: {1}",
                                                              product.StockInfo.Price, product.StockInfo.Availability);
                   }
                   else
                   {
                       lblProductByCode.Text += "<br />Price: Unknown <br />Quantity Available: Unknown<br/>";
                   }
               }
               else
               {
                   lblProductByCode.Text += "Product Code Invalid" + "<br />";
               }
               lblMessage.Text += "End ProductEnqByCode: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";


               // LogOut
               lblMessage.Text += "Start logout: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";
               // The flag is cleared before LogOut, so a LogOut that throws is reported in the
               // catch block without a second logout attempt.
               loggedIn = false;
               wss.LogOut();
               // Asking IsLoggedIn after logout confirms that the server-side session really
               // ended, which should show False.
               lblLoggedOut.Text = String.Format("Logged in : {0}<br />", wss.IsLoggedIn().ToString());
               lblMessage.Text += "End Logout: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>";

               lblMessage.Text += "Application Closing: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "<br/>"; 
           }
           catch (Exception ex)
           {
               // ToString includes the exception type, message and stack trace, all appended to
               // the visible trace.
               lblMessage.Text += ex.ToString();
               // A call that throws after a successful login still logs out, so the remote
               // session does not stay open.
               if (loggedIn)
               {
                   // The inner try keeps a failed logout from escaping Page_Load; that second
                   // error is appended after the first one.
                   try
                   {
                       wss.LogOut();
                   }
                   catch (Exception logOutEx)
                   {
                       lblMessage.Text += logOutEx.ToString();
                   }
               }
           }
       }

        /// <summary>
        /// Returns the appSettings value for the key, or null when the key is absent.
        /// </summary>
        static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
