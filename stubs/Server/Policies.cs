// Stand-in: the insurer's back end — policies, care cards and benefits, claims with their attachments and
// status, bank names and accounts, tax details, documents.
using System.Text.Json.Nodes;
using static Server.Json;

namespace Server;

internal static class Policies
{
    public static void Map(RouteGroupBuilder api, RouteGroupBuilder user, Store s)
    {
        user.MapGet("/Benefit/BenefitAndCard", (HttpContext c) => J(c, Card(s, U(c).M, "")));
        user.MapGet("/Benefit/BenefitAndCardK10", (HttpContext c) => J(c, Card(s, U(c).M, "")));
        user.MapPost("/Benefit/MemberInquiryBenefitAndCard", async (HttpContext c) =>
        {
            var b = await Body(c);
            return J(c, Card(s, Relative(s, U(c), b.Str("MemberNo")), b.Str("PolicyNo")));
        });
        user.MapPost("/Benefit/MemberBenefit", async (HttpContext c) =>
        {
            var b = await Body(c);
            var policies = Covers(s, Relative(s, U(c), b.Str("MemberNo")), b.Str("PolicyNo"));
            return J(c, new { transactionId = Guid.NewGuid(), responseCode = policies.Count > 0 ? "0000" : "1001", responseMsg = policies.Count > 0 ? "Success" : "No policy found",
                responseData = new { policies = policies.Select(p => new { benefits = p["benefits"] }) } });
        });

        // Those insured on a policy, for the multi-insured card: the user's family on it, by insured type (999 = all).
        user.MapPost("/Benefit/MemberListInquiryByPolicy", async (HttpContext c) =>
        {
            var b = await Body(c);
            var type = b.Str("InsuredType") ?? "999";
            return J(c, s.Family(U(c)).Where(m => m.Strs("policies").Contains(b.Str("PolicyNo")) && (type == "999" || m.Str("insuredType") == type))
                .Select(m => { var p = s.Policy(b.Str("PolicyNo")); return new {
                    InsuredType = m.Str("insuredType"), MemberNo = m.Str("memberNo"), MemberTitle = m.Str("title"), MemberFirstNameEn = m.Str("firstNameEN"), MemberMiddleNameEn = m.Str("middleNameEN"),
                    MemberLastNameEn = m.Str("lastNameEN"), MemberFirstNameTh = m.Str("firstNameTH"), MemberMiddleNameTh = m.Str("middleNameTH"), MemberLastNameTh = m.Str("lastNameTH"),
                    MemberGender = m.Str("gender"), MemberBirthDate = D(m.Date("birthDate")), Nationality = m.Str("nationality"), CampaignId = p.Str("CampaignCode"), PackageId = p.Str("PackageId"),
                    PlanId = p.Str("planID"), PlanDetail = p.Str("planDetail"), ProcessStatus = p.Str("processStatus"), MemberEffDate = p.Str("policyEffDate"), MemberExpDate = p.Str("policyExpDate"),
                    PolicyNo = p.Str("policyNo"), BusinessCategory = p.Str("businessCategory") }; }));
        });

        // The relatives a claim can be made for (not the user: the app lists them after the user's own row).
        user.MapGet("/Benefit/GetMemberListInquiryForClaim", (HttpContext c) =>
        {
            var type = Q(c, "insuredType");
            return J(c, s.Family(U(c)).Where(m => m.Str("memberNo") != U(c).MemberNo && (type == "999" || m.Str("insuredType") == type)).Select(m => new {
                MemberNo = m.Str("memberNo"), MemberTitle = m.Str("title"), MemberFirstNameEn = m.Str("firstNameEN"), MemberMiddleNameEn = m.Str("middleNameEN"), MemberLastNameEn = m.Str("lastNameEN"),
                MemberFirstNameTh = m.Str("firstNameTH"), MemberMiddleNameTh = m.Str("middleNameTH"), MemberLastNameTh = m.Str("lastNameTH"), MemberGender = m.Str("gender"),
                MemberBirthDate = D(m.Date("birthDate")), Nationality = m.Str("nationality"), PolicyNoList = m.Strs("policies") }));
        });

        user.MapGet("/Policy/Card/All", (HttpContext c) => J(c, new { Version = (object)null, StatusCode = 200, Message = "OK", ReasonPhrase = "OK",
            Content = U(c).M.Strs("policies").Select(n => s.Policy(n)).Select(p => new { Status = p.Str("CardStatus"), ImageId = p.Str("policyNo"), Url = p["cardUrls"].Str("FrontEn") }) }));

        user.MapGet("/GuideBook/GetByPolicyValue", (HttpContext c) => J(c, s.List("guideBooks")
            .Where(g => g.Bool("Status") && (!g.Has("businessCategory") || string.Equals(g.Str("businessCategory"), Q(c, "businessCategory"), StringComparison.OrdinalIgnoreCase))).ToArr()));
        user.MapGet("/EService", (HttpContext c) => J(c, E(s.Seed["eservice"])));

        // A claim is received "Processing" with its bill attached, else "Pending" until the bill comes.
        user.MapPost("/Claim/ClaimSubmission", async (HttpContext c) => { return Submit(c, s, await Body(c), false); });
        user.MapPost("/Claim", async (HttpContext c) => { return Submit(c, s, await Body(c), true); });

        user.MapPost("/Claim/Enquiry", async (HttpContext c) =>
        {
            var b = await Body(c);
            return J(c, Status(s, U(c), Relative(s, U(c), b.Str("MemberNo")), b.Strs("PolicyNoList").ToList(), b.Str("SearchLimit")));
        });
        user.MapGet("/Claim", (HttpContext c) => J(c, E(Status(s, U(c), U(c).M, new(), Q(c, "searchLimit")))));

        // Documents asked for on a pending claim: attached, the claim goes on to processing.
        user.MapPost("/Claim/PendingClaim", async (HttpContext c) =>
        {
            var b = await Body(c);
            var family = s.Family(U(c)).Select(m => m.Str("memberNo")).ToList();
            var claim = s.Claims.FirstOrDefault(k => family.Contains(k.Str("memberNo")) && k.Str("batchNo") == b.Str("BatchNo") && (!b.Has("CaseNo") || k.Str("caseNo") == b.Str("CaseNo")));
            var files = b["Attachments"] as JsonArray;
            if (claim == null || claim.Str("claimStatus") != "Pending" || files == null || files.Count == 0)
                return J(c, new { TransactionId = Guid.NewGuid(), ResponseCode = "1001", ResponseMsg = claim == null ? "Claim not found" : claim.Str("claimStatus") != "Pending" ? "No documents are awaited for this claim" : "No document attached", ResponseData = (object)null }, 400);
            (claim["attachments"] ??= new JsonArray()).AsArray().Add(files.DeepClone());
            claim["claimStatus"] = "Processing";
            claim.Remove("message");
            return J(c, new { TransactionId = Guid.NewGuid(), ResponseCode = "0000", ResponseMsg = "Success",
                ResponseData = new { BatchNo = claim.Str("batchNo"), BatchStatus = "Received", CaseNo = claim.Str("caseNo"), CaseStatus = "Processing" } });
        });

        user.MapPost("/Claim/BankAccount", async (HttpContext c) =>
        {
            var b = await Body(c);
            var m = Relative(s, U(c), b.Str("MemberNo"));
            if (m == null || !b.Has("accountNumber") || !b.Has("bankName"))
                return J(c, new { transactionId = Guid.NewGuid(), responseCode = "1001", responseMsg = m == null ? "Member not found" : "Account number and bank are required", responseData = (object)null }, 400);
            s.Banks[m.Str("memberNo")] = new JsonObject { ["accountNo"] = b.Str("accountNumber"), ["bankName"] = b.Str("bankName"), ["bankAttachment"] = b.Str("bankAttachment") };
            return J(c, new { transactionId = Guid.NewGuid(), responseCode = "0000", responseMsg = "Success", responseData = new { batchNo = s.Next("BA"), status = "Received" } });
        });
        user.MapGet("/api/Bank", (HttpContext c) => J(c, s.List("banks").OrderBy(x => x.Int("Squence")).ToArr()));

        // The user's tax details, nationality as a country code ("TH" for a Thai); none sent yet is version 0.
        static JsonObject Tax(User u, string taxNo, bool purpose, int version) => new JsonObject { ["nationality"] = u.P.Str("nationality") == "Thai" ? "TH" : u.P.Str("nationality"),
            ["taxNo"] = taxNo, ["purpose"] = purpose, ["version"] = version };
        user.MapGet("/Tax", (HttpContext c) => J(c, E(U(c).Tax ?? Tax(U(c), "", false, 0))));
        user.MapPost("/Tax", async (HttpContext c) =>
        {
            var (b, u) = (await Body(c), U(c));
            u.Tax = Tax(u, b.Str("taxNo") ?? "", b.Bool("purpose"), (u.Tax?.Int("version") ?? 0) + 1);
            return J(c, E(u.Tax));
        });

        user.MapGet("/Download", (HttpContext c) => J(c, s.List("documents").Where(d => d.Bool("Status")).OrderBy(d => d.Int("Order")).ToArr()));
    }

