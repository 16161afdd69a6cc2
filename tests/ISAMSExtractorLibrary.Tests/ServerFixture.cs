using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using FrogExtractorLibrary.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ISAMSExtractorLibrary.Tests
{
    /// <summary>
    /// Starts the records server stand-in in-process on a free port and trusts its certificate alone.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string ApiKey = "stand-in-api-key";

        /// <summary>
        /// Holds characters that a query string reserves.
        /// </summary>
        private const string Password = "stand in&pass+word";

        private readonly RecordsServer.Running server;

        public ServerFixture()
        {
            server = RecordsServer.Server.Start(new RecordsServer.Options { Port = 0, Password = Password, CertFile = Path.GetTempFileName() });
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                certificate != null && certificate.GetCertHashString() == server.Certificate.GetCertHashString();
            School = NewSchool(ApiKey);
        }

        /// <summary>
        /// The school the tests share, so the client fetches its document once.
        /// </summary>
        public School School { get; }

        /// <summary>
        /// A school with a new Guid, which makes the client fetch afresh.
        /// </summary>
        public School NewSchool(string baseKey, string url = null)
        {
            return new School
            {
                Guid = Guid.NewGuid(),
                LACode = "123",
                SchoolCode = "4567",
                CustomSettings = new Dictionary<string, string>
                {
                    { "Url", url ?? "localhost:" + server.Port },
                    { "BaseKey", baseKey },
                    { "Username", "extract" },
                    { "Password", Password }
                }
            };
        }

        public void Dispose()
        {
            server.App.StopAsync().Wait();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
