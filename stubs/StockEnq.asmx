<%@ WebService Language="C#" Class="StockEnq" %>
// Stand-in for the dealer's stock enquiry service: answers from the data file, for a logged-in session only.
using System;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class StockEnq : WebService
{
    [WebMethod(EnableSession = true)]
    public string HelloWorld()
    {
        return "Hello " + DealerData.User();
    }

    [WebMethod(EnableSession = true)]
    public StockItem StockItemEnqByCode(string code)
    {
        StockItem[] found = DealerData.Stock(p => p.GetAttribute("code") == code);
        return found.Length > 0 ? found[0] : new StockItem { IsNull = true };
    }

    [WebMethod(EnableSession = true)]
    public StockItem[] StockItemEnqByBrandName(string brandName)
    {
        return DealerData.Stock(p => p.GetAttribute("brand") == brandName);
    }

    [WebMethod(EnableSession = true)]
    public StockItem[] StockItemEnqNewByDate(DateTime date)
    {
        return DealerData.Stock(p => DealerData.Since(p, "added", date));
    }

    [WebMethod(EnableSession = true)]
    public StockItem[] StockItemEnqUpdatedByDate(DateTime date)
    {
        return DealerData.Stock(p => DealerData.Since(p, "updated", date));
    }
}
