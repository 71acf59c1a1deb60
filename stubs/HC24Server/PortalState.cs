// Stand-in for the herd portal's data: one farm seeded from seed.json, changed by the POST and DELETE calls.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace HC24Server
{
    public class PortalState
    {
        public readonly object Lock = new object();
        public JsonObject Seed { get; }
        public JsonArray Users => Seed["Users"].AsArray();
        public JsonArray Cows => Seed["Cows"].AsArray();
        public JsonArray Groups => Seed["Groups"].AsArray();
        public JsonArray Notes => Seed["Notes"].AsArray();
        public JsonArray UnassignedTags => Seed["UnassignedTags"].AsArray();
        public JsonObject Reports => Seed["Reports"].AsObject();

        public PortalState(string seedJson = null)
        {
            if (seedJson == null)
            {
                using (var stream = typeof(PortalState).Assembly.GetManifestResourceStream("HC24Server.seed.json"))
                using (var reader = new StreamReader(stream))
                    seedJson = reader.ReadToEnd();
            }
            Seed = JsonNode.Parse(seedJson).AsObject();
        }

        public JsonObject FindUser(string userName) =>
            Users.Select(u => u.AsObject()).FirstOrDefault(u => string.Equals((string)u["UserName"], userName, StringComparison.OrdinalIgnoreCase));

        public JsonObject FindCow(int id) => Cows.Select(c => c.AsObject()).FirstOrDefault(c => (int)c["Id"] == id);

        public JsonObject FindGroup(int groupId) => Groups.Select(g => g.AsObject()).FirstOrDefault(g => (int)g["GroupId"] == groupId);

        public JsonObject Configuration(JsonObject user) => Seed["Configurations"][(string)user["Plan"]].AsObject();

        /// <summary>Whole hours since the farm's last data came in (the KPIs' and reports' LastUpdatedAt).</summary>
        public string HoursSinceLastData => ((int)(DateTime.Now - DateTime.Parse((string)Seed["LastDataTime"])).TotalHours).ToString();

        public static ulong UnixSeconds(string date) =>
            date == null ? 0 : (ulong)(DateTime.Parse(date) - new DateTime(1970, 1, 1)).TotalSeconds;

        public static string DateOf(ulong unixSeconds) =>
            new DateTime(1970, 1, 1).AddSeconds(unixSeconds).ToString("yyyy-MM-ddTHH:mm:ss");

        /// <summary>The cow card as the portal gives it (Unix-second dates).</summary>
        public JsonObject CowCard(JsonObject cow)
        {
            var group = FindGroup((int)cow["GroupId"]);
            var card = new JsonObject
            {
                ["Id"] = (int)cow["Id"],
                ["FarmId"] = 1,
                ["CowNumber"] = (string)cow["CowNumber"],
                ["BookNumber"] = "B" + (string)cow["CowNumber"],
                ["BurnNumber"] = "X" + (string)cow["CowNumber"],
                ["RenrevelTagNumber"] = cow["Tag"]?.DeepClone(),
                ["IsoTagNumber"] = 982000000000000 + (int)cow["Id"],
                ["GroupNumber"] = (int)cow["GroupId"],
                ["GroupName"] = (string)group["Name"],
                ["DoNotBreed"] = (bool?)cow["DoNotBreed"] ?? false,
                ["Lactation"] = (int)cow["Lactation"],
                ["DimAge"] = (int)cow["DimAge"],
                ["BirthDateUnixTime"] = UnixSeconds((string)cow["Birth"]),
                ["IsPositivePregnancyTest"] = (bool?)cow["Pregnant"],
                ["PregnancyProbability"] = "None"
            };
            foreach (var (field, key) in new[] { ("LastCalvingDateUnixTime", "Calving"), ("LastAiDateUnixTime", "Ai"), ("PregnancyDateUnixTime", "Pregnancy") })
            {
                if (cow[key] != null)
                    card[field] = UnixSeconds((string)cow[key]);
            }
            return card;
        }

        /// <summary>The cow fields every cow report row carries (BaseCowReportRecord).</summary>
        public JsonObject CowReportRow(JsonObject row)
        {
            var result = row.DeepClone().AsObject();
            var cow = FindCow((int)row["CowSiloID"]);
            var group = FindGroup((int)cow["GroupId"]);
            result["CowID"] = 9000 + (int)cow["Id"];
            result["CowNum"] = (string)cow["CowNumber"];
            result["GroupNumber"] = (int)cow["GroupId"];
            result["GroupName"] = (string)group["Name"];
            result["Pregnant"] = (bool?)cow["Pregnant"] ?? false;
            result["DoNotBreed"] = (bool?)cow["DoNotBreed"] ?? false;
            result["DimAge"] = (int)cow["DimAge"];
            return result;
        }

        /// <summary>Heat rows of cows that may still be inseminated: not pregnant, not DNB, no AI reported since the heat began.</summary>
        public bool IsForAi(JsonObject row)
        {
            var cow = FindCow((int)row["CowSiloID"]);
            var aiDate = cow["Ai"] == null ? DateTime.MinValue : DateTime.Parse((string)cow["Ai"]);
            return !((bool?)cow["Pregnant"] ?? false) && !((bool?)cow["DoNotBreed"] ?? false) && aiDate < DateTime.Now.AddDays(-1);
        }
    }
}