    // The member named, if the user may see them: the user's own member when none is named.
    static JsonObject Relative(Store s, User u, string memberNo) =>
        string.IsNullOrWhiteSpace(memberNo) ? u.M : s.Family(u).FirstOrDefault(m => m.Str("memberNo") == memberNo);

    // BenefitAndCardResponseModel: the member and their policies (the one named, if any).
    static object Card(Store s, JsonObject m, string policyNo)
    {
        var policies = Covers(s, m, policyNo);
        return new
        {
            transactionId = Guid.NewGuid(), responseCode = policies.Count > 0 ? "0000" : "1001", responseMsg = policies.Count > 0 ? "Success" : "No policy found",
            responseData = new
            {
                memberNo = m.Str("memberNo") ?? "", memberPreferLang = "EN", memberTitleEn = m.Str("title"), memberTitleTh = m.Str("title"), memberFirstNameEn = m.Str("firstNameEN"),
                memberMidleNameEn = m.Str("middleNameEN"), memberLastNameEn = m.Str("lastNameEN"), memberFirstNameTh = m.Str("firstNameTH"), memberMidleNameTh = m.Str("middleNameTH"),
                memberLastNameTh = m.Str("lastNameTH"), memberGender = m.Str("gender"), memberBirthDate = m == null ? null : D(m.Date("birthDate")), memberIdNo = m.Str("idCardNo"),
                memberPassport = m.Str("passportNo"), memberNationality = m.Str("nationality"), policies,
            },
        };
    }

