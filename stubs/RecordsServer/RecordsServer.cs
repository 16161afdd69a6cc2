// Stand-in for the school records server's web API: serves a small school from the data files over HTTPS
// on localhost, with a self-signed certificate made at start.
//   POST .../xml.ashx?apiKey=KEY   the school document; filters come as the raw XML body or as the form
//                                  field "filters", and RewardsAndConduct/Records keeps only the records
//                                  dated within the Records filter's StartDate..EndDate.
//   GET  .../handler.ashx?username=U&password=P   the parents extract.
// Command line: --Port 8443 --ApiKey ... --Username ... --Password ... --SchoolFile ... --ParentsFile ... --CertFile ...
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace RecordsServer
{
    public class Options
    {
        public int Port { get; set; } = 8443;
        public string ApiKey { get; set; } = "stand-in-api-key";
        public string Username { get; set; } = "extract";
        public string Password { get; set; } = "stand-in-password";
        public string SchoolFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "data", "school.xml");
        public string ParentsFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "data", "parents.xml");
        public string CertFile { get; set; } = Path.Combine("stubs", "RecordsServer", "cert.pem");
    }

    /// <summary>
    /// A started server: stop it with App.StopAsync(); trust Certificate to reach it on Port.
    /// </summary>
    public record Running(WebApplication App, X509Certificate2 Certificate, int Port);

    public static class Server
    {
        public static void Main(string[] args)
        {
            Options options = new ConfigurationBuilder().AddCommandLine(args).Build().Get<Options>() ?? new Options();
            Running running = Start(options);
            Console.WriteLine("Records server stand-in on https://localhost:" + running.Port + ", certificate in " + options.CertFile);
            running.App.WaitForShutdown();
        }

        /// <summary>
        /// Starts the server on options.Port (0 picks a free port) and writes its certificate as PEM to
        /// options.CertFile.
        /// </summary>
        public static Running Start(Options options)
        {
            X509Certificate2 certificate = MakeCertificate();
            File.WriteAllText(options.CertFile, certificate.ExportCertificatePem());

            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, options.Port, listen => listen.UseHttps(certificate)));
            WebApplication app = builder.Build();
            app.Run(context => Answer(context, options));
            app.Start();
            return new Running(app, certificate, new Uri(app.Urls.First()).Port);
        }

        private static async Task Answer(HttpContext context, Options options)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            if (request.Method == "POST" && request.Path.Value.EndsWith("/xml.ashx"))
            {
                if (request.Query["apiKey"] != options.ApiKey)
                {
                    response.StatusCode = 401;
                    return;
                }
                string filters = request.HasFormContentType ? (await request.ReadFormAsync())["filters"].ToString() : await new StreamReader(request.Body).ReadToEndAsync();
                response.ContentType = "text/xml";
                await response.WriteAsync(SchoolDocument(options.SchoolFile, filters).OuterXml);
            }
            else if (request.Method == "GET" && request.Path.Value.EndsWith("/handler.ashx"))
            {
                if (request.Query["username"] != options.Username || request.Query["password"] != options.Password)
                {
                    response.StatusCode = 401;
                    return;
                }
                response.ContentType = "text/xml";
                await response.SendFileAsync(options.ParentsFile);
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The stored school document, with only the conduct records dated within the posted range.
        /// </summary>
        private static XmlDocument SchoolDocument(string file, string filters)
        {
            XmlDocument range = new XmlDocument();
            range.LoadXml(filters);
            XmlElement recordsFilter = (XmlElement)range.SelectSingleNode("/Filters/RewardsAndConduct/Records");
            DateTime from = FilterDate(recordsFilter.GetAttribute("StartDate"));
            DateTime to = FilterDate(recordsFilter.GetAttribute("EndDate"));

            XmlDocument document = new XmlDocument();
            document.Load(file);
            foreach (XmlNode record in document.SelectNodes("/iSAMS/RewardsAndConduct/Records/Record"))
            {
                DateTime date = DateTime.Parse(record["Date"].InnerText, CultureInfo.InvariantCulture).Date;
                if (date < from || date > to)
                {
                    record.ParentNode.RemoveChild(record);
                }
            }
            return document;
        }

        /// <summary>
        /// Filter dates come as 2012-01-01 or as 2014-3-5.
        /// </summary>
        private static DateTime FilterDate(string text)
        {
            return DateTime.ParseExact(text, "yyyy-M-d", CultureInfo.InvariantCulture);
        }

        private static X509Certificate2 MakeCertificate()
        {
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        }
    }
}
