// Stand-in: the insurer's back end — content: hospitals by province and distance, provinces, news, news
// popup, promotions, what's new, banners in both shapes, FAQs, games, wellness, and the feed's articles,
// videos and podcasts with their view counts.
using System.Globalization;
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

/// <summary>
/// Map first copies each feed category's id and names onto its items, then registers read routes
/// over the Store's seeded lists. Most routes keep only entries whose Status or activeFlag is true
/// and sort them by their order field. Nearby keeps the hospitals within the radius by great-circle
/// distance in kilometres, using an Earth radius of 6371, and lists the nearest first; coordinates
/// that do not parse are read as 0. Opening a wellness story or calling an AddView route raises
/// that item's view count by one.
/// </summary>
internal static class Content
{
    static readonly (string Path, string Seed, string List)[] Feed = { ("Article", "articles", "articleList"), ("Video", "videos", "videoList"), ("Podcast", "podcasts", "podcastList") };

    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        // Each feed item knows its category, as the back end's join would give it.
        foreach (var (_, seed, list) in Feed)
            foreach (var cat in s.List(seed))
                foreach (var item in cat.Arr(list)) { item["categoryID"] = cat.Str("id"); item["catNameTh"] = cat.Str("nameTh"); item["catNameEn"] = cat.Str("nameEn"); }

        api.MapGet("/Organization/Nearby", (HttpContext c) =>
        {
            var (lat, lon, radius) = (Deg(Q(c, "latitude")), Deg(Q(c, "longitude")), Deg(Q(c, "radius")));
            var near = s.List("hospitals").Select(h => (h, km: Km(lat, lon, h.Num("latitude"), h.Num("longitude")))).Where(x => x.km <= radius).OrderBy(x => x.km).Select(x => x.h);
            var u = s.UserOf(c.Request.Headers["ApiUserToken"]);
            var policies = u?.M.Strs("policies").Select(s.Policy).ToList() ?? new();
            return J(c, new { version = (object)null, statusCode = 200, message = "OK", reasonPhrase = "OK",
                flaxNetworkid = policies.Count > 0 && policies.All(p => !p.Has("networkId")), content = near.ToArr() });
        });
        api.MapGet("/Organization", (HttpContext c) =>
        {
            var asked = Q(c, "province").Trim();
            var province = s.List("provinces").FirstOrDefault(p => new[] { p.Str("provinceEn"), p.Str("provinceTn") }.Any(n => string.Equals(n, asked, StringComparison.OrdinalIgnoreCase)));
            if (asked != "" && province == null) return J(c, E(new JsonArray()));
            return J(c, E(s.List("hospitals").Where(h => asked == "" || h.Str("province") == province.Str("provinceEn"))
                .Select(h => { var r = h.Clone(); r["HospitalName"] = h.Str(Thai(c) ? "hospitalTH" : "hospitalENG"); return r; }).OrderBy(h => h.Int("no")).ToArr()));
        });
        api.MapGet("/Organization/Province", (HttpContext c) => J(c, E(s.List("provinces")
            .Select(p => { var r = p.Clone(); r["ProvinceName"] = p.Str(Thai(c) ? "provinceTn" : "provinceEn"); return r; }).ToArr())));

        api.MapGet("/News", (HttpContext c) => J(c, E(s.List("news").OrderByDescending(n => n.Date("createdDate")).ToArr())));
        api.MapGet("/Popup", (HttpContext c) => J(c, s.Seed["popup"]));
        api.MapGet("/Promotion", (HttpContext c) => J(c, MainAndSub(s, "promotions")));
        api.MapGet("/WhatsNew", (HttpContext c) => J(c, MainAndSub(s, "whatsNew")));
        api.MapGet("/Faq", (HttpContext c) => J(c, s.List("faqs").Select(f =>
        { var r = f.Clone(); r["Sub"] = f.Arr("Sub").Where(q => q.Bool("Status")).OrderBy(q => q.Int("Order")).ToArr(); return r; }).ToArr()));

