// Stands in for the HTTP front of the health plan's GraphQL microservices: one POST path per API
// (/graphql/coverage, /graphql/claims, ...), each with its own schema. It takes the body the app's
// RequestProvider sends, {"Query":"...","Variables":""} (keys in any case, Variables a string or an
// object), needs a Bearer token this instance issued, runs the query with GraphQL.NET's
// DocumentExecuter and writes the result with GraphQL.SystemTextJson: {"data":{"Results":[...]}}
// or {"errors":[{"message":...,"locations":[...]}]}.
using System.Text.Json;
using GraphQL;
using GraphQL.Execution;
using GraphQL.SystemTextJson;
using GraphQL.Types;

namespace StubServer;

/// <summary>
/// Serves POST /graphql/{api}: the API name, lowercased, picks the schema (404 if none), and a
/// Bearer token that IdentityState rejects gives 401. Keys of the JSON body match in any case, and
/// values of other kinds are skipped, so string Variables are dropped. Malformed JSON gives 400.
/// Otherwise the query runs and its result, errors included, is written with status 200.
/// </summary>
public static class GraphQLEndpoint
{
    public static void Map(WebApplication app, IdentityState identity, IReadOnlyDictionary<string, ISchema> schemas)
    {
        var executer = new DocumentExecuter();
        var serializer = new GraphQLSerializer(new ErrorInfoProvider(o => o.ExposeExtensions = false));

        app.MapPost("/graphql/{api}", async (HttpContext context, string api) =>
        {
            var response = context.Response;
            if (!schemas.TryGetValue(api.ToLowerInvariant(), out var schema))
            {
                response.StatusCode = 404;
                return;
            }
            if (identity.ValidAccessToken(IdentityState.BearerToken(context.Request)) == null)
            {
                await WriteError(response, 401, "invalid_token");
                return;
            }

            string query = null, operationName = null;
            Inputs variables = null;
            try
            {
                using var body = await JsonDocument.ParseAsync(context.Request.Body, cancellationToken: context.RequestAborted);
                if (body.RootElement.ValueKind != JsonValueKind.Object) throw new JsonException("The body is not a JSON object.");
                foreach (var property in body.RootElement.EnumerateObject())
                {
                    if (Is(property.Name, "query") && property.Value.ValueKind == JsonValueKind.String)
                        query = property.Value.GetString();
                    else if (Is(property.Name, "operationName") && property.Value.ValueKind == JsonValueKind.String)
                        operationName = property.Value.GetString();
                    else if (Is(property.Name, "variables") && property.Value.ValueKind == JsonValueKind.Object)
                        variables = serializer.Deserialize<Inputs>(property.Value.GetRawText());
                }
            }
            catch (JsonException e)
            {
                await WriteError(response, 400, "Invalid request body: " + e.Message);
                return;
            }

            var result = await executer.ExecuteAsync(options =>
            {
                options.Schema = schema;
                options.Query = query;
                options.OperationName = operationName;
                options.Variables = variables;
                options.RequestServices = context.RequestServices;
                options.CancellationToken = context.RequestAborted;
            });
            response.StatusCode = 200;
            response.ContentType = "application/json";
            await serializer.WriteAsync(response.Body, result, context.RequestAborted);
        });
    }

    private static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    private static Task WriteError(HttpResponse response, int status, string message)
    {
        response.StatusCode = status;
        return response.WriteAsJsonAsync(new { errors = new[] { new { message } } });
    }
}
