// Stand-in for the dealer's services: the types they answer with, and the data file they read.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;
using System.Web.Services.Protocols;
using System.Xml;

public class StockItem
{
    public string Code;
    public decimal Price;
    public int Availability;
    public bool Active;
    public bool IsNull;
}

public class Product
{
    public string Code;
    public string Name;
    public string BrandName;
    public string ShortDescription;
    public string FullDescription;
    public string ImageURL;
    public StockItem StockInfo;
    public bool IsNull;
}

public static class DealerData
{
    /// <summary>
    /// Reads the data file on each call, from DEALER_DATA when that is set, else from App_Data.
    /// </summary>
    public static XmlDocument Load()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Environment.GetEnvironmentVariable("DEALER_DATA") ?? HostingEnvironment.MapPath("~/App_Data/dealer.xml"));
        return doc;
    }

    /// <summary>
    /// The user logged in on this session; a SOAP fault when there is none.
    /// </summary>
    public static string User()
    {
        string user = (string)HttpContext.Current.Session["user"];
        if (user == null)
        {
            throw new SoapException("Not logged in", SoapException.ClientFaultCode);
        }
        return user;
    }

    /// <summary>
    /// The stock of each product that has a stock record and matches.
    /// </summary>
    public static StockItem[] Stock(Predicate<XmlElement> match)
    {
        User();
        List<StockItem> items = new List<StockItem>();
        foreach (XmlElement p in Load().SelectNodes("/dealer/product[@price]"))
        {
            if (match(p))
            {
                items.Add(ToStockItem(p));
            }
        }
        return items.ToArray();
    }

    public static StockItem ToStockItem(XmlElement p)
    {
        StockItem s = new StockItem();
        s.Code = p.GetAttribute("code");
        s.Price = XmlConvert.ToDecimal(p.GetAttribute("price"));
        s.Availability = XmlConvert.ToInt32(p.GetAttribute("availability"));
        s.Active = XmlConvert.ToBoolean(p.GetAttribute("active"));
        return s;
    }

    /// <summary>
    /// Whether the product's date attribute (added or updated) is on or after the date.
    /// </summary>
    public static bool Since(XmlElement p, string attribute, DateTime date)
    {
        return DateTime.Parse(p.GetAttribute(attribute)) >= date.Date;
    }
}
