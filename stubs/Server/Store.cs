// Stand-in: the insurer's back end — the one in-memory store every endpoint works on: the seed read at
// start, the accounts and what the app sends, the tokens it issues and the JSON helpers.
using System.Buffers.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server;

internal class User
{
    public Guid Id;
    public JsonObject P = new();          // the profile as registered and changed since
    public JsonObject M;                  // the seed member the user is, or null
    public List<JsonObject> Consents = new(), Earned = new(), Answers = new(), Requests = new();
    public JsonObject Setting, Tax, Device, Advertise, Steps, Fitness, Terms;
    public HashSet<string> Read = new(), Deleted = new();
    public string MemberNo => M?.Str("memberNo") ?? "";
}

internal class Store
{
    public readonly JsonObject Seed;
    public readonly Dictionary<Guid, User> Users = new();
    public readonly Dictionary<string, (string Code, DateTime Until)> Otps = new();
    public readonly List<JsonObject> Claims = new(), Terms = new();
    public readonly Dictionary<string, JsonObject> Banks = new();   // bank accounts sent for claims, by member
    readonly byte[] key;
    int seq;

    public static readonly JsonNodeOptions NodeOptions = new() { PropertyNameCaseInsensitive = true };
    public static readonly JsonSerializerOptions Out = new() { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public Store(string seedFile)
    {
        Seed = JsonNode.Parse(File.ReadAllText(seedFile), NodeOptions)!.AsObject();
        key = Encoding.UTF8.GetBytes(Cfg("tokenSecret"));
        foreach (var m in Members)
            foreach (var c in m.Arr("claims")) { var k = c.DeepClone().AsObject(); k["memberNo"] = m.Str("memberNo"); Claims.Add(k); }
    }

    public string Cfg(string name) => Seed["config"].Str(name);
    public IEnumerable<JsonObject> List(string name) => Seed.Arr(name);
    public IEnumerable<JsonObject> Members => List("members");
    public JsonObject Member(string no) => string.IsNullOrEmpty(no) ? null : Members.FirstOrDefault(m => m.Str("memberNo") == no);
    public JsonObject Policy(string no) => List("policies").FirstOrDefault(p => p.Str("policyNo") == no);
    public string Next(string prefix) => $"{prefix}{DateTime.Now:yyMMdd}{++seq:D4}";

    // The person a card or passport number belongs to: a seed member first, else nobody.
    public JsonObject FindMember(string idCard, string passport) => Members.FirstOrDefault(m =>
        !string.IsNullOrWhiteSpace(idCard) && m.Str("idCardNo") == idCard.Trim() ||
        !string.IsNullOrWhiteSpace(passport) && string.Equals(m.Str("passportNo"), passport.Trim(), StringComparison.OrdinalIgnoreCase));

    public User FindUser(string idCard, string passport) => Users.Values.FirstOrDefault(u =>
        !string.IsNullOrWhiteSpace(idCard) && u.P.Str("idCardNo") == idCard.Trim() ||
        !string.IsNullOrWhiteSpace(passport) && string.Equals(u.P.Str("passportNo"), passport.Trim(), StringComparison.OrdinalIgnoreCase));

    // The member and those insured under them (a dependant's family is their main member's).
    public IEnumerable<JsonObject> Family(User u) => u.MemberNo == "" ? Enumerable.Empty<JsonObject>() :
        Members.Where(m => m.Str("memberNo") == u.MemberNo || m.Str("mainMemberNo") == u.MemberNo);

    // A three-part JWT, HS256, whose payload is a flat object of strings holding UserID.
    public string Token(User u)
    {
        var head = Base64Url.EncodeToString("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"u8);
        var body = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string>
        { ["UserID"] = u.Id.ToString(), ["MemberNo"] = u.MemberNo, ["iat"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() }));
        return $"{head}.{body}.{Base64Url.EncodeToString(HMACSHA256.HashData(key, Encoding.ASCII.GetBytes(head + "." + body)))}";
    }

    public User UserOf(string token)
    {
        var part = (token ?? "").Split('.');
        if (part.Length != 3 || !Base64Url.IsValid(part[2])) return null;
        var sig = HMACSHA256.HashData(key, Encoding.ASCII.GetBytes(part[0] + "." + part[1]));
        if (!CryptographicOperations.FixedTimeEquals(sig, Base64Url.DecodeFromChars(part[2]))) return null;
        var claims = JsonSerializer.Deserialize<Dictionary<string, string>>(Base64Url.DecodeFromChars(part[1]));
        return claims.TryGetValue("UserID", out var id) && Guid.TryParse(id, out var g) && Users.TryGetValue(g, out var u) ? u : null;
    }

    // Sent as an SMS gateway or mail server would deliver it: to the server's console.
    public string IssueOtp(string to, int type)
    {
        var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
        var reference = RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 6);
        Otps[reference] = (code, DateTime.Now.AddMinutes(double.Parse(Cfg("otpMinutes"), CultureInfo.InvariantCulture)));
        Console.WriteLine($"[{(type == 2 ? "E-mail" : "SMS")} to {to}] Your OTP is {code} (Ref: {reference}), valid {Cfg("otpMinutes")} minutes.");
        return reference;
    }
}

internal static class Json
{
    public static string Str(this JsonNode n, string k) => n?[k] switch
    {
        null => null,
        JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
        var x => x.ToJsonString(),
    };
    public static bool Has(this JsonNode n, string k) => !string.IsNullOrWhiteSpace(n.Str(k));
    public static decimal Num(this JsonNode n, string k) => decimal.TryParse(n.Str(k), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
    public static int Int(this JsonNode n, string k) => (int)n.Num(k);
    public static bool Bool(this JsonNode n, string k) => n.Str(k) is "true" or "True";
    public static DateTime Date(this JsonNode n, string k) => DateTime.TryParse(n.Str(k), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : default;
    public static IEnumerable<JsonObject> Arr(this JsonNode n, string k) => (n?[k] as JsonArray ?? new JsonArray()).OfType<JsonObject>();
    public static IEnumerable<string> Strs(this JsonNode n, string k) => (n?[k] as JsonArray ?? new JsonArray()).Select(x => x?.ToString()).Where(x => x != null);
    public static JsonObject Clone(this JsonObject o) => o.DeepClone().AsObject();
    public static JsonArray ToArr(this IEnumerable<JsonNode> items) => new(items.Select(i => i?.DeepClone()).ToArray());
    public static string D(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    public static string Amt(decimal d) => d.ToString("#,##0.00", CultureInfo.InvariantCulture);

    public static async Task<JsonNode> Body(HttpContext c)
    {
        var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
        return (string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Store.NodeOptions)) ?? new JsonObject();
    }

    // Every answer is JSON; image paths written "~/..." in the seed point back at this server.
    public static IResult J(HttpContext c, object o, int status = 200) => Results.Content(
        JsonSerializer.Serialize(o, Store.Out).Replace("\"~/", $"\"{c.Request.Scheme}://{c.Request.Host}/"), "application/json", Encoding.UTF8, status);

    // The envelope most endpoints answer in: { version, statusCode, message, reasonPhrase, content }.
    public static object E(object content, string message = "OK", int status = 200) =>
        new { version = (object)null, statusCode = status, message, reasonPhrase = status == 200 ? "OK" : message, content };

    public static User U(HttpContext c) => (User)c.Items["user"];
    public static string Q(HttpContext c, string k) => c.Request.Query[k].ToString();
    public static bool Thai(HttpContext c) => string.Equals(Q(c, "language"), "TH", StringComparison.OrdinalIgnoreCase);
}
