/*
 * Drives the site over HTTP as a browser would. Each Get or form action sends one request through
 * Send, which keeps the response, its final URL and its HTML. Every later call reads or posts back
 * that page, so a Get must come first. Fields rebuilds the page's form from its HTML, Name maps a
 * short control id to its posted name, and Element finds a rendered element for Text and Tag.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;

namespace LorvoNor.Tests;

/// <summary>A signed-in (or anonymous) browser of the site: keeps its cookies and posts forms back as a browser does.</summary>
public sealed class Browser
{
    private readonly HttpClient http;
    private readonly Uri baseUrl;
    private readonly bool followRedirects;

    public HttpResponseMessage Response { get; private set; }
    public Uri Url { get; private set; }
    public string Html { get; private set; }

    public Browser(string baseUrl, string login, string password, string language, bool followRedirects)
    {
        this.baseUrl = new Uri(baseUrl);
        this.followRedirects = followRedirects;
        // redirects are followed here, as a browser does, with the credentials (HttpClient would drop them)
        var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
        http = new HttpClient(handler) { Timeout = TimeSpan.FromMinutes(3) };
        // The credentials go on the default headers, so followed redirects send them too; a null
        // login gives an anonymous browser, which the site answers with 401.
        if (login != null)
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password)));
        if (language != null) http.DefaultRequestHeaders.AcceptLanguage.ParseAdd(language);
    }

    public Browser Get(string path)
    {
        return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(baseUrl, path)));
    }

    /// <summary>Clicks a submit button (by its id), with the form's fields changed as given (by id).</summary>
    public Browser Click(string buttonId, params (string id, string value)[] changes)
    {
        var fields = Fields(changes);
        // Only the clicked button joins the post, which tells the server which one fired; Fields
        // has already left the other buttons out.
        fields.Add((Name(buttonId), ButtonValue(buttonId)));
        return Post(fields);
    }

    /// <summary>Clicks an image button (by its full name).</summary>
    public Browser ClickImage(string name, params (string id, string value)[] changes)
    {
        var fields = Fields(changes);
        fields.Add((name + ".x", "5"));
        fields.Add((name + ".y", "5"));
        return Post(fields);
    }

    /// <summary>Posts back as __doPostBack(target, argument) does.</summary>
    public Browser PostBack(string target, string argument = "", params (string id, string value)[] changes)
    {
        var fields = Fields(changes);
        // Fields already collected the page's hidden event fields; dropping them makes each go
        // once, with the new values.
        fields.RemoveAll(f => f.name == "__EVENTTARGET" || f.name == "__EVENTARGUMENT");
        fields.Add(("__EVENTTARGET", target));
        fields.Add(("__EVENTARGUMENT", argument));
        return Post(fields);
    }

    /// <summary>The (name, argument) pairs of every __doPostBack call on the page.</summary>
    public List<(string target, string argument)> PostBacks()
    {
        // Decoding turns the encoded quotes of href attributes into the plain ones the pattern
        // expects.
        return Regex.Matches(WebUtility.HtmlDecode(Html), @"__doPostBack\('([^']*)','([^']*)'\)")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).ToList();
    }

    /// <summary>The text of the element whose id is this control id, or null.</summary>
    public string Text(string id)
    {
        var m = Element(id);
        // Null means no element with that id was rendered, which is how the tests see hidden
        // controls.
        return m == null ? null : Clean(m.Groups[3].Value);
    }

    /// <summary>The opening tag of the element whose id is this control id, or null.</summary>
    public string Tag(string id)
    {
        var m = Element(id);
        return m == null ? null : m.Groups[2].Value;
    }

    /// <summary>The value a form field of this id posts.</summary>
    public string Value(string id)
    {
        string name = Name(id);
        // First throws when the field posts nothing, such as an unchecked checkbox.
        return Fields().First(f => f.name == name).value;
    }

    /// <summary>The rows of a grid, each a list of its cells' text, header and footer included.</summary>
    public List<string[]> Rows(string gridId)
    {
        return RowsHtml(gridId)
            .Select(r => Regex.Matches(r, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline).Select(c => Clean(c.Groups[1].Value)).ToArray())
            .ToList();
    }

    /// <summary>The raw HTML of a grid's rows (for links and attributes), header and footer included.</summary>
    public List<string> RowsHtml(string gridId)
    {
        // The id may carry a client-id prefix ending in an underscore; with no such table the body
        // is empty, and so is the list.
        var table = Regex.Match(Html, "<table[^>]*id=\"(\\w+_)?" + gridId + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
        string body = Regex.Replace(table.Groups[2].Value, "<caption.*?</caption>", "", RegexOptions.Singleline);
        return Regex.Matches(body, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(r => r.Groups[1].Value).ToList();
    }

    private Match Element(string id)
    {
        // The content ends lazily at the first closing tag of the same name, so a nested element
        // of that name cuts it short, and an element with no closing tag never matches.
        var m = Regex.Match(Html, "<(\\w+)([^>]*\\bid=\"(?:\\w+_)?" + id + "\"[^>]*)>(.*?)</\\1>", RegexOptions.Singleline);
        return m.Success ? m : null;
    }

    private static string Clean(string html)
    {
        string text = Regex.Replace(html, "<br\\s*/?>", "\n");
        text = Regex.Replace(text, "<[^>]+>", "");
        // Decoding makes &nbsp; the character U+00A0, which then becomes a plain space:
        // a&nbsp;b<br/>c gives a b, a newline, then c.
        return WebUtility.HtmlDecode(text).Replace('\u00a0', ' ').Trim();
    }

    private string Name(string id)
    {
        // Matches a name ending in $id, as nested controls render, or the bare id; the first such
        // name on the page wins.
        var m = Regex.Match(Html, "name=\"([^\"]*\\$" + id + "|" + id + ")\"");
        if (!m.Success) throw new InvalidOperationException("no form field " + id);
        return m.Groups[1].Value;
    }

    private string ButtonValue(string id)
    {
        // With no input of that name both matches fail and the value is empty.
        var m = Regex.Match(Html, "<input[^>]*name=\"[^\"]*\\$" + id + "\"[^>]*>");
        var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
        return WebUtility.HtmlDecode(v.Groups[1].Value);
    }

    private List<(string name, string value)> Fields(params (string id, string value)[] changes)
    {
        var fields = new List<(string name, string value)>();
        // This follows what a browser posts: buttons never, checkboxes and radios only when
        // checked. A missing type counts as text and a missing value as empty.
        foreach (Match input in Regex.Matches(Html, "<input([^>]*)>"))
        {
            var a = Attributes(input.Groups[1].Value);
            string type = a.GetValueOrDefault("type", "text");
            if (!a.ContainsKey("name") || type is "submit" or "image" or "button" or "reset") continue;
            if ((type is "checkbox" or "radio") && !a.ContainsKey("checked")) continue;
            fields.Add((a["name"], a.GetValueOrDefault("value", "")));
        }
        foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, "<option([^>]*)>").Select(o => Attributes(o.Groups[1].Value)).ToList();
            // The selected option is posted, else the first; a select with no options posts
            // nothing.
            var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields.Add((Attributes(select.Groups[1].Value)["name"], chosen.GetValueOrDefault("value", "")));
        }
        foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            fields.Add((Attributes(area.Groups[1].Value)["name"], WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\r', '\n')));

        foreach (var (id, value) in changes)
        {
            // Each change replaces every pair of that name and goes last; an id the page lacks
            // throws in Name.
            string name = Name(id);
            fields.RemoveAll(f => f.name == name);
            fields.Add((name, value));
        }
        return fields;
    }

    private static Dictionary<string, string> Attributes(string tag)
    {
        // Keys are lowercased, a repeated attribute keeps its first value, and a bare attribute
        // such as checked maps to an empty string.
        return Regex.Matches(tag, "([\\w:-]+)(?:=\"([^\"]*)\")?")
            .GroupBy(m => m.Groups[1].Value.ToLowerInvariant())
            .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
    }

    private Browser Post(List<(string name, string value)> fields)
    {
        // The first form with an action is the target, resolved against the current page URL; with
        // none, the post goes back to that URL.
        var action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
        var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, WebUtility.HtmlDecode(action)))
        {
            Content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.name, f.value)))
        };
        return Send(request);
    }

    private Browser Send(HttpRequestMessage request)
    {
        Response = http.Send(request);
        Url = Response.RequestMessage.RequestUri;
        Html = Response.Content.ReadAsStringAsync().Result;
        // When following is on, a redirect is followed with a GET whatever the earlier method;
        // when off, Response and Html stay those of the redirect itself.
        if (followRedirects && Response.Headers.Location != null)
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, Response.Headers.Location)));
        return this;
    }
}