    // The member's policies as their card shows them, each benefit with what remains after the member's
    // paid claims of its kind.
    static List<JsonObject> Covers(Store s, JsonObject m, string policyNo) => m.Strs("policies").Where(n => string.IsNullOrWhiteSpace(policyNo) || n == policyNo).Select(n =>
    {
        var p = s.Policy(n).Clone();
        var main = s.Member(m.Str("mainMemberNo")) ?? m;
        foreach (var (to, from) in new[] { ("MemberNo", "memberNo"), ("InsuredType", "insuredType"), ("InsuredFirstNameEn", "firstNameEN"), ("InsuredLastNameEn", "lastNameEN"),
            ("InsuredFirstNameTh", "firstNameTH"), ("InsuredLastNameTh", "lastNameTH") }) p[to] = m.Str(from);
        foreach (var (to, from) in new[] { ("MiFirstNameEn", "firstNameEN"), ("MiLastNameEn", "lastNameEN"), ("MiFirstNameTh", "firstNameTH"), ("MiLastNameTh", "lastNameTH") }) p[to] = main.Str(from);
        p["memberEffDate"] = p.Str("policyEffDate");
        p["memberExpDate"] = p.Str("policyExpDate");
        foreach (var benefit in p.Arr("benefits").Where(x => x.Int("claimType") > 0))
        {
            var paid = s.Claims.Where(k => k.Str("memberNo") == m.Str("memberNo") && k.Str("policyNo") == n && k.Int("claimType") == benefit.Int("claimType")).Sum(k => k.Num("paid"));
            benefit["benefitRemaining"] = new JsonArray(new JsonObject { ["benefitRemainingNameEn"] = "Baht", ["benefitRemainingNameTh"] = "Baht", ["benefitRemainingValue"] = Amt(benefit.Num("limit") - paid) });
        }
        return p;
    }).ToList();

    static IResult Submit(HttpContext c, Store s, JsonNode b, bool envelope)
    {
        var u = U(c);
        var m = Relative(s, u, b.Str("memberNo"));
        string refusal = m == null || !m.Strs("policies").Any() ? "Member not found" : b.Num("netPresentedAmount") <= 0 ? "The amount must be more than zero"
            : b.Date("treatmentDate") == default || b.Date("treatmentDate") > DateTime.Now ? "The treatment date is not valid" : null;
        object Answer(string code, string msg, object data) => envelope ? E(new { transactionId = Guid.NewGuid(), responseCode = code, responseMsg = msg, responseData = data }, code == "0000" ? "OK" : msg, code == "0000" ? 200 : 400)
            : new { transactionId = Guid.NewGuid(), responseCode = code, responseMsg = msg, responseData = data };
        if (refusal != null) return J(c, Answer("1001", refusal, null), 400);

        var billed = (b["billAttachment"] as JsonArray)?.Count > 0;
        var claim = new JsonObject
        {
            ["batchNo"] = s.Next("B"), ["caseNo"] = s.Next("C"), ["claimNo"] = "", ["claimStatus"] = billed ? "Processing" : "Pending", ["memberNo"] = m.Str("memberNo"),
            ["claimType"] = b.Int("claimType"), ["claimCategory"] = b.Int("claimCategory"), ["policyNo"] = m.Strs("policies").First(),
            ["treatmentDate"] = b.Date("treatmentDate").ToString("yyyy-MM-dd"), ["dischargeDate"] = (b.Date("dischargeDate") == default ? b.Date("treatmentDate") : b.Date("dischargeDate")).ToString("yyyy-MM-dd"),
            ["receivedDate"] = DateTime.Now.ToString("yyyy-MM-dd"), ["paidDate"] = "", ["presented"] = b.Num("netPresentedAmount"), ["paid"] = 0, ["providerEN"] = "", ["providerTH"] = "",
            ["memberName"] = b.Str("memberName"), ["submittedBy"] = u.Id.ToString(),
            ["attachments"] = new JsonArray(new[] { "identificationCardAttachment", "certificateAttachment", "billAttachment", "claimFormAttachment", "otherAttachment" }
                .Select(k => (JsonNode)new JsonObject { ["kind"] = k, ["files"] = b[k]?.DeepClone() ?? new JsonArray() }).ToArray()),
        };
        if (!billed) claim["message"] = new JsonArray(new JsonObject { ["messageEN"] = "Please attach the receipt.", ["messageTH"] = "Please attach the receipt.", ["addDoc"] = true });
        s.Claims.Add(claim);
        return J(c, Answer("0000", "Success", new { batchNo = claim.Str("batchNo"), status = "Received" }));
    }

