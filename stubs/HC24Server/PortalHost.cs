// Stand-in for the HC24 herd portal web API (https://*.app.example/api/), served on 127.0.0.1.
// JSON in the shapes of GALSAZA.Core's models; Basic auth against the seeded users;
// errors as {Message, ModelErrors}; POSTs and DELETEs change the farm's state.
using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace HC24Server
{
    public static class PortalHost
    {
        public static WebApplication Create(int port, PortalState state = null)
        {
            state = state ?? new PortalState();
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();

            // Every call but the login needs the Basic credentials of an active user.
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value.TrimEnd('/').ToLowerInvariant();
                if (path != "/api/account/login")
                {
                    JsonObject user;
                    lock (state.Lock) user = Authenticate(state, context.Request);
                    if (user == null)
                    {
                        await Error(context, StatusCodes.Status401Unauthorized, "Authorization has been denied for this request.", null, null);
                        return;
                    }
                    context.Items["user"] = user;
                }
                await next();
            });

            var api = app.MapGroup("/api");

            api.MapPost("/account/login", async (HttpContext context) =>
            {
                var login = await ReadBody(context);
                lock (state.Lock)
                {
                    var user = state.FindUser((string)login["UserName"]);
                    if (user == null || (string)user["Password"] != (string)login["Password"])
                        return Fail(400, "Incorrect user name or password", "login", "incorrect_Username_passowrd_error");
                    if (!VersionAllowed((string)login["MobileVersion"], (string)state.Seed["MinMobileVersion"]))
                        return Fail(400, "Version not allowed", "version", "Version_Not_Allowed");
                    if ((bool?)user["Suspended"] == true)
                        return Fail(400, "Business model suspended", "bizmodel", "bizmodel_suspended_error");
                    return Json(new JsonObject { ["UserName"] = (string)user["UserName"] });
                }
            });

            api.MapGet("/session", () => { lock (state.Lock) return Json(new JsonArray(state.Seed["Session"].DeepClone())); });

            api.MapGet("/translations", (string locale) =>
            {
                lock (state.Lock)
                {
                    var translations = new JsonObject();
                    foreach (var pair in state.Seed["Translations"].AsObject())
                        translations[pair.Key] = new JsonObject { ["SingleForm"] = (string)pair.Value };
                    return Json(new JsonObject { ["Locale"] = locale, ["TranslationVersion"] = 1, ["Translations"] = translations });
                }
            });

            api.MapGet("/configuration", (HttpContext context) => { lock (state.Lock) return Json(new JsonArray(state.Configuration(User(context)).DeepClone())); });

            api.MapPost("/account/privacypolicy", (HttpContext context) =>
            {
                lock (state.Lock) state.Configuration(User(context))["PrivacyPolicyApproved"] = true;
                return Results.Ok();
            });

            api.MapPost("/push/register", async (HttpContext context) =>
            {
                var push = await ReadBody(context);
                lock (state.Lock) User(context)["Push"] = push;
                return Results.Ok();
            });

            api.MapGet("/about", (HttpContext context) =>
            {
                lock (state.Lock)
                {
                    var about = state.Seed["About"].DeepClone().AsObject();
                    var configuration = state.Configuration(User(context));
                    about["PrivacyPolicyUrl"] = configuration["PrivacyPolicyUrl"]?.DeepClone();
                    about["PlatformAgreementUrl"] = configuration["PlatformAgreementUrl"]?.DeepClone();
                    return Json(about);
                }
            });

            api.MapGet("/kpis/{farmId:int}", (int farmId) =>
            {
                lock (state.Lock)
                {
                    if (farmId != (int)state.Seed["Session"]["SelectedFarmId"])
                        return Fail(404, "Farm not found", "farmId", "farm_not_found");
                    var kpis = state.Seed["Kpis"];
                    int Count(string report) => state.Reports[report].AsArray().Count;
                    int Percent(int part, int whole) => whole == 0 ? 0 : (int)Math.Round(100.0 * part / whole);
                    // Heat detection: the open (not pregnant) cows in the heat report; herd health: the cows not to check.
                    var open = state.Cows.Where(c => (bool?)c["Pregnant"] != true).Select(c => (int)c["Id"]).ToList();
                    var rumination = kpis["RuminationMinutes"].DeepClone();
                    rumination["TotalMinutes"] = (int)Math.Round(state.Cows.Average(c => (int)c["Rumination"]));
                    var worstRoutine = state.Reports["grouproutine"].AsArray()
                        .SelectMany(r => new[] { (string)r["RuminationRoutine"], (string)r["ActivityRoutine"] })
                        .Select(r => Array.IndexOf(new[] { "NotAvailable", "Intermediate", "High" }, r)).DefaultIfEmpty(0).Max();
                    return Json(new JsonObject
                    {
                        ["CowsInHeat"] = new JsonObject { ["NumberOfCows"] = Count("heat"), ["WeeklyAverage"] = kpis["CowsInHeatWeeklyAverage"].DeepClone() },
                        ["CowsToCheck"] = new JsonObject { ["NumberOfCows"] = Count("health"), ["WeeklyAverage"] = kpis["CowsToCheckWeeklyAverage"].DeepClone() },
                        ["RuminationMinutes"] = rumination,
                        ["InStress"] = Count("distress"),
                        ["NotDetected"] = Count("noid"),
                        // A farm without tag checks has only the not-identified count.
                        ["TagsToCheck"] = state.Reports.ContainsKey("tagstocheck") ? (JsonNode)Count("tagstocheck") : null,
                        ["TechAlerts"] = Count("technical"),
                        ["GroupRoutineGroupsCount"] = Count("grouproutine"),
                        ["GroupRoutineAlert"] = Count("grouproutine"),
                        ["HeatStressCount"] = Count("heatstress"),
                        ["FreshCowsCount"] = Count("freshcow"),
                        ["HDRPercentage"] = Percent(state.Reports["heat"].AsArray().Count(r => open.Contains((int)r["CowSiloID"])), open.Count),
                        ["HerdHealthPercentage"] = Percent(state.Cows.Count - Count("health"), state.Cows.Count),
                        ["AlertMaxRanking"] = worstRoutine,
                        ["HasData"] = true,
                        ["LastUpdatedAt"] = state.HoursSinceLastData,
                        ["PassedThreshold"] = true
                    });
                }
            });

            api.MapGet("/reports/{report}", (string report) =>
            {
                lock (state.Lock)
                {
                    var name = report.ToLowerInvariant() == "heattoai" ? "heat" : report.ToLowerInvariant();
                    if (!state.Reports.ContainsKey(name))
                        return Fail(404, "Unknown report", "report", "report_not_found");
                    var rows = state.Reports[name].AsArray().Select(r => r.AsObject());
                    if (report.ToLowerInvariant() == "heattoai")
                        rows = rows.Where(state.IsForAi);
                    var result = new JsonArray(rows.Select(r => (JsonNode)RowOf(state, name, r)).ToArray());
                    return Json(ReportResult(state, result));
                }
            });

            api.MapGet("/cows", (bool? withTags) =>
            {
                lock (state.Lock)
                {
                    var cows = state.Cows.Select(c =>
                    {
                        var record = new JsonObject { ["CowCode"] = (int)c["Id"], ["CowNum"] = (string)c["CowNumber"] };
                        if (withTags == true)
                            record["TagNum"] = c["Tag"] == null ? "" : c["Tag"].ToString();
                        return (JsonNode)record;
                    });
                    return Json(new JsonArray(cows.ToArray()));
                }
            });

            api.MapGet("/cows/{id:int}", (int id) =>
            {
                lock (state.Lock)
                {
                    var cow = state.FindCow(id);
                    return cow == null ? Fail(404, "Cow not found", "id", "cow_not_found") : Json(state.CowCard(cow));
                }
            });

            api.MapGet("/groups", () =>
            {
                lock (state.Lock)
                    return Json(new JsonArray(state.Groups.Select(g => (JsonNode)new JsonObject { ["Id"] = (int)g["GroupId"], ["GroupId"] = (int)g["GroupId"], ["Name"] = (string)g["Name"] }).ToArray()));
            });

            api.MapGet("/tags/unassigned", () =>
            {
                lock (state.Lock)
                {
                    var tags = state.UnassignedTags.Select((t, i) => (JsonNode)new JsonObject { ["Id"] = i + 1, ["ScrTagNumber"] = (long)t });
                    return Json(ReportResult(state, new JsonArray(tags.ToArray())));
                }
            });

            api.MapGet("/notes", (int cowId) =>
            {
                lock (state.Lock)
                    return Json(new JsonArray(state.Notes.Where(n => (int)n["CowId"] == cowId).Select(n => n.DeepClone()).ToArray()));
            });

            api.MapPost("/notes", async (HttpContext context) =>
            {
                var note = await ReadBody(context);
                lock (state.Lock)
                {
                    var cowId = (int?)note["CowId"] ?? 0;
                    var text = (string)note["Text"];
                    if (state.FindCow(cowId) == null)
                        return Fail(400, "Cow not found", "CowId", "cow_not_found");
                    if (string.IsNullOrWhiteSpace(text))
                        return Fail(400, "The note is empty", "Text", "note_empty");
                    var id = state.Notes.Select(n => (int)n["Id"]).DefaultIfEmpty(0).Max() + 1;
                    var stored = new JsonObject { ["Id"] = id, ["CowId"] = cowId, ["Date"] = (string)note["Date"] ?? DateTime.Now.ToString("s"), ["Text"] = text };
                    state.Notes.Add(stored);
                    return Json(stored.DeepClone());
                }
            });

            api.MapDelete("/notes/{id:int}", (int id) =>
            {
                lock (state.Lock)
                {
                    var note = state.Notes.FirstOrDefault(n => (int)n["Id"] == id);
                    if (note == null)
                        return Fail(404, "Note not found", "id", "note_not_found");
                    state.Notes.Remove(note);
                    return Json(note);
                }
            });

            api.MapPost("/batchactions", async (HttpContext context) =>
            {
                var action = await ReadBody(context);
                lock (state.Lock)
                    return BatchActions.Apply(state, action);
            });

            api.MapGet("/cowgraphs/{graph}/{id:int}", (string graph, int id) =>
            {
                lock (state.Lock)
                {
                    var cow = state.FindCow(id);
                    if (cow == null)
                        return Fail(404, "Cow not found", "id", "cow_not_found");
                    switch (graph.ToLowerInvariant())
                    {
                        case "changes": return Json(Series.CowChanges(cow));
                        case "rumination24h": return Json(Series.Rumination24h(cow));
                        case "milkyield": return Json(Series.MilkYield(cow));
                        default: return Fail(404, "Unknown graph", "graph", "graph_not_found");
                    }
                }
            });

            api.MapGet("/groupgraphs/{graph}/{groupId:int}", (string graph, int groupId, int? type) =>
            {
                lock (state.Lock)
                {
                    var group = state.FindGroup(groupId);
                    if (group == null)
                        return Fail(404, "Group not found", "groupId", "group_not_found");
                    var routine = state.Reports["grouproutine"].AsArray().FirstOrDefault(r => (int)r["GroupId"] == groupId);
                    switch (graph.ToLowerInvariant())
                    {
                        case "routine": return Json(Series.GroupRoutine(group, routine, type ?? 1, state.Seed["GroupEvents"]));
                        case "heatstress": return Json(Series.HeatStress(group, state.Seed["GroupEvents"]));
                        default: return Fail(404, "Unknown graph", "graph", "graph_not_found");
                    }
                }
            });

            api.MapGet("/milk", () => { lock (state.Lock) return Json(state.Seed["Milk"].DeepClone()); });

            return app;
        }

        static JsonObject RowOf(PortalState state, string report, JsonObject row)
        {
            switch (report)
            {
                case "grouproutine":
                case "heatstress":
                    var group = state.FindGroup((int)row["GroupId"]);
                    var result = row.DeepClone().AsObject();
                    result["GroupName"] = (string)group["Name"];
                    result["GroupNumber"] = (int)group["GroupId"];
                    return result;
                case "technical":
                    return row.DeepClone().AsObject();
                default:
                    return state.CowReportRow(row);
            }
        }

        static JsonObject ReportResult(PortalState state, JsonArray rows) => new JsonObject
        {
            ["Result"] = rows,
            ["Meta"] = new JsonObject { ["TotalResults"] = rows.Count, ["Offset"] = 0, ["Limit"] = rows.Count, ["LastUpdatedAt"] = state.HoursSinceLastData, ["PassedThreshold"] = true }
        };

        static JsonObject Authenticate(PortalState state, HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string credentials;
            try { credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())); }
            catch (FormatException) { return null; }
            var separator = credentials.IndexOf(':');
            if (separator < 0)
                return null;
            var user = state.FindUser(credentials.Substring(0, separator));
            if (user == null || (string)user["Password"] != credentials.Substring(separator + 1) || (bool?)user["Suspended"] == true)
                return null;
            return user;
        }

        static bool VersionAllowed(string mobileVersion, string minVersion)
        {
            Version version;
            return Version.TryParse(mobileVersion ?? "", out version) && version >= Version.Parse(minVersion);
        }

        static JsonObject User(HttpContext context) => (JsonObject)context.Items["user"];

        static async System.Threading.Tasks.Task<JsonObject> ReadBody(HttpContext context)
        {
            try { return JsonNode.Parse(await new System.IO.StreamReader(context.Request.Body).ReadToEndAsync()) as JsonObject ?? new JsonObject(); }
            catch (System.Text.Json.JsonException) { return new JsonObject(); }
        }

        public static IResult Json(JsonNode node) => Results.Content(node.ToJsonString(), "application/json");

        public static IResult Fail(int status, string message, string key, string code) =>
            Results.Content(new JsonObject { ["Message"] = message, ["ModelErrors"] = new JsonObject { [key] = code } }.ToJsonString(), "application/json", Encoding.UTF8, status);

        static System.Threading.Tasks.Task Error(HttpContext context, int status, string message, string key, string code)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            var body = new JsonObject { ["Message"] = message, ["ModelErrors"] = key == null ? null : new JsonObject { [key] = code } };
            return context.Response.WriteAsync(body.ToJsonString());
        }
    }
}
