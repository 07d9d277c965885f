// Stand-in: the insurer's back end (see README). ASP.NET Core on loopback only, routes under
// /api/mobile-api, answers computed from the requests, the in-memory store and seed.json beside it.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using Microsoft.Extensions.FileProviders;

namespace Server;

public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    // Builds the server without running it, so a test can StartAsync it in-process.
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = null);
        var urls = builder.Configuration["urls"] ?? "http://127.0.0.1:5080";
        builder.WebHost.UseUrls(urls);
        foreach (var url in urls.Split(';'))
            if (!Uri.TryCreate(url, UriKind.Absolute, out var u) || !(u.IsLoopback || u.Host == "localhost"))
                throw new ArgumentException($"The back end listens on loopback only, not {url}");

        var app = builder.Build();
        var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        // The seed's config as the insurer sets it, overridable at start: --config:maintenance true
        foreach (var c in builder.Configuration.GetSection("config").GetChildren())
            store.Seed["config"]![c.Key] = c.Value;
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "static")), RequestPath = "/static" });

        // One request at a time on the store; the app's fixed Basic credential on every call but the two
        // telemed checks, which the app sends with its user token alone.
        var gate = new SemaphoreSlim(1);
        app.Use(async (c, next) =>
        {
            var path = c.Request.Path.Value ?? "";
            if (path.StartsWith("/api/mobile-api") && !path.Contains("/Benefit/CheckAny") && c.Request.Headers.Authorization != store.Cfg("basicAuth"))
            {
                await Json.J(c, Json.E(null, "Unauthorized", 401), 401).ExecuteAsync(c);
                return;
            }
            await gate.WaitAsync();
            try { await next(c); }
            catch (System.Text.Json.JsonException) { await Json.J(c, Json.E(null, "The request is not valid JSON", 400), 400).ExecuteAsync(c); }
            finally { gate.Release(); }
        });

        var api = app.MapGroup("/api/mobile-api");
        var user = api.MapGroup("").AddEndpointFilter(async (f, next) =>
        {
            var u = store.UserOf(f.HttpContext.Request.Headers["ApiUserToken"]);
            if (u == null) return Json.J(f.HttpContext, Json.E(null, "Unauthorized", 401), 401);
            f.HttpContext.Items["user"] = u;
            return await next(f);
        });
        Accounts.Map(api, user, store);
        AppState.Map(api, user, store);
        Policies.Map(api, user, store);
        Content.Map(api, user, store);
        Points.Map(api, user, store);
        Surveys.Map(api, user, store);
        Services.Map(api, user, store);
        api.MapFallback((HttpContext c) => Json.J(c, Json.E(null, "Not found", 404), 404));
        return app;
    }
}
