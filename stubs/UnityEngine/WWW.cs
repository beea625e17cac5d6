// Stand-in for Unity's WWW, WWWForm and AssetBundle. A local path or file:// url is read from disk;
// an http url is sent, GET or a form POST, through the proxy that WWW_PROXY names (so that the app's
// server can be a stand-in on this machine), and is done once the answer is in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

public class WWW
{
    static readonly string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
    static readonly HttpClient client = new HttpClient(new HttpClientHandler
    {
        UseProxy = proxy != null,
        Proxy = proxy != null ? new WebProxy(proxy) : null,
    }) { Timeout = TimeSpan.FromSeconds(10) };

    readonly string url;
    AssetBundle bundle;
    public string error { get; private set; }
    public byte[] bytes { get; private set; } = new byte[0];
    public bool isDone { get { return true; } }
    public string text { get { return Encoding.UTF8.GetString(bytes); } }

    public WWW(string url) : this(url, null) { }

    public WWW(string url, WWWForm form)
    {
        this.url = url;
        try
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using (HttpResponseMessage response = client.Send(request))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            else bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
        }
        catch (Exception e)
        {
            error = (e.InnerException ?? e).Message;
        }
    }

    /// <summary>A bundle whose main asset is a placeholder object named after the bundle file.</summary>
    public AssetBundle assetBundle
    {
        get
        {
            if (bundle == null && error == null)
                bundle = new AssetBundle { mainAsset = GameObject.CreateAsset(Path.GetFileNameWithoutExtension(url)) };
            return bundle;
        }
    }
}

public class WWWForm
{
    internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
    public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
}

public class AssetBundle : Object
{
    public Object mainAsset;
    public void Unload(bool unloadAllLoadedObjects) { mainAsset = null; }
}
