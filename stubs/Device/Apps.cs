// The apps the Device knows by name: their assembly, and how a server address is given to them (the setting each app
// reads, written into its private files before it starts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace Device
{
    public sealed class AppEntry
    {
        public string Assembly { get; set; }

        // Points the app at a server: (data dir, server URL).
        public Action<string, string> UseServer { get; set; }

        // Run when no server is given: (data dir).
        public Action<string> NoServer { get; set; }
    }

    public static class Apps
    {
        public static readonly Dictionary<string, AppEntry> Known = new Dictionary<string, AppEntry>
        {
            // HC24 keeps its settings as JSON in files/settings.json; "APIURLOverride" replaces the hard-coded portal URLs.
            // MiConnect (QuavaRel, 006) reaches its controller through the profiles made in the app (IP 127.0.0.1 and the ports).
            ["miconnect"] = new AppEntry { Assembly = "QuavaRel.DiagnosticApp" },
            ["hc24"] = new AppEntry { Assembly = "HC24Android", UseServer = (data, url) => SetJson(Path.Combine(data, "files", "settings.json"), "APIURLOverride", url) },
            // Spending Tracker works offline (its database and preferences are in the data dir). Its remote settings JSON
            // is read from the URL in SPENDINGTRACKER_SETTINGS_URL (`--server`, e.g. a loopback server of a settings.json);
            // without one it points at a closed loopback port, so the hard-coded settings host is never contacted.
            ["spendingtracker"] = new AppEntry
            {
                Assembly = "SpendingTracker",
                UseServer = (data, url) => Environment.SetEnvironmentVariable(SettingsUrl, url),
                NoServer = data => Environment.SetEnvironmentVariable(SettingsUrl, Environment.GetEnvironmentVariable(SettingsUrl) ?? "http://127.0.0.1:9/settings.json"),
            },
        };

        public const string SettingsUrl = "SPENDINGTRACKER_SETTINGS_URL";

        public static void SetJson(string file, string key, string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var json = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new JsonObject() : new JsonObject();
            json[key] = value;
            File.WriteAllText(file, json.ToJsonString());
        }
    }
}
