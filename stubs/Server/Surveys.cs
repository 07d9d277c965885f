// Stand-in: the insurer's back end — survey groups (questionnaires): the one to offer, all of them, and
// the answers, stored with their score; a group's reward points go to the user the first time.
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class Surveys
{
    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        // The one the home page offers in a popup: the first active popup group not yet answered, else the
        // first active group (already rewarded, so no popup).
        user.MapGet("/SurveyGroups", (HttpContext c) =>
        {
            var groups = Groups(s, U(c)).ToList();
            return J(c, groups.FirstOrDefault(g => g.Bool("ShowPopup") && !g.Bool("HasReward")) ?? groups.FirstOrDefault() ?? new JsonObject
                { ["Id"] = Guid.Empty, ["CreatedDate"] = DateTime.Now.ToString("s"), ["StartDate"] = DateTime.Now.ToString("s"), ["HasReward"] = true, ["Questions"] = new JsonArray() });
        });
        user.MapGet("/SurveyGroups/GetAll", (HttpContext c) => J(c, Groups(s, U(c)).ToArr()));

        // The score, as the app adds it up: each answer's option score from the group's own questions.
        user.MapPost("/SurveyGroups", async (HttpContext c) =>
        {
            var (b, u) = (await Body(c), U(c));
            var group = s.List("surveys").FirstOrDefault(g => g.Str("Id") == b.Str("SurveyId"));
            if (group == null) return J(c, new JsonObject(), 404);
            var options = group.Arr("Questions").SelectMany(q => q.Arr("OptionComponents")).ToDictionary(o => o.Str("Id"), o => o.Int("Score"));
            var answers = b.Arr("Questions").SelectMany(q => q.Arr("Answers")).ToList();
            var score = answers.Sum(a => options.TryGetValue(a.Str("OptionComponentID") ?? "", out var v) ? v : a.Int("Score"));
            var band = group.Arr("Scores").FirstOrDefault(x => x.Int("StartScore") <= score && score <= x.Int("EndScore"));
            if (group.Int("Balance") > 0 && !u.Answers.Any(a => a.Str("SurveyId") == group.Str("Id")))
                u.Earned.Add(new JsonObject { ["Id"] = s.Next("PT"), ["CreatedDate"] = DateTime.Now.ToString("s"), ["Name"] = group.Str("NameTh"), ["NameEn"] = group.Str("NameEn"),
                    ["Balance"] = group.Int("Balance"), ["Code"] = group.Str("Code"), ["Category"] = "Questionnaire", ["Description"] = "Questionnaire answered" });
            u.Answers.Add(new JsonObject { ["SurveyId"] = group.Str("Id"), ["Code"] = group.Str("Code"), ["Score"] = score, ["Result"] = band.Str("TitleEN"), ["Date"] = DateTime.Now.ToString("s"),
                ["Answers"] = answers.ToArr() });
            return J(c, new { SurveyId = group.Str("Id"), Code = group.Str("Code"), Score = score, Result = band.Str("TitleEN"),
                Questions = b.Arr("Questions").Select(q => new { QuestionComponentID = q.Str("QuestionComponentID"), MaxRank = q["MaxRank"]?.DeepClone(), QuestFlag = q.Int("QuestFlag"), Answers = q["Answers"]?.DeepClone() }) });
        });
    }

    static IEnumerable<JsonObject> Groups(Store s, User u) => s.List("surveys").Where(g => g.Bool("Active")).OrderBy(g => g.Int("Order"))
        .Select(g => { var r = g.Clone(); r["HasReward"] = u.Answers.Any(a => a.Str("SurveyId") == g.Str("Id")); return r; });
}
