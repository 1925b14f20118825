/*
 * Calls the stock enquiry web service through a typed proxy whose address comes from app settings
 * when it is constructed. Each method passes its argument, if it has one, by position through
 * Invoke and casts element zero of the reply. A code lookup yields a single StockItem, while brand
 * and date queries yield arrays. StockItem is the record these calls return and is also embedded
 * in the product enquiry's Product.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace TestDealerService.WSStockEnq
{
    /// <summary>
    /// Client proxy of the dealer's stock enquiry service.
    /// </summary>
    [WebServiceBinding(Name = "StockEnqSoap", Namespace = "http://tempuri.org/")]
    public class StockEnq : SoapHttpClientProtocol
    {
        public StockEnq()
        {
            Url = ConfigurationManager.AppSettings["WSStockEnq.StockEnq"];
        }

        [SoapDocumentMethod("http://tempuri.org/HelloWorld")]
        public string HelloWorld()
        {
            // HelloWorld takes no arguments, so an empty argument array is passed.
            return (string)Invoke("HelloWorld", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/StockItemEnqByCode")]
        public StockItem StockItemEnqByCode(string code)
        {
            return (StockItem)Invoke("StockItemEnqByCode", new object[] { code })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/StockItemEnqByBrandName")]
        public StockItem[] StockItemEnqByBrandName(string brandName)
        {
            return (StockItem[])Invoke("StockItemEnqByBrandName", new object[] { brandName })[0];
        }

        /// <summary>
        /// The new and updated queries share one signature and differ only in the SOAP action and
        /// method name they send.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/StockItemEnqNewByDate")]
        public StockItem[] StockItemEnqNewByDate(DateTime date)
        {
            return (StockItem[])Invoke("StockItemEnqNewByDate", new object[] { date })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/StockItemEnqUpdatedByDate")]
        public StockItem[] StockItemEnqUpdatedByDate(DateTime date)
        {
            return (StockItem[])Invoke("StockItemEnqUpdatedByDate", new object[] { date })[0];
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class StockItem
    {
        public string Code;
        public decimal Price;
        public int Availability;
        public bool Active;
        public bool IsNull;
    }
}