    // ClaimStatusResponseModel: the member's claims, newest first; a numeric limit keeps that many, any other
    // keeps those received in the past year.
    static object Status(Store s, User u, JsonObject m, List<string> policies, string limit)
    {
        var claims = s.Claims.Where(k => m != null && k.Str("memberNo") == m.Str("memberNo") && (policies.Count == 0 || policies.Contains(k.Str("policyNo"))))
            .OrderByDescending(k => k.Date("receivedDate")).AsEnumerable();
        claims = int.TryParse(limit, out var n) && n > 0 ? claims.Take(n) : claims.Where(k => k.Date("receivedDate") >= DateTime.Today.AddYears(-1));
        var results = claims.Select(k => Result(s, k)).ToList();
        return new { responseCode = "0000", responseMsg = "Success", transactionId = Guid.NewGuid(), responseData = new { results, totalResult = results.Count } };
    }

    static object Result(Store s, JsonObject k)
    {
        var m = s.Member(k.Str("memberNo"));
        var bank = s.Banks.GetValueOrDefault(k.Str("memberNo")) ?? m;
        var (inpatient, accident, status) = (k.Int("claimType") == 1, k.Int("claimCategory") == 2, k.Str("claimStatus"));
        var statusText = s.Seed["claimStatuses"].Str(status);
        var name = $"{m.Str("firstNameEN")} {m.Str("lastNameEN")}";
        string Day(string key) => k.Date(key) == default ? "" : D(k.Date(key));
        return new
        {
            accountNo = bank.Str("accountNo"), admitDate = inpatient ? Day("treatmentDate") : "", bankName = bank.Str("bankName"), batchNo = k.Str("batchNo"), caseNo = k.Str("caseNo"),
            claimNo = k.Str("claimNo"), claimPaidToFlag = m.Str("claimPaidToFlag"), claimStatus = status, claimStatusEN = statusText, claimStatusTH = statusText,
            claimType = inpatient ? "IPD" : "OPD", dischargeDate = Day("dischargeDate"), discountAmt = Amt(0), netPresentAmt = Amt(k.Num("presented")), paidAmt = Amt(k.Num("paid")),
            paidDate = Day("paidDate"), preAuthNo = "", presentedAmt = Amt(k.Num("presented")), providerId = "", providerTH = k.Str("providerTH"), providerEN = k.Str("providerEN"),
            nameClaimPaidTH = name, nameClaimPaidEN = name, receivedDate = Day("receivedDate"), remark = (object)null, reserveNo = "", treatmentDate = Day("treatmentDate"), ClaimClass = (object)null,
            ClaimTypeEn = inpatient ? "In-patient" : "Out-patient", ClaimTypeTh = inpatient ? "In-patient" : "Out-patient", MemberNo = k.Str("memberNo"),
            BenefitTypeDescEn = accident ? "Accident" : "Illness", BenefitTypeDescTh = accident ? "Accident" : "Illness",
            policyExpenseDetail = new[] { new { benefitHead = inpatient ? "IPD" : "OPD", benefitHeadDesc = inpatient ? "In-patient" : "Out-patient", benefitType = inpatient ? "IPD" : "OPD",
                iDC10 = "", iDC9 = "", pendingCode = (object)null, policyNo = k.Str("policyNo"), sn = "1" } },
            message = k.Arr("message").Select((x, i) => new { messageTH = x.Str("messageTH"), messageEN = x.Str("messageEN"), addDoc = x.Bool("addDoc"), isHasFile = false, index = i }),
        };
    }
}
