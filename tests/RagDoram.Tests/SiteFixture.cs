using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace RagDoram.Tests
{
    /// <summary>
    /// Starts the stand-in game site (stubs/GnjoySite) on a free loopback port and makes it the
    /// HTTP proxy of this process, so the program's fixed site addresses are answered by it.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        private readonly WebApplication site;

        public SiteFixture()
        {
            site = GnjoySite.SiteServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            site.StartAsync().GetAwaiter().GetResult();
            WebRequest.DefaultWebProxy = new WebProxy(site.Urls.First());
        }

        public void Dispose()
        {
            site.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
