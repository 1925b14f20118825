/*
 * Calls the product enquiry web service through a typed proxy. The constructor takes the service
 * address from app settings. ProductEnqByCode sends one product code and casts the reply to a
 * Product, whose StockInfo reuses the stock enquiry proxy's StockItem type.
 */
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using TestDealerService.WSStockEnq;
namespace TestDealerService.WSProductEnq
{
    /// <summary>
    /// Client proxy of the dealer's product enquiry service.
    /// </summary>
    [WebServiceBinding(Name = "ProductEnqSoap", Namespace = "http://tempuri.org/")]
    public class ProductEnq : SoapHttpClientProtocol
    {
        public ProductEnq()
        {
            Url = ConfigurationManager.AppSettings["WSProductEnq.ProductEnq"];
        }

        [SoapDocumentMethod("http://tempuri.org/ProductEnqByCode")]
        public Product ProductEnqByCode(string code)
        {
            // Invoke returns the reply's values as an object array, and element zero is the
            // method's return value.
            return (Product)Invoke("ProductEnqByCode", new object[] { code })[0];
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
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
}
