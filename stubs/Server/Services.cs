// Stand-in: the insurer's back end — telemed (availability, virtual apps, accepted terms), value-added
// services, game apps with their prepare and step-saving calls, fitness data.
using System.Text;
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class Services
{
    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        IEnumerable<JsonObject> Sections() => s.List("telemed").Where(x => x.Bool("activeFlag")).OrderBy(x => x.Int("orderNumber")).Select(x =>
        {
            var r = x.Clone();
            r["appList"] = x.Arr("appList").Where(a => a.Bool("activeFlag")).OrderBy(a => a.Int("orderNumber")).Select(a => { var app = a.Clone(); app["sectionID"] = x.Str("id"); return app; }).ToArr();
            r["refAppCount"] = r["appList"].AsArray().Count;
            return r;
        });

        api.MapGet("/v3/Telemed/GetVirtualAppointment", (HttpContext c) => J(c, E(Sections().ToArr())));
        api.MapGet("/v3/Telemed/GetAvailability", (HttpContext c) => J(c, new { statusCode = 200, message = "OK", content = Sections().SelectMany(x => x.Arr("appList")).Select(a => new
        {
            orderNumber = a.Int("orderNumber"), nameInThai = a.Str("nameInThai"), nameInEnglish = a.Str("nameInEnglish"), link = a.Str("link"), picture = a.Str("picture"),
            type = 1, activeFlag = true, createdDate = a.Str("createdDate"), modifiedDate = a.Str("modifiedDate"), version = a.Int("version"), id = a.Str("id"),
        }) }));
        foreach (var kind in new[] { "Telemed", "Virtual" })
            api.MapGet($"/Benefit/CheckAny{kind}AppAvailable", (HttpContext c) => J(c, new { statusCode = 200, message = "OK", content = Sections().Sum(x => x.Int("refAppCount")) }));

        // Terms accepted from a phone, registered or not (then without a user id).
        api.MapPost("/v3/User/AcceptTermsAppointment", async (HttpContext c) =>
        {
            var b = await Body(c);
            if (!b.Has("deviceID")) return J(c, new { code = "400", message = "deviceID is required", data = (object)null }, 400);
            var terms = new JsonObject { ["userID"] = b.Str("userID"), ["deviceID"] = b.Str("deviceID"), ["memberStatus"] = b.Bool("memberStatus"), ["acceptedDate"] = DateTime.Now.ToString("s") };
            s.Terms.Add(terms);
            if (s.UserOf(c.Request.Headers["ApiUserToken"]) is { } u) u.Terms = terms;
            return J(c, new { code = "200", message = "Success", data = terms });
        });

        api.MapGet("/Vas", (HttpContext c) => J(c, s.List("vas").ToArr()));
        api.MapGet("/GameApp", (HttpContext c) => J(c, E(s.List("gameApps").Where(g => g.Bool("activeFlag")).ToArr())));

        // The game's page with this user's sign-in code in its query string: the app opens it as it is.
        user.MapPost("/GameApp/PrepareUser", async (HttpContext c) =>
        {
            var b = await Body(c);
            var game = s.List("gameApps").FirstOrDefault(g => string.Equals(g.Str("id"), b.Str("gameID"), StringComparison.OrdinalIgnoreCase));
            if (game == null) return J(c, E(null, "Game not found", 404), 404);
            var code = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{U(c).Id}:{game.Str("id")}:{DateTime.UtcNow.Ticks}"));
            return J(c, E($"{game.Str("gameLink")}?code={code}"));
        });
        user.MapPost("/GameApp/SaveUserStepNCal", async (HttpContext c) =>
        {
            var b = await Body(c);
            U(c).Steps = new JsonObject { ["date"] = DateTime.Today.ToString("yyyy-MM-dd"), ["steps"] = b.Int("steps"), ["calories"] = b.Num("calories") };
            return J(c, E(U(c).Steps));
        });
        user.MapPost("/Fitness", async (HttpContext c) => { var b = await Body(c); U(c).Fitness = b as JsonObject; return J(c, E(b)); });
    }
}
