// Stands in for the health plan's servers: the identity server and the GraphQL microservices that
// MemberMobileApp talks to, plus the geocoder behind Xamarin.Forms.Maps. One ASP.NET Core program,
// started on its own (dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080) or
// in-process by the host and the tests (ServerStandIn.StartAsync). Each started instance keeps its
// own state (tokens, revocations, log entries, member confirmations) in memory.
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace StubServer;

public static class ServerStandIn
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    /// <summary>
    /// Builds the server; command-line args work as for any ASP.NET Core program (--urls).
    /// quiet: only warnings and errors are logged (for in-process use, whose console is the host's).
    /// </summary>
    public static WebApplication Build(string[] args, bool quiet = false)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(ServerStandIn).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(DefaultUrl);
        builder.Logging.ClearProviders();
        builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        if (!quiet) builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

        var app = builder.Build();
        var data = StandInData.Load();
        var identity = new IdentityState(data);

        Identity.Map(app, identity);
        app.MapGet("/geocode", (HttpRequest request) => Results.Json(data.Geocode(request.Query["address"])));
        GraphQLEndpoint.Map(app, identity, Schemas.Create(data));
        return app;
    }

    /// <summary>Starts an instance in-process; the default binds a free port on 127.0.0.1.</summary>
    public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0")
    {
        var app = Build(new[] { "--urls", url }, quiet: true);
        await app.StartAsync();
        return app;
    }

    /// <summary>The address the started instance really listens on, e.g. http://127.0.0.1:41234 (no trailing slash).</summary>
    public static string BaseAddress(this WebApplication app) =>
        app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()
            .Addresses.First().TrimEnd('/');
}

public static class Program
{
    public static void Main(string[] args) => ServerStandIn.Build(args).Run();
}