        // Version 2 answers the carousel's banners; without a version, the splash screen's older shape.
        api.MapGet("/Banner", (HttpContext c) =>
        {
            var banners = s.List("banners").Where(b => b.Bool("Status")).OrderBy(b => b.Int("Order")).ToList();
            if (c.Request.Headers["api-version"] is var v && (v == "2" || v == "3")) return J(c, banners.ToArr());
            return J(c, E(banners.Select(b => new
            {
                images = b.Arr("Attachments").Where(a => a.Has("Base64")).Select(a => new { base64 = a.Str("Base64"), name = a.Str("FileName"), createdDate = a.Str("CreatedDate"), modifiedDate = (object)null, version = a.Int("Version"), id = a.Str("Id") }),
                createdDate = b.Str("CreatedDate"), modifiedDate = (object)null, version = b.Int("Version"), id = b.Str("Id"),
                topicTH = b.Str("TitleTh"), topicEN = b.Str("TitleEn"), descriptionTH = b.Str("Remark"), descriptionEN = b.Str("Remark"),
            })));
        });

        api.MapGet("/Game", (HttpContext c) => J(c, s.List("games").OrderBy(g => g.Int("Order")).ToArr()));

        api.MapGet("/Wellnes", (HttpContext c) => J(c, s.List("wellness").Select(w =>
        { var r = w.Clone(); r["Sub"] = w.Arr("Sub").Where(x => x.Bool("Status")).OrderBy(x => x.Int("Order")).ToArr(); return r; }).ToArr()));
        // Opening a wellness story counts as a view.
        api.MapGet("/Wellnes/{id}", (HttpContext c, string id) =>
        {
            var item = s.List("wellness").SelectMany(w => w.Arr("Sub")).FirstOrDefault(x => x.Str("Id") == id);
            if (item == null) return J(c, new JsonObject(), 404);
            item["View"] = item.Int("View") + 1;
            return J(c, item);
        });

        // The feed's front page: the five newest of each kind.
        api.MapGet("/NewFeed", (HttpContext c) => J(c, E(Feed.ToDictionary(f => f.List, f => Items(s, f.Seed, f.List).OrderByDescending(i => i.Date("createdDate")).Take(5).ToArr()))));
        foreach (var (path, seed, list) in Feed)
        {
            api.MapGet($"/NewFeed/Get{path}s", (HttpContext c) => J(c, E(s.List(seed).Where(x => x.Bool("activeFlag")).OrderBy(x => x.Int("orderNumber")).Select(cat =>
            { var r = cat.Clone(); r[list] = cat.Arr(list).Where(i => i.Bool("activeFlag")).ToArr(); r["refAppCount"] = r[list].AsArray().Count; return r; }).ToArr())));
            api.MapGet($"/NewFeed/Get{path}ByID", (HttpContext c) =>
                Items(s, seed, list).FirstOrDefault(i => i.Str("id") == Q(c, "ID")) is { } item ? J(c, E(item)) : J(c, E(null, "Not found", 404), 404));
            api.MapMethods($"/NewFeed/AddView{path}ByID", new[] { "PATCH" }, (HttpContext c) =>
            {
                var item = Items(s, seed, list).FirstOrDefault(i => i.Str("id") == Q(c, "ID"));
                if (item == null) return J(c, E(null, "Not found", 404), 404);
                item["views"] = item.Int("views") + 1;
                return J(c, E(item));
            });
        }
    }

    static IEnumerable<JsonObject> Items(Store s, string seed, string list) => s.List(seed).SelectMany(cat => cat.Arr(list)).Where(i => i.Bool("activeFlag"));

    // { Main, Sub }: the first shown item by order leads, the rest follow.
    static object MainAndSub(Store s, string name)
    {
        var items = s.List(name).Where(p => p.Bool("Status")).OrderBy(p => p.Int("Order")).ToList();
        return new { Main = items.FirstOrDefault(), Sub = items.Skip(1).ToArr() };
    }

    static decimal Deg(string v) => decimal.TryParse(v.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

    static decimal Km(decimal lat1, decimal lon1, decimal lat2, decimal lon2)
    {
        double R(decimal d) => (double)d * Math.PI / 180;
        var a = Math.Pow(Math.Sin(R(lat2 - lat1) / 2), 2) + Math.Cos(R(lat1)) * Math.Cos(R(lat2)) * Math.Pow(Math.Sin(R(lon2 - lon1) / 2), 2);
        return (decimal)(6371 * 2 * Math.Asin(Math.Sqrt(a)));
    }
}
