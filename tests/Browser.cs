/*
 * Gets pages over HTTP and posts their forms back the way a browser would, turning each response
 * into a Page that holds its final address, status, raw bytes, UTF-8 text and, for HTML, a parsed
 * AngleSharp document. A Browser instance keeps one cookie container across all its requests, so a
 * Login followed by Get and Post calls runs within one session. Post can only follow a call that
 * returned an HTML page, because it rebuilds the request from that page's first form. Post and
 * PostBack both end in Send, which fills the Page.
 */
using System.Net;
using System.Net.Http.Headers;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;

// The tests share one running suite and one database, and some change web.config: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>A page as the browser got it: final address, status, text and parsed document.</summary>
public class Page
{
    /// <summary>
    /// Address the response finally came from, after any redirects the handler followed; Post
    /// resolves form actions against it.
    /// </summary>
    public Uri Url;
    public HttpStatusCode Status;
    public string Html;
    public byte[] Bytes;
    public string ContentType;
    /// <summary>
    /// Null when the response's media type does not contain "html", so Value and Post need an HTML
    /// response, while Text falls back to Html.
    /// </summary>
    public IDocument Doc;

    public string Text => Doc?.Body?.TextContent ?? Html;
    /// <summary>
    /// Null when no element has the id or the element has no value attribute.
    /// </summary>
    public string Value(string id) => Doc.GetElementById(id)?.GetAttribute("value");
}

/// <summary>GETs pages and posts their forms back (hidden fields, viewstate, the button's name), keeping cookies.</summary>
public class Browser
{
    /// <summary>
    /// Base address that every path is appended to; set SUITE_URL to run the tests against another
    /// host.
    /// </summary>
    public static readonly string Root = Environment.GetEnvironmentVariable("SUITE_URL") ?? "http://127.0.0.1:8080";
    public readonly CookieContainer Cookies = new CookieContainer();
    readonly HttpClient http;

    public Browser()
    {
        // Cookies set by one response go back on every later request of this instance, which keeps
        // a login alive; each new Browser starts with no session.
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>Logs in on an app's login page (admin / 123456 unless told) and returns the page it was sent on to.</summary>
    public async Task<Page> Login(string loginPath, string user = "admin", string password = "123456")
    {
        var page = await Get(loginPath);
        // The credentials are laid over the fields the GET returned, so the login form's hidden
        // state goes back with them.
        return await Post(page, "Button1", new Dictionary<string, string> { ["txt_username"] = user, ["txt_pwd"] = password });
    }

    public Task<Page> Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, Root + path));

    /// <summary>Posts the page's first form with its current fields, the given values over them, and the button pressed.</summary>
    public Task<Page> Post(Page page, string button, Dictionary<string, string> values = null, Dictionary<string, (string name, byte[] data)> files = null)
    {
        // Only the first form in the document is posted; a page without a form throws.
        var form = page.Doc.Forms.FirstOrDefault() ?? throw new InvalidOperationException("no form on " + page.Url);
        var fields = new List<KeyValuePair<string, string>>();
        foreach (var e in form.Elements)
        {
            var name = e.GetAttribute("name");
            // Unnamed and disabled controls are left out, as a browser leaves them out of a
            // submission.
            if (string.IsNullOrEmpty(name) || e.HasAttribute("disabled")) continue;
            var type = (e.GetAttribute("type") ?? "").ToLower();
            if (e.LocalName == "input")
            {
                // Buttons are never sent here, only the pressed one added below; file inputs are
                // sent only through the files argument.
                if (type == "submit" || type == "button" || type == "image" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !e.HasAttribute("checked")) continue;
                // A checked checkbox without a value attribute goes as "on"; any other input
                // without one goes as an empty string.
                fields.Add(new(name, e.GetAttribute("value") ?? (type == "checkbox" ? "on" : "")));
            }
            else if (e.LocalName == "select")
            {
                // Without a selected option the first option is sent; an option with no value
                // attribute sends its text.
                var opt = e.QuerySelector("option[selected]") ?? e.QuerySelector("option");
                if (opt != null) fields.Add(new(name, opt.GetAttribute("value") ?? opt.TextContent));
            }
            else if (e.LocalName == "textarea") fields.Add(new(name, e.TextContent));
        }
        if (values != null)
            foreach (var kv in values)
            {
                // Every field with that name is dropped first, so a given value replaces all of
                // them, and a null value only removes the field.
                fields.RemoveAll(f => f.Key == kv.Key);
                if (kv.Value != null) fields.Add(kv);
            }
        if (button != null)
        {
            // The button is looked up by name or id; if found, its name and value are sent,
            // otherwise the given string goes as the name with an empty value.
            var b = form.Elements.FirstOrDefault(e => e.GetAttribute("name") == button || e.Id == button);
            fields.Add(new(b?.GetAttribute("name") ?? button, b?.GetAttribute("value") ?? ""));
        }
        var action = form.GetAttribute("action");
        // An empty action posts back to the page's own path and query; a relative action resolves
        // against the page's address.
        var url = new Uri(page.Url, string.IsNullOrEmpty(action) ? page.Url.PathAndQuery : WebUtility.HtmlDecode(action));
        HttpContent content;
        if (files == null) content = new FormUrlEncodedContent(fields);
        else
        {
            // With files the post becomes multipart: each field as a text part, each file as an
            // octet-stream part named by its dictionary key and carrying the given file name.
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.Value.data);
                part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                multi.Add(part, f.Key, f.Value.name);
            }
            content = multi;
        }
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
    }

    /// <summary>Posts a link button's postback (__doPostBack) back to the page.</summary>
    public Task<Page> PostBack(Page page, string target, string argument = "") =>
        Post(page, null, new Dictionary<string, string> { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument });

    public async Task<Page> Send(HttpRequestMessage req)
    {
        using var res = await http.SendAsync(req);
        // RequestMessage.RequestUri is the last request sent, so after a redirect Url holds the
        // target and not the posted address.
        var page = new Page { Url = res.RequestMessage.RequestUri, Status = res.StatusCode, Bytes = await res.Content.ReadAsByteArrayAsync() };
        page.ContentType = res.Content.Headers.ContentType?.MediaType ?? "";
        // The body is decoded as UTF-8 whatever charset the response declares.
        page.Html = System.Text.Encoding.UTF8.GetString(page.Bytes);
        if (page.ContentType.Contains("html")) page.Doc = new HtmlParser().ParseDocument(page.Html);
        return page;
    }
}
