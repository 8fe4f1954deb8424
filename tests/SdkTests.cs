/*
 * Runs the SDK's member, profile, score, rank, category and purchase calls against an in-process
 * REST server on a loopback port, and checks both the answers handed to callbacks and the rows the
 * server stores. xUnit builds a new instance for each test, so every test gets a fresh server, an
 * empty session and member, a reset engine host and a new DrabeRa object. Parallel runs are
 * disabled because Config, ServiceInit and DrabeRa.Instance are static. Call starts a request and
 * pumps engine frames until its callback fires. WaitForRow pumps frames the same way until a
 * server table holds a matching row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviNia;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The SDK against the REST stand-in on a free loopback port, callbacks delivered by DrabeRa's
// Update on the engine stand-in's frames.
public class SdkTests : IDisposable
{
    /// <summary>
    /// The server takes the session credentials from Config when the test instance is built.
    /// Because of that, a test that changes Config.SESSION_PASSWORD must put it back, or later
    /// tests' servers would expect the wrong password.
    /// </summary>
    readonly DreamFactory.Server server = new DreamFactory.Server(Config.SESSION_EMAIL, Config.SESSION_PASSWORD);

    /// <summary>
    /// Start(0) lets the server choose a free port, so Port can only be read after Start, and the
    /// REST URL is built from it.
    /// </summary>
    public SdkTests()
    {
        server.Start(0);
        Config.DF_REST_URL = "http://127.0.0.1:" + server.Port + "/rest";
        // Clearing session and member means every test begins with no session and no logged-in
        // member.
        ServiceInit.session = null;
        ServiceInit.member = null;
        Host.Reset();
        // The old instance is cleared before a new DrabeRa object is created, so the tests run on
        // this object's frames and not on one left from an earlier test.
        DrabeRa.Instance = null;
        new GameObject("DrabeRa").AddComponent<DrabeRa>();
    }

    /// <summary>
    /// Stops this test's server so its port and tables do not outlive the test.
    /// </summary>
    public void Dispose() { server.Stop(); }

    /// <summary>
    /// The callback stores the result and raises a flag, and RunUntil advances frames until the
    /// flag is set. The test fails with "no callback" if it never is. The returned result can be
    /// null, as in the guest test's failing lookup.
    /// </summary>
    internal static AAResult Call(Action<DrabeRaDelegate> start)
    {
        AAResult answer = null;
        bool called = false;
        start(r => { answer = r; called = true; });
        Assert.True(Host.RunUntil(() => called), "no callback");
        return answer;
    }

    /// <summary>
    /// Tables are read under the same lock the tests take when they edit them, since the server can
    /// touch them while frames run.
    /// </summary>
    void WaitForRow(string table, Func<Newtonsoft.Json.Linq.JObject, bool> match)
    {
        Assert.True(Host.RunUntil(() => { lock (server.tables) return server.Table(table).Any(match); }), "no " + table + " row");
    }

    /// <summary>
    /// Sign-up needs a parent object and an appid. Every test here uses "app".
    /// </summary>
    AAResult SignUp(string email, string pwd)
    {
        return Call(cb => new MemberSignUp { parent = DrabeRa.Instance, appid = "app" }.signup(email, pwd, cb));
    }

    [Fact]
    public void GuestLoginGivesANewMemberThenTheSameAAidOnTheSameDevice()
    {
        // Guest aaids are four characters ending in "1". Sign-up aaids end in "2", as the filler
        // rows further down show.
        AAResult first = Call(cb => DrabeRa.Instance.loginAsGuest("app", cb));
        Assert.Equal("Success", first.value["Status"]);
        string aaid = (string)first.value["AAid"];
        Assert.Equal(4, aaid.Length);
        Assert.EndsWith("1", aaid);
        WaitForRow("member", m => (string)m["aaid"] == aaid && (string)m["isGuest"] == "Y");
        WaitForRow("access_log", l => (string)l["aaid"] == aaid);
        Assert.True(DrabeRa.Instance.isGuestLogin());

        // Only the member is dropped, so the second guest login on the same device must come back
        // with the same AAid.
        ServiceInit.member = null;
        AAResult again = Call(cb => DrabeRa.Instance.loginAsGuest("app", cb));
        Assert.Equal(aaid, again.value["AAid"]);
        Assert.Equal("Success", again.value["Status"]);

        // A null row makes every member lookup on the server fail, and the SDK then passes null to
        // the callback instead of a result.
        lock (server.tables) server.Table("member").Add(null); // the server now fails every member lookup
        Assert.Null(Call(cb => DrabeRa.Instance.loginAsGuest("app", cb)));
    }

    [Fact]
    public void SignUpThenLoginChecksThePassword()
    {
        Assert.Equal("Success", SignUp("ann@example.com", "secret").value["Status"]);
        WaitForRow("member", m => (string)m["email"] == "ann@example.com");
        Newtonsoft.Json.Linq.JObject stored;
        lock (server.tables) stored = server.Table("member").Single();
        // The password is stored encrypted, not as given, and Converter.OpenSSLDecrypt turns it
        // back into the original text.
        Assert.NotEqual("secret", (string)stored["pwd"]);
        Assert.Equal("secret", Converter.OpenSSLDecrypt((string)stored["pwd"]));

        AAResult ok = Call(cb => new MemberLogin { appid = "app" }.login("ann@example.com", "secret", cb));
        Assert.Equal("Success", ok.value["Status"]);
        // Login returns the aaid the server stored at sign-up.
        Assert.Equal(stored["aaid"].ToString(), ok.value["AAid"]);
        AAResult wrong = Call(cb => new MemberLogin { appid = "app" }.login("ann@example.com", "guess", cb));
        Assert.Equal("Incorrect login information", wrong.value["Error"]);

        Assert.Equal("Email address has already been used", SignUp("ann@example.com", "other").value["Error"]);

        // Every aaid the next sign-up can get is taken, so the server refuses to store the member.
        lock (server.tables) server.Table("member").AddRange(Enumerable.Range(0, 1000).Select(i => new Newtonsoft.Json.Linq.JObject { ["aaid"] = i.ToString("D3") + "2" }));
        // The filler rows hold three digits plus "2", from "0002" to "9992", which is all 1000
        // such aaids. The sign-up therefore fails, and no one is left logged in.
        Assert.Equal("Failed", SignUp("bob@example.com", "pw").value["Status"]);
        Assert.False(DrabeRa.Instance.isLoggedIn());
    }

    [Fact]
    public void ProfileUpdatesReachTheServerAndNeedAMember()
    {
        // Profile changes are refused before anyone logs in.
        AAResult refused = Call(cb => new MemberUpdate().changeProfile("Ann", null, null, cb));
        Assert.Equal("Error: No valid user information in current session", refused.value["Error"]);

        string aaid = (string)Call(cb => DrabeRa.Instance.loginAsGuest("app", cb)).value["AAid"];
        WaitForRow("member", m => (string)m["aaid"] == aaid);
        Assert.Equal("Success", Call(cb => new MemberUpdate().changeProfile("Ann", "F01", "MY", cb)).value["Status"]);
        WaitForRow("member", m => (string)m["displayName"] == "Ann" && (string)m["profilePicId"] == "F01" && (string)m["country"] == "MY");
        Assert.Equal("Success", Call(cb => new MemberUpdate().changeDisplayName("Bea", cb)).value["Status"]);
        // Changing only the display name leaves the country stored by the earlier profile change.
        WaitForRow("member", m => (string)m["displayName"] == "Bea" && (string)m["country"] == "MY");
    }

    [Fact]
    public void ASubmittedScoreComesBackFromEveryScoreQuery()
    {
        string aaid = (string)Call(cb => DrabeRa.Instance.loginAsGuest("app", cb)).value["AAid"];
        WaitForRow("member", m => (string)m["aaid"] == aaid);
        Assert.Equal("Success", Call(cb => new SubmitBoardValue().submit("app", "1500", "7", "3", "2", "1", cb)).value["Status"]);
        // The second submit sends only iqpoints and nulls for the rest. The retrieval below still
        // shows 1500 coins, so null fields keep their stored values.
        Assert.Equal("Success", Call(cb => new SubmitBoardValue().submit("app", null, "9", null, null, null, cb)).value["Status"]);

        MemberBoardValue mine = (MemberBoardValue)Call(cb => new RetrieveBoardValue().retrieve("app", cb)).value["MemberScore"];
        Assert.Equal("1500", mine.coins);
        Assert.Equal("9", mine.iqpoints);
        // A guest member's display name comes back as "Guest".
        Assert.Equal("Guest", mine.displayName);
        Assert.Equal("1", Call(cb => new RetrieveRankValue().retrieve("app", "coins", cb)).value["MemberRank"]);
        var rich = (List<RowFortuneHundred>)Call(cb => new RetrieveFortuneHundred().retrieve("app", 100, cb)).value["List"];
        Assert.Equal("1500", rich.Single().coins);
        var clever = (List<RowIqChampion>)Call(cb => new RetrieveIqChampion().retrieve("app", 100, cb)).value["List"];
        Assert.Equal("9", clever.Single().iqpoints);
    }

    /// <summary>
    /// Rank is one plus the members in the same appid with more coins. With 900 already in "app"
    /// and 100 submitted, the rank is 2. The 9000 row under "other" does not count.
    /// </summary>
    [Fact]
    public void RankCountsTheMembersAhead()
    {
        lock (server.tables)
        {
            server.Table("am_score").Add(new Newtonsoft.Json.Linq.JObject { ["appid"] = "app", ["aaid"] = "x1", ["coins"] = "900" });
            server.Table("am_score").Add(new Newtonsoft.Json.Linq.JObject { ["appid"] = "other", ["aaid"] = "x2", ["coins"] = "9000" });
        }
        Call(cb => DrabeRa.Instance.loginAsGuest("app", cb));
        // Before the member has submitted anything, rank reports no record rather than a position.
        Assert.Equal("No record found for this member", Call(cb => new RetrieveRankValue().retrieve("app", "coins", cb)).value["Error"]);
        Call(cb => new SubmitBoardValue().submit("app", "100", null, null, null, null, cb));
        Assert.Equal("2", Call(cb => new RetrieveRankValue().retrieve("app", "coins", cb)).value["MemberRank"]);
    }

    [Fact]
    public void PurchaseLogIsStoredAndLongDetailsAreRefused()
    {
        Call(cb => DrabeRa.Instance.loginAsGuest("app", cb));
        Assert.Equal("Success", Call(cb => new RecordInAppPurchase().record("gold_1000", "app", cb)).value["Status"]);
        WaitForRow("inapp_purchase_log", l => (string)l["details"] == "gold_1000");
        // A purchase detail of 301 characters is refused, while the 300-character limit named in
        // the error still allows shorter ones.
        AAResult longOne = Call(cb => new RecordInAppPurchase().record(new string('x', 301), "app", cb));
        Assert.Equal("Error: Purchase Details exceed 300 characters", longOne.value["Error"]);
    }

    [Fact]
    public void MemberCategoriesRoundTrip()
    {
        Call(cb => DrabeRa.Instance.loginAsGuest("app", cb));
        AAResult none = Call(cb => DrabeRa.Instance.retrieveMemberCategoryStatus("app", cb));
        Assert.Equal("No record found for this member", none.value["Error"]);
        var unlocked = new Dictionary<string, string> { { "0Unlock", "1" }, { "3Unlock", "1" } };
        // Category keys are the category name plus "Unlock", each mapped to "1".
        Assert.Equal("Success", Call(cb => DrabeRa.Instance.submitMemberCategoryStatus("app", unlocked, cb)).value["Status"]);
        var rows = ((RecordMemberCategory)Call(cb => DrabeRa.Instance.retrieveMemberCategoryStatus("app", cb)).value["MemberCategory"]).record;
        Assert.Equal(new[] { "0Unlock", "3Unlock" }, rows.Select(r => r.category).OrderBy(c => c));
        // Categories are kept per appid, so another app's retrieval has no MemberCategory entry.
        Assert.DoesNotContain("MemberCategory", Call(cb => DrabeRa.Instance.retrieveMemberCategoryStatus("other", cb)).value.Keys);
    }

    [Fact]
    public void ARefusedSessionAndAMissingMemberAreReported()
    {
        // With the wrong password, the session request is refused and ServiceInit.session stays
        // null.
        Config.SESSION_PASSWORD = "wrong";
        try
        {
            AAResult refused = Call(cb => new RetrieveBoardValue().retrieve("app", cb));
            Assert.Equal("Error: Session not initiated", refused.value["Error"]);
            Assert.Null(ServiceInit.session);
        }
        finally { Config.SESSION_PASSWORD = "game-session"; }
        // With the password back, a session opens, but with no member logged in the submit is
        // refused.
        AAResult noMember = Call(cb => new SubmitBoardValue().submit("app", "1", null, null, null, null, cb));
        Assert.Equal("Error: No valid user information in current session", noMember.value["Error"]);
    }
}
