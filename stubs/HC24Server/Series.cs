// Stand-in for the portal's chart data: 14-day daily and 24-hour series around each cow's and group's levels.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace HC24Server
{
    public static class Series
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        static ulong Unix(DateTime time) => (ulong)(time - Epoch).TotalSeconds;

        static double Wave(int seed, double position, double period) => Math.Sin(2 * Math.PI * position / period + seed);

        static JsonObject IntSeries(int days, Func<int, int?> value, Func<int, bool> isMark = null)
        {
            var start = DateTime.Today.AddDays(-days + 1);
            var points = Enumerable.Range(0, days).Select(i => (JsonNode)new JsonObject
            {
                ["U"] = Unix(start.AddDays(i)),
                ["V"] = value(i),
                ["IsMark"] = isMark != null && isMark(i)
            });
            return new JsonObject { ["GraphPoints"] = new JsonArray(points.ToArray()) };
        }

        static JsonObject DaySeries(Func<int, double?> value)
        {
            var start = DateTime.Today;
            var points = Enumerable.Range(0, 288).Select(i => (JsonNode)new JsonObject { ["U"] = Unix(start.AddMinutes(5 * i)), ["V"] = value(i) });
            return new JsonObject { ["GraphPoints"] = new JsonArray(points.ToArray()) };
        }

        public static JsonObject CowChanges(JsonObject cow)
        {
            var id = (int)cow["Id"];
            return new JsonObject
            {
                ["RuminationChanges"] = IntSeries(14, i => (int)(10 * Wave(id, i, 7))),
                ["ActivityChanges"] = IntSeries(14, i => (int)(20 * Wave(id + 1, i, 5)), i => i == 13 && id % 2 == 0),
                ["MilkYieldChanges"] = IntSeries(14, i => (int)(8 * Wave(id + 2, i, 9)))
            };
        }

        public static JsonObject Rumination24h(JsonObject cow)
        {
            var id = (int)cow["Id"];
            var perHour = (int)cow["Rumination"] / 24.0;
            var start = DateTime.Now.AddHours(-23);
            JsonObject Hourly(double noise) => new JsonObject
            {
                ["GraphPoints"] = new JsonArray(Enumerable.Range(0, 24).Select(i => (JsonNode)new JsonObject
                {
                    ["U"] = Unix(new DateTime(start.Year, start.Month, start.Day, start.Hour, 0, 0).AddHours(i)),
                    ["V"] = (int)Math.Max(0, perHour + noise * perHour * Wave(id, i, 24)),
                    ["IsMark"] = false
                }).ToArray())
            };
            return new JsonObject { ["Rumination"] = Hourly(0.3), ["RawRumination"] = Hourly(0.6) };
        }

        public static JsonObject MilkYield(JsonObject cow)
        {
            var id = (int)cow["Id"];
            var start = DateTime.Today.AddDays(-13);
            var points = Enumerable.Range(0, 14).Select(i => (JsonNode)new JsonObject
            {
                ["Date"] = Unix(start.AddDays(i)),
                ["MilkAmount"] = Math.Round(28 + 4 * Wave(id, i, 10), 1),
                ["RecordType"] = i == 13 ? "Calculated" : "Measured"
            });
            return new JsonObject { ["Series"] = new JsonArray(new JsonObject { ["Name"] = "Milk", ["GraphPoints"] = new JsonArray(points.ToArray()) }) };
        }

        public static JsonObject GroupRoutine(JsonObject group, JsonNode routine, int type, JsonNode groupEvents)
        {
            var id = (int)group["GroupId"];
            var isActivity = type == 1;
            var level = isActivity ? 100.0 : 50.0;
            return new JsonObject
            {
                ["Type"] = type,
                ["GroupName"] = (string)group["Name"],
                ["CurrentSeries"] = DaySeries(i => i < 12 * DateTime.Now.Hour ? level + level * 0.5 * Wave(id, i, 144) : (double?)null),
                ["DailySeries"] = DaySeries(i => level + level * 0.4 * Wave(id, i, 144)),
                ["MaxStdLine"] = DaySeries(i => level * 1.2 + level * 0.4 * Wave(id, i, 144)),
                ["MinStdLine"] = DaySeries(i => level * 0.8 + level * 0.4 * Wave(id, i, 144)),
                ["GroupEvents"] = groupEvents.DeepClone(),
                ["RuminationAlert"] = routine?["RuminationRoutine"]?.DeepClone(),
                ["ActivityAlert"] = routine?["ActivityRoutine"]?.DeepClone()
            };
        }

        public static JsonObject HeatStress(JsonObject group, JsonNode groupEvents)
        {
            var id = (int)group["GroupId"];
            return new JsonObject
            {
                ["Type"] = 2,
                ["GroupName"] = (string)group["Name"],
                ["HeavyBreathing"] = DaySeries(i => Math.Max(0, 20 + 20 * Wave(id, i - 72, 288))),
                ["CurrentSeries"] = DaySeries(i => 50 + 15 * Wave(id, i, 144)),
                ["GroupEvents"] = groupEvents.DeepClone()
            };
        }
    }
}
