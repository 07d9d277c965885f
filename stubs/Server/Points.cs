// Stand-in: the insurer's back end — loyalty points from the user's earn and burn history (the member's
// history in the seed plus what the user earned here), the point lists, and the gift box transaction.
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class Points
{
    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        // The balance is the sum of the history; points burned use up the oldest earned first, and what is
        // left of each earning is valid until the end of the year after it was earned: the expiration date
        // sent is the end of the year earned, and the app shows the year after it as "valid until".
        user.MapGet("/Loyalty", (HttpContext c) =>
        {
            var history = History(U(c)).ToList();
            var burned = -history.Where(p => p.Int("Balance") < 0).Sum(p => p.Int("Balance"));
            var left = new List<(DateTime Date, int Points)>();
            foreach (var earn in history.Where(p => p.Int("Balance") > 0).OrderBy(p => p.Date("CreatedDate")))
            {
                var used = Math.Min(burned, earn.Int("Balance"));
                burned -= used;
                if (earn.Int("Balance") > used) left.Add((earn.Date("CreatedDate"), earn.Int("Balance") - used));
            }
            return J(c, new
            {
                Balance = history.Sum(p => p.Int("Balance")),
                PointDetailList = left.GroupBy(l => new DateTime(l.Date.Year, 12, 31)).Select(g => new { Balance = g.Sum(l => l.Points), EffectiveDate = g.Min(l => l.Date), ExpirationDate = g.Key }),
            });
        });

        foreach (var (path, earn) in new[] { ("/points-earn", true), ("/points-burn", false) })
        {
            user.MapGet(path, (HttpContext c) => J(c, List(U(c), earn).Take(5).ToArr()));
            user.MapGet(path + "/all", (HttpContext c) => J(c, List(U(c), earn).ToArr()));
        }

        user.MapPost("/BZB/CreateTransactionID", (HttpContext c) =>
        {
            var id = s.Next("TX");
            U(c).Requests.Add(new JsonObject { ["transactionID"] = id, ["language"] = Q(c, "Language") });
            return J(c, E(new { transactionID = id }));
        });
    }

    public static IEnumerable<JsonObject> History(User u) => u.M.Arr("points").Concat(u.Earned);

    static IEnumerable<JsonObject> List(User u, bool earn) => History(u).Where(p => p.Int("Balance") > 0 == earn).OrderByDescending(p => p.Date("CreatedDate")).Select(p =>
    {
        var r = p.Clone();
        r["Version"] = 0; r["InitialBalance"] = p.Int("Balance"); r["Status"] = true; r["Active"] = true; r["Flag"] = earn ? 1 : 2; r["Unit"] = "Point";
        return r;
    });
}
