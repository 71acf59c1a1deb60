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
    }

    public static class Apps
    {
        public static readonly Dictionary<string, AppEntry> Known = new Dictionary<string, AppEntry>
        {
            // HC24 keeps its settings as JSON in files/settings.json; "APIURLOverride" replaces the hard-coded portal URLs.
            ["hc24"] = new AppEntry { Assembly = "HC24Android", UseServer = (data, url) => SetJson(Path.Combine(data, "files", "settings.json"), "APIURLOverride", url) },
            // Spending Tracker works offline (its database and preferences are in the data dir).
            ["spendingtracker"] = new AppEntry { Assembly = "SpendingTracker" },
        };

        public static void SetJson(string file, string key, string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var json = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new JsonObject() : new JsonObject();
            json[key] = value;
            File.WriteAllText(file, json.ToJsonString());
        }
    }
}
