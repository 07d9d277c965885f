// Stand-in: the insurer's back end — accounts and sign-in: identity and policy verification, OTPs,
// registration and its token, passcode log-in, consent, user and relative info, profile changes.
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class Accounts
{
    static readonly string[] Profile = { "nationality", "idCardNo", "passportNo", "firstNameTH", "lastNameTH", "firstNameEN", "lastNameEN",
        "middleNameTH", "middleNameEN", "mobileNo", "email", "birthDate", "gender", "lineID", "facebookID" };
    static readonly Dictionary<string, string[]> Changes = new()
    { ["2"] = new[] { "email" }, ["3"] = new[] { "mobileNo" }, ["5"] = new[] { "lineID" }, ["6"] = new[] { "facebookID" } };

    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        // Who the card or passport belongs to; a mismatch is any detail sent that the member's record contradicts.
        api.MapPost("/Verification", async (HttpContext c) =>
        {
            var b = await Body(c);
            var m = s.FindMember(b.Str("idCardNo"), b.Str("passportNo"));
            var account = m == null ? null : s.FindUser(m.Str("idCardNo"), m.Str("passportNo"));
            bool Same(string sent, params string[] keys) => string.IsNullOrWhiteSpace(sent) || keys.Any(k => string.Equals(m.Str(k)?.Trim(), sent.Trim(), StringComparison.OrdinalIgnoreCase));
            var mismatch = m != null && !(Same(b.Str("firstNameEN"), "firstNameEN", "firstNameTH") && Same(b.Str("lastNameEN"), "lastNameEN", "lastNameTH")
                && Same(Digits(b.Str("mobileNo")), "mobileNo") && (b.Date("birthDate") == default || b.Date("birthDate").Date == m.Date("birthDate").Date));
            return J(c, new
            {
                VerifyStatus = m != null, MismatchStatus = mismatch, HasMemberNo = m.Has("memberNo"),
                MemberNo = m.Str("memberNo") ?? "", ResponseCode = m == null ? "1001" : "0000",
                MemberDetail = m == null ? null : new { MemberNo = m.Str("memberNo"), FirstNameTH = m.Str("firstNameTH"), MiddleNameTH = m.Str("middleNameTH"), LastNameTH = m.Str("lastNameTH"),
                    FirstNameEN = m.Str("firstNameEN"), MiddelNameEN = m.Str("middleNameEN"), LastNameEN = m.Str("lastNameEN"), Birthday = D(m.Date("birthDate")), IDCard = m.Str("idCardNo") },
                AccountDetail = account == null ? null : new { MemberNo = account.MemberNo, FirstnameTH = account.P.Str("firstNameTH"), MiddleNameTH = account.P.Str("middleNameTH"), LastNameTH = account.P.Str("lastNameTH"),
                    FirstnameEN = account.P.Str("firstNameEN"), MiddleNameEN = account.P.Str("middleNameEN"), LastnameEN = account.P.Str("lastNameEN") },
                YourInformation = m == null ? null : new { FirstnameTH = m.Str("firstNameTH"), MiddlenameTH = m.Str("middleNameTH"), LastnameTH = m.Str("lastNameTH"),
                    FirstnameEN = m.Str("firstNameEN"), MiddlenameEN = m.Str("middleNameEN"), LastnameEN = m.Str("lastNameEN"), TitleEN = m.Str("title") },
            });
        });

        api.MapPost("/Otp/RequestOtp", async (HttpContext c) =>
        {
            var b = await Body(c);
            var type = b.Int("otpType");
            var to = type == 2 ? b.Str("email") : b.Str("phoneNo");
            if (string.IsNullOrWhiteSpace(to)) return J(c, E(null, type == 2 ? "E-mail is required" : "Phone number is required", 400));
            return J(c, E(new { appName = b.Str("appName"), refNumber = s.IssueOtp(to, type), phoneNo = b.Str("phoneNo"), email = b.Str("email"), otpDigit = (object)null, otpType = type }));
        });

        api.MapPost("/Otp/VerifyOtp", async (HttpContext c) =>
        {
            var b = await Body(c);
            var refNo = b.Str("refNumber") ?? "";
            if (!s.Otps.TryGetValue(refNo, out var otp)) return J(c, E(false, "OTP reference not found", 400));
            if (otp.Until < DateTime.Now) { s.Otps.Remove(refNo); return J(c, E(false, "OTP has expired", 400)); }
            if (otp.Code != b.Str("otpDigit")?.Trim()) return J(c, E(false, "OTP is incorrect", 400));
            s.Otps.Remove(refNo);
            return J(c, E(true));
        });

        // Registration: the person's account (a new one, or theirs again), linked to the member their card or
        // passport names, and a token for it; a prospect with no policy registers with the mobile number
        // alone. Details the app leaves blank come from the member's record.
        api.MapPost("/Personal", async (HttpContext c) =>
        {
            var b = await Body(c);
            if (!b.Has("idCardNo") && !b.Has("passportNo") && !b.Has("mobileNo")) return J(c, new { Token = "" });
            var u = s.FindUser(b.Str("idCardNo"), b.Str("passportNo")) ?? new User { Id = Guid.NewGuid() };
            u.M = s.FindMember(b.Str("idCardNo"), b.Str("passportNo"));
            u.P = new JsonObject();
            foreach (var k in Profile)
                u.P[k] = b.Has(k) && !(k == "birthDate" && b.Date(k) == default) ? b.Str(k) : u.M.Str(k) ?? "";
            u.P["createdDate"] = DateTime.Now.ToString("s");
            u.P["version"] = 0;
            s.Users[u.Id] = u;
            return J(c, new { Token = s.Token(u) });
        });

        user.MapGet("/Personal", (HttpContext c) => J(c, Info(s, U(c).P, U(c).M, U(c).Id)));

        // A relative's details as the claim pages need them: only someone in the user's family.
        user.MapGet("/Personal/GetRelateInfo", (HttpContext c) =>
        {
            var m = s.Family(U(c)).FirstOrDefault(f => f.Str("memberNo") == Q(c, "memberNo"));
            return m == null ? J(c, Info(s, new JsonObject(), null, Guid.Empty), 404) : J(c, Info(s, m, m, Guid.Empty));
        });

        // E-mail, phone, LINE and Facebook changes apply at once; a name change goes in as a request for the
        // insurer's staff, with the names it asks for and its documents, and is written to the console as their
        // mailbox would show it. Each gets a batch number.
        user.MapPut("/Personal", async (HttpContext c) =>
        {
            var (b, u) = (await Body(c), U(c));
            var type = b.Str("changeType") ?? "";
            if (type != "1" && !Changes.ContainsKey(type))
                return J(c, new { BatchNo = "", IsSuccess = false });
            var batch = s.Next("CH");
            if (type == "1")
            {
                u.Requests.Add(new JsonObject { ["batchNo"] = batch, ["change"] = b.DeepClone() });
                Console.WriteLine($"[Name change {batch}] {b.Str("firstNameTH")} {b.Str("lastNameTH")} / {b.Str("firstNameEN")} {b.Str("lastNameEN")}");
            }
            else foreach (var k in Changes[type]) u.P[k] = b.Str(k) ?? "";
            u.P["version"] = u.P.Int("version") + 1;
            u.P["modifiedDate"] = DateTime.Now.ToString("s");
            return J(c, new { BatchNo = batch, IsSuccess = true });
        });

        // Log-in with the passcode: the PIN is checked on the phone; the server sees the token.
        foreach (var lang in new[] { "", "TH", "EN" })
            user.MapPost("/PassCode" + lang, (HttpContext c) => { U(c).P["lastLogin"] = DateTime.Now.ToString("s"); return J(c, E("OK")); });

        api.MapGet("/Consent", (HttpContext c) =>
        {
            var u = s.UserOf(c.Request.Headers["ApiUserToken"]);
            return J(c, (u?.Consents ?? new()).Where(r => r.Str("ConsentVersion") == Q(c, "version")).ToArr());
        });

        user.MapPost("/Consent", async (HttpContext c) =>
        {
            var (b, u) = (await Body(c), U(c));
            var parts = b.Arr("ConsentList").ToList();
            if (parts.Count == 0 || parts.Any(p => s.Seed["consentVersions"]?[p.Str("ConsentVersion") ?? ""] is not JsonNode n || p.Int("Part") < 1 || p.Int("Part") > (int)n))
                return J(c, new { UserID = u.Id, Success = false });
            foreach (var p in parts)
            {
                u.Consents.RemoveAll(r => r.Str("ConsentVersion") == p.Str("ConsentVersion") && r.Int("Part") == p.Int("Part"));
                u.Consents.Add(new JsonObject
                {
                    ["ID"] = Guid.NewGuid(), ["UserID"] = u.Id, ["UserStatus"] = b.Str("UserStatus"), ["MemberNo"] = b.Str("MemberNo"), ["IdCardNo"] = b.Str("IdCardNo"),
                    ["PassportNo"] = b.Str("PassportNo"), ["MobileNo"] = b.Str("MobileNo"), ["Email"] = b.Str("Email"), ["ConsentVersion"] = p.Str("ConsentVersion"),
                    ["Part"] = p.Int("Part"), ["AcceptFlag"] = p.Str("AcceptFlag"), ["UpdateDate"] = DateTime.Now.ToString("s"),
                });
            }
            return J(c, new { UserID = u.Id, Success = true });
        });
    }

    static string Digits(string s) => s == null ? null : new string(s.Where(char.IsDigit).ToArray());

    // UserInfoResponseModel: the profile (or a member's record) with what the insurer knows of the member.
    public static JsonObject Info(Store s, JsonObject p, JsonObject m, Guid id)
    {
        var r = new JsonObject();
        foreach (var k in Profile) r[k] = p.Str(k) ?? "";
        if (r.Date("birthDate") == default) r["birthDate"] = "0001-01-01T00:00:00";
        var bank = s.Banks.GetValueOrDefault(m.Str("memberNo") ?? "") ?? m;
        r["id"] = id == Guid.Empty ? m.Str("memberNo") : id.ToString();
        r["memberNo"] = m.Str("memberNo") ?? "";
        r["policyStatus"] = m.Strs("policies").Any();
        r["createdDate"] = p.Str("createdDate");
        r["modifiedDate"] = p.Str("modifiedDate");
        r["version"] = p.Int("version");
        r["imgDocChangeName"] = new JsonArray();
        r["imgDocCardPersonal"] = new JsonArray();
        r["claimPaidToFlag"] = m.Str("claimPaidToFlag") ?? "";
        r["memberAccountNo"] = bank.Str("accountNo") ?? "";
        r["memberBankName"] = bank.Str("bankName") ?? "";
        r["HasBankData"] = bank.Has("accountNo");
        r["HasBauCategory"] = m.Strs("policies").Any(n => s.Policy(n).Str("CareCardCategory") == "BAU");
        r["isTopUp"] = m.Bool("isTopUp");
        return r;
    }
}
