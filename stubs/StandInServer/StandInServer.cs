// Stand-in for the program's own back-end (under /api/) and the payment gateway (under /gateway/),
// which cannot be had here. It answers only the calls that the program makes, on localhost, and
// computes every answer from its data folder: data.xml (a DataSet written with its schema),
// updates/<client id>/ and files/. What the calls write it keeps in memory for its life.
// Start: StandInServer.exe <port> <data folder>
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

/// <summary>
/// Serves JSON over an HttpListener, one request at a time, each answered before the next
/// GetContext. Answer normalises the path and parses any JSON body, then sends gateway/ calls to
/// Gateway and api/ calls to handlers that need a Token from login. Reads come from the DataSet
/// loaded at start, and writes change it only in memory. The updates and file calls store bytes in
/// a cache keyed by the last part of the body's cache name, and get_file_content later sends those
/// bytes raw. Any thrown exception becomes status 500 with its message as the reply.
/// </summary>
public sealed class StandInServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string dataFolder;
    private readonly DataSet data = new DataSet();
    private readonly HashSet<string> sessions = new HashSet<string>();
    private readonly HashSet<string> gatewaySessions = new HashSet<string>();
    private readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
    private readonly List<JObject> merchantRequests = new List<JObject>();

    static void Main(string[] args)
    {
        StandInServer server = new StandInServer(int.Parse(args[0]), args[1]);
        Console.WriteLine("Stand-in server on http://localhost:" + args[0] + "/ with " + Path.GetFullPath(args[1]));
        server.Run();
    }

    public StandInServer(int port, string dataFolder)
    {
        this.dataFolder = dataFolder;
        data.ReadXml(Path.Combine(dataFolder, "data.xml"));
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
    }

    /// <summary>
    /// Answers one call at a time, for ever.
    /// </summary>
    public void Run()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            JObject reply;
            try
            {
                reply = Answer(context);
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = Fail(ex.Message);
            }
            if (reply != null)
                Send(context.Response, Encoding.UTF8.GetBytes(reply.ToString()), "application/json");
        }
    }

    private static void Send(HttpListenerResponse response, byte[] bytes, string contentType)
    {
        response.ContentType = contentType;
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }

    private static JObject Succeed(string name = null, JToken value = null)
    {
        JObject reply = new JObject { { "is_succeeded", true }, { "msg", string.Empty } };
        if (name != null)
            reply[name] = value;
        return reply;
    }

    private static JObject Fail(string message)
    {
        return new JObject { { "is_succeeded", false }, { "msg", message } };
    }

    private static JObject Refuse(HttpListenerContext context, int status, string message)
    {
        context.Response.StatusCode = status;
        return Fail(message);
    }

    private static string NewKey()
    {
        return Guid.NewGuid().ToString("N");
    }

    private IEnumerable<DataRow> Rows(string table)
    {
        return data.Tables[table].Rows.Cast<DataRow>();
    }

    /// <summary>
    /// Null for the calls whose answer is already sent (a file's bytes).
    /// </summary>
    private JObject Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        // Paths that the program builds with backslashes arrive with runs of '/'.
        string path = Regex.Replace(Uri.UnescapeDataString(request.Url.AbsolutePath).Replace('\\', '/'), "/+", "/").Trim('/');
        JObject body = new JObject();
        if (request.HasEntityBody)
            body = JObject.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());

        if (path.StartsWith("gateway/"))
            return Gateway(context, path.Substring("gateway/".Length), body);
        if (!path.StartsWith("api/"))
            return Refuse(context, 404, "No such call: " + path);
        path = path.Substring("api/".Length);

        if (path == "login")
        {
            if (!Rows("users").Any(r => r["username"].ToString() == (string)body["username"] && r["password"].ToString() == (string)body["password"]))
                return Refuse(context, 401, "Wrong user name or password");
            string token = NewKey();
            sessions.Add(token);
            return Succeed("token", token);
        }
        if (!Authorised(request, "Token ", sessions))
            return Refuse(context, 401, "You are not signed in");

        if (path == "query")
            return Query(body);
        if (path.StartsWith("updates/"))
            return PrepareUpdates(path.Substring(path.LastIndexOf('/') + 1), body);
        if (path.StartsWith("get_file_system_info/"))
            return FileSystemInfo(path.Substring("get_file_system_info/".Length), body);
        if (path.StartsWith("get_file_content/"))
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            byte[] bytes;
            if (!cache.TryGetValue(name, out bytes))
                return Refuse(context, 404, name + " is not in the cache");
            Send(context.Response, bytes, "application/octet-stream");
            return null;
        }
        if (path == "mail_merge_previous")
        {
            string client = body["ref_your_client_id"].ToString();
            return Succeed("files", new JArray(Rows("mail_merge_previous")
                .Where(r => r["ref_your_client_id"].ToString() == client)
                .Select(r => new JObject { { "filepath", r["filepath"].ToString() }, { "filetype", r["filetype"].ToString() } })));
        }
        return Refuse(context, 404, "No such call: " + path);
    }

    private static bool Authorised(HttpListenerRequest request, string scheme, HashSet<string> tokens)
    {
        string header = request.Headers["Authorization"] ?? string.Empty;
        return header.StartsWith(scheme) && tokens.Contains(header.Substring(scheme.Length).Trim());
    }

    /// <summary>
    /// A read names a table: the query text up to any '('. Rows are those whose key column holds
    /// the request key, or with staged values the first value; a table with no key column gives
    /// all its rows. Writes are the functions that the program calls.
    /// </summary>
    private JObject Query(JObject body)
    {
        string key = (string)body["key"];
        string name = ((string)body["query"]).Split('(')[0].Trim();
        JArray values = (JArray)body["values"] ?? new JArray();
        if ((bool)body["execute"])
            return Write(name, key, values);
        if (values.Count > 0)
            key = (string)values[0]["value"];
        DataTable table = data.Tables[name];
        if (table == null)
            return Fail("Unknown query: " + name);
        JArray rows = new JArray();
        foreach (DataRow row in table.Rows)
        {
            if (table.Columns.Contains("key") && row["key"].ToString() != key)
                continue;
            JObject item = new JObject();
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName != "key")
                    item[column.ColumnName] = row.IsNull(column) ? JValue.CreateNull() : JToken.FromObject(row[column]);
            }
            rows.Add(item);
        }
        return Succeed("data", rows);
    }

    private JObject Write(string name, string key, JArray values)
    {
        if (name == "set_new_profile_key")
        {
            List<DataRow> held = data.Tables.Cast<DataTable>()
                .Where(t => t.Columns.Contains("key"))
                .SelectMany(t => t.Rows.Cast<DataRow>())
                .Where(r => r["key"].ToString() == key)
                .ToList();
            if (held.Count == 0)
                return Succeed("data", new JArray());
            string newKey = NewKey();
            foreach (DataRow row in held)
                row["key"] = newKey;
            return Succeed("data", new JArray(new JObject { { "profile_key", newKey } }));
        }
        if (name == "fn_reg_vendor_update" || name == "fn_auth_vendor_update")
        {
            DataTable vendors = data.Tables["fn_reg_vendor_mc_slaves_get_data"];
            DataRow vendor = vendors.Rows.Cast<DataRow>().FirstOrDefault(r => r["key"].ToString() == key);
            if (vendor == null)
                return Fail("No registration for " + key);
            SetValues(vendor, values);
            return Succeed();
        }
        if (name == "fn_reg_vendor_account_update")
        {
            DataTable accounts = data.Tables["accounts"] ?? data.Tables.Add("accounts");
            foreach (JToken value in values)
            {
                if (!accounts.Columns.Contains(ColumnName(value)))
                    accounts.Columns.Add(ColumnName(value));
            }
            DataRow account = accounts.NewRow();
            SetValues(account, values);
            accounts.Rows.Add(account);
            return Succeed();
        }
        return Fail("Unknown function: " + name);
    }

    private static string ColumnName(JToken value)
    {
        return ((string)value["name"]).TrimStart('@');
    }

    private static void SetValues(DataRow row, JArray values)
    {
        foreach (JToken value in values)
        {
            if (!row.Table.Columns.Contains(ColumnName(value)))
                row.Table.Columns.Add(ColumnName(value));
            JValue given = (JValue)value["value"];
            row[ColumnName(value)] = given.Value ?? DBNull.Value;
        }
    }

    private static string CacheName(JObject body)
    {
        return Regex.Split((string)body["cache"], @"[/\\]").Last();
    }

    /// <summary>
    /// Zips the folder updates/(id) for the file Updates(id).zip into the cache.
    /// </summary>
    private JObject PrepareUpdates(string file, JObject body)
    {
        string folder = Path.Combine(dataFolder, "updates", Regex.Match(file, @"^Updates(.*)\.zip$").Groups[1].Value);
        if (!Directory.Exists(folder))
            return Fail("There are no updates for " + file);
        using (MemoryStream stream = new MemoryStream())
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (string entry in Directory.GetFiles(folder))
                    zip.CreateEntryFromFile(entry, Path.GetFileName(entry));
            }
            cache[CacheName(body)] = stream.ToArray();
        }
        return Succeed();
    }

    /// <summary>
    /// With a cache name, puts the file under files/ into the cache; without, tells whether it is
    /// there.
    /// </summary>
    private JObject FileSystemInfo(string relativePath, JObject body)
    {
        string file = Path.Combine(dataFolder, "files", relativePath);
        if (body["cache"] == null)
            return Succeed("is_exists", File.Exists(file));
        if (!File.Exists(file))
            return Fail(relativePath + " does not exist");
        cache[CacheName(body)] = File.ReadAllBytes(file);
        return Succeed();
    }

    private JObject Gateway(HttpListenerContext context, string path, JObject body)
    {
        if (path == "auth")
        {
            if (!Rows("merchants").Any(r => r["merchant_number"].ToString() == (string)body["merchant_number"]))
                return Refuse(context, 401, "Unknown merchant number " + (string)body["merchant_number"]);
            string token = NewKey();
            gatewaySessions.Add(token);
            return Succeed("token", token);
        }
        if (!Authorised(context.Request, "Bearer ", gatewaySessions))
            return Refuse(context, 401, "Not authenticated with the gateway");
        if (path == "business_types")
            return Succeed("items", Items(Rows("business_types")));
        if (path.StartsWith("districts/"))
        {
            string code = path.Substring("districts/".Length);
            return Succeed("items", Items(Rows("districts").Where(r => r["business_type"].ToString() == code)));
        }
        if (path == "merchants")
        {
            merchantRequests.Add(body);
            body["id"] = (100000 + merchantRequests.Count).ToString();
            body["vendor_id"] = "MC" + merchantRequests.Count.ToString();
            body["is_succeeded"] = true;
            return body;
        }
        return Refuse(context, 404, "No such gateway call: " + path);
    }

    private static JArray Items(IEnumerable<DataRow> rows)
    {
        return new JArray(rows.Select(r => new JObject { { "code", r["code"].ToString() }, { "name", r["name"].ToString() } }));
    }
}
