// Stand-in: the insurer's back end — settings and app state: app version (maintenance, update), user
// settings, notifications with their read state, device and advertising id, URL config, messages.
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class AppState
{
    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        // Update is due when the version the app runs is older than the current one for its OS (1 iOS, 2 Android).
        api.MapGet("/ServiceVersion", (HttpContext c) =>
        {
            var ios = Q(c, "os") == "1";
            var current = s.Cfg(ios ? "iosVersion" : "androidVersion");
            var old = Version.TryParse(Q(c, "version"), out var sent) && Version.TryParse(current, out var now) && sent < now;
            return J(c, E(new { versionAPI = s.Cfg("versionAPI"), iosVersion = s.Cfg("iosVersion"), androidVersion = s.Cfg("androidVersion"),
                deviceOS = ios ? "iOS" : "Android", isUpdate = old, maintenance = s.Seed["config"].Bool("maintenance") }));
        });

        user.MapGet("/Setting/SettingAll", (HttpContext c) => J(c, E(new JsonArray(Setting(U(c)).Clone()))));
        user.MapPut("/Setting/ChangeSetting", async (HttpContext c) =>
        {
            var (b, set) = (await Body(c), Setting(U(c)));
            set["noti"] = b.Bool("noti");
            set["showInformation"] = b.Bool("showInformation");
            set["version"] = set.Int("version") + 1;
            set["modifiedDate"] = DateTime.Now.ToString("s");
            return J(c, E("Updated"));
        });

        user.MapGet("/Notification", (HttpContext c) => J(c, new { IsNotRead = (long)Notes(s, U(c)).Count(n => !n.Bool("IsRead")) }));
        user.MapGet("/Notification/all", (HttpContext c) => J(c, Notes(s, U(c)).ToArr()));
        user.MapPut("/Notification/List", async (HttpContext c) =>
        {
            var u = U(c);
            foreach (var n in (await Body(c) as JsonArray ?? new()).OfType<JsonObject>())
            {
                if (n.Bool("IsRead")) u.Read.Add(n.Str("Id"));
                if (n.Bool("IsDelete")) u.Deleted.Add(n.Str("Id"));
            }
            return J(c, Notes(s, u).ToArr());
        });

        user.MapPost("/api/Device", async (HttpContext c) =>
        {
            var (b, u) = (await Body(c) as JsonObject, U(c));
            b["Id"] = u.Device != null && u.Device.Str("Serial") == b.Str("Serial") ? u.Device.Str("Id") : Guid.NewGuid().ToString();
            b["CreatedDate"] = u.Device?.Str("CreatedDate") ?? DateTime.Now.ToString("s");
            b["ModifiedDate"] = DateTime.Now.ToString("s");
            b["Version"] = (u.Device?.Int("Version") ?? -1) + 1;
            return J(c, u.Device = b);
        });

        user.MapPost("/Advertisement", async (HttpContext c) => { var b = await Body(c) as JsonObject; U(c).Advertise = b; return J(c, b); });

        api.MapGet("/UrlConfig/GetByTypeName", (HttpContext c) => J(c,
            s.List("urlConfig").FirstOrDefault(u => string.Equals(u.Str("UrlTypeName"), Q(c, "typeName"), StringComparison.OrdinalIgnoreCase))
            ?? new JsonObject { ["Url"] = "", ["UrlTypeCode"] = "", ["UrlTypeName"] = Q(c, "typeName") }));

        // Requests to the insurer and claim suggestions: kept with the user, as the insurer's mailbox would.
        user.MapPost("/Mail", async (HttpContext c) =>
        {
            var b = await Body(c) as JsonObject;
            if (!b.Has("message")) return J(c, E(null, "Message is required", 400));
            b["id"] = s.Next("MS");
            b["sentDate"] = DateTime.Now.ToString("s");
            U(c).Requests.Add(b);
            return J(c, E(new { id = b.Str("id") }));
        });
    }

    static JsonObject Setting(User u) => u.Setting ??= new JsonObject
    { ["noti"] = true, ["showInformation"] = true, ["activeFlag"] = true, ["version"] = 0, ["createdDate"] = DateTime.Now.ToString("s"), ["modifiedDate"] = null, ["id"] = u.Id.ToString() };

    // The seed's notifications as this user sees them: without those deleted, with their read state.
    static IEnumerable<JsonObject> Notes(Store s, User u) => s.List("notifications").Where(n => !u.Deleted.Contains(n.Str("Id")))
        .Select(n => { var r = n.Clone(); r["IsRead"] = u.Read.Contains(n.Str("Id")); r["IsDelete"] = false; return r; })
        .OrderByDescending(n => n.Date("CreatedDate"));
}
