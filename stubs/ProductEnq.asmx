<%@ WebService Language="C#" Class="ProductEnq" %>
// Stand-in for the dealer's product enquiry service: answers from the data file, for a logged-in session only.
using System.Web.Services;
using System.Xml;

[WebService(Namespace = "http://tempuri.org/")]
public class ProductEnq : WebService
{
    [WebMethod(EnableSession = true)]
    public Product ProductEnqByCode(string code)
    {
        DealerData.User();
        foreach (XmlElement p in DealerData.Load().SelectNodes("/dealer/product"))
        {
            if (p.GetAttribute("code") == code)
            {
                Product product = new Product();
                product.Code = code;
                product.Name = p.GetAttribute("name");
                product.BrandName = p.GetAttribute("brand");
                product.ShortDescription = p.GetAttribute("short");
                product.FullDescription = p.GetAttribute("full");
                product.ImageURL = p.GetAttribute("image");
                product.StockInfo = p.HasAttribute("price") ? DealerData.ToStockItem(p) : null;
                return product;
            }
        }
        return new Product { IsNull = true };
    }
}
