// Stands in for the health plan's logging GraphQL microservice: the mutations addExceptionLog and
// addAuditLog store the entry in memory (per started instance) and answer it in a one-element list
// with a new logId and logDate = now (UTC, sent without an offset).
using System.Collections.Concurrent;
using GraphQL;
using GraphQL.Types;

namespace StubServer;

public static class LoggingApi
{
    public static ISchema Make()
    {
        var store = new LogStore();
        return Schemas.Make(new LoggingQuery(store), new LoggingMutation(store));
    }
}

public sealed class LogStore
{
    private int _lastId;
    public ConcurrentQueue<object> Entries { get; } = new();

    public string NextId() => Interlocked.Increment(ref _lastId).ToString();

    public T Add<T>(T entry)
    {
        Entries.Enqueue(entry);
        return entry;
    }
}

/// <summary>GraphQL needs a query root: it tells how many entries are stored.</summary>
public sealed class LoggingQuery : ApiQuery
{
    public LoggingQuery(LogStore store) : base("LoggingQuery")
    {
        Field<IntGraphType>("logCount").Resolve(c => store.Entries.Count);
    }
}

public sealed class LoggingMutation : ApiQuery
{
    public LoggingMutation(LogStore store) : base("LoggingMutation")
    {
        var exception = Rows<ExceptionLog>("addExceptionLog");
        foreach (var name in new[] { "userId", "exceptionUrl", "exceptionMsg", "exceptionType", "exceptionSource", "clientId", "clientName" })
            exception.Argument<StringGraphType>(name);
        exception.Resolve(c => new List<ExceptionLog>
        {
            store.Add(new ExceptionLog
            {
                LogId = store.NextId(),
                UserId = Text(c, "userId"),
                ExceptionUrl = Text(c, "exceptionUrl"),
                ExceptionMsg = Text(c, "exceptionMsg"),
                ExceptionType = Text(c, "exceptionType"),
                ExceptionSource = Text(c, "exceptionSource"),
                ClientId = Text(c, "clientId"),
                ClientName = Text(c, "clientName"),
                LogDate = StandInData.Iso(DateTime.UtcNow),
            }),
        });

        var audit = Rows<AuditLog>("addAuditLog");
        foreach (var name in new[] { "userId", "pageUrl", "description", "clientId", "clientName" })
            audit.Argument<StringGraphType>(name);
        audit.Resolve(c => new List<AuditLog>
        {
            store.Add(new AuditLog
            {
                LogId = store.NextId(),
                UserId = Text(c, "userId"),
                PageUrl = Text(c, "pageUrl"),
                Description = Text(c, "description"),
                ClientId = Text(c, "clientId"),
                ClientName = Text(c, "clientName"),
                LogDate = StandInData.Iso(DateTime.UtcNow),
            }),
        });
    }
}

public sealed class ExceptionLog
{
    public string LogId { get; set; }
    public string ClientId { get; set; }
    public string ClientName { get; set; }
    public string UserId { get; set; }
    public string ExceptionUrl { get; set; }
    public string ExceptionMsg { get; set; }
    public string ExceptionType { get; set; }
    public string ExceptionSource { get; set; }
    public string LogDate { get; set; }
}

public sealed class AuditLog
{
    public string LogId { get; set; }
    public string ClientId { get; set; }
    public string ClientName { get; set; }
    public string UserId { get; set; }
    public string PageUrl { get; set; }
    public string Description { get; set; }
    public string LogDate { get; set; }
}
