/*
 * Starts the site once for every test class in the site collection and stops it afterwards. The
 * constructor finds the folder holding start.sh, takes a free local port, runs the script with
 * that port and waits until Default.aspx answers. Browser then hands out browsers pointed at that
 * URL, with en-US as the default language, and Dispose ends the whole process tree.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace LorvoNor.Tests;

/// <summary>Starts the site with README's start command on a free port, and stops what it started.</summary>
public sealed class SiteFixture : IDisposable
{
    /// <summary>
    /// Ids of the seeded groups and clients, posted as dropdown values.
    /// </summary>
    public const string Office = "{0C2E9B7A-5D31-4F60-8E2A-00000000000A}";
    public const string Branch = "{0C2E9B7A-5D31-4F60-8E2A-00000000000B}";
    public const string Petrov = "{6F1C2A10-0B1D-4C3E-9A51-000000000001}";
    public const string Sidorova = "{6F1C2A10-0B1D-4C3E-9A51-000000000002}";
    public const string Kuznetsov = "{6F1C2A10-0B1D-4C3E-9A51-000000000003}";

    public readonly string Root;
    public readonly string BaseUrl;
    private readonly Process site;

    public SiteFixture()
    {
        // Walks up from the test output; if no folder holds start.sh, the path turns null and
        // Path.Combine throws.
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "start.sh"))) Root = Path.GetDirectoryName(Root);

        // Port 0 lets the system pick a free port, which is read and then released for the site.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUrl = $"http://127.0.0.1:{port}/lorvonor/";

        var start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = port.ToString();
        site = Process.Start(start);
        // Both streams are read and discarded, so a full pipe never stalls the site.
        site.OutputDataReceived += (_, _) => { };
        site.ErrorDataReceived += (_, _) => { };
        site.BeginOutputReadLine();
        site.BeginErrorReadLine();

        // The first request compiles the site: allow it a few minutes
        using var http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
        var deadline = DateTime.Now.AddMinutes(4);
        while (true)
        {
            try
            {
                var status = http.GetAsync(BaseUrl + "Default.aspx").Result.StatusCode;
                // An anonymous request gets 401 once the site is up; any other status keeps the
                // loop polling.
                if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.OK) break;
            }
            catch (AggregateException) when (DateTime.Now < deadline && !site.HasExited) { }
            if (DateTime.Now > deadline || site.HasExited) throw new InvalidOperationException("the site did not start");
            Thread.Sleep(500);
        }
    }

    public Browser Browser(string login = null, string password = null, string language = null, bool followRedirects = true)
    {
        return new Browser(BaseUrl, login, password, language ?? "en-US", followRedirects);
    }

    public void Dispose()
    {
        site.Kill(entireProcessTree: true);
        site.WaitForExit();
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }
