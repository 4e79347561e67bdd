// Stand-in for the Indigo server, which can't be had here: a listener on localhost that prints
// each posted body and answers 200. Its address is the argument, by default the string set's
// IndigoEndPoint.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.Json;

string endPoint;
if (args.Length > 0)
{
    endPoint = args[0];
}
else
{
    using var strings = Assembly.GetExecutingAssembly().GetManifestResourceStream("MOBILE_LANREFEN.json");
    endPoint = JsonDocument.Parse(strings).RootElement.GetProperty("IndigoEndPoint").GetString();
}

var listener = new HttpListener();
listener.Prefixes.Add(new Uri(endPoint).GetLeftPart(UriPartial.Authority) + "/");
listener.Start();
Console.WriteLine("Indigo stand-in listening on " + endPoint);
while (true)
{
    var context = listener.GetContext();
    using (var body = new StreamReader(context.Request.InputStream))
    {
        Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath}: {body.ReadToEnd()}");
    }
    context.Response.StatusCode = 200;
    context.Response.Close();
}
