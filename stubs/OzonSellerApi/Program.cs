// Stand-in for the Ozon seller API: serves POST /v3/product/info/list on 127.0.0.1 from
// sellers.json beside the program. Usage: OzonSellerApi.exe <port>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OzonSellerApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sellers.json");
            JArray sellers = (JArray)JObject.Parse(File.ReadAllText(dataPath))["sellers"];

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{int.Parse(args[0])}/");
            listener.Start();
            Console.WriteLine($"Seller API stand-in listening on {listener.Prefixes.First()}");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { Answer(context, sellers); }
                catch (Exception ex) { Console.WriteLine($"Request failed: {ex.Message}"); }
            }
        }

        private static void Answer(HttpListenerContext context, JArray sellers)
        {
            HttpListenerRequest request = context.Request;
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/v3/product/info/list")
            {
                Reply(context, HttpStatusCode.NotFound, new JObject { ["message"] = "Not found" });
                return;
            }

            JToken seller = sellers.FirstOrDefault(s =>
                (string)s["client_id"] == request.Headers["Client-Id"] && (string)s["api_key"] == request.Headers["Api-Key"]);
            if (seller == null)
            {
                Reply(context, HttpStatusCode.Unauthorized, new JObject { ["message"] = "Client-Id or Api-Key is invalid" });
                return;
            }

            JToken offerIds;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                try { offerIds = JObject.Parse(reader.ReadToEnd())["offer_id"]; }
                catch (JsonReaderException) { offerIds = null; }
            }
            if (!(offerIds is JArray wanted))
            {
                Reply(context, HttpStatusCode.BadRequest, new JObject { ["message"] = "offer_id must be a list" });
                return;
            }

            // Only the offer_id list is read from the request body, and a product is matched on
            // its exact offer_id string; the product_id and sku filters that the real endpoint
            // also accepts are ignored here.
            var items = seller["products"].Where(p => wanted.Any(id => (string)id == (string)p["offer_id"]));
            Reply(context, HttpStatusCode.OK, new JObject { ["items"] = new JArray(items) });
        }

        private static void Reply(HttpListenerContext context, HttpStatusCode status, JObject body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
