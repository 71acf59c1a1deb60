// Stand-in for the portal's batch actions (PortalBatchAction): the cow events the app records.
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace HC24Server
{
    public static class BatchActions
    {
        // PortalBatchAction.ActionType, in its order.
        enum ActionType { RemoveTags, ReportAi, ReportPregnanacyTest, Calving, DoNotBreed, MoveCowToGroup, SetTag }

        public static IResult Apply(PortalState state, JsonObject action)
        {
            var cows = action["Cows"]?.AsArray().Select(c => state.FindCow((int)c)).ToList();
            if (cows == null || cows.Count == 0 || cows.Any(c => c == null))
                return PortalHost.Fail(400, "Cow not found", "Cows", "cow_not_found");
            var date = PortalState.DateOf((ulong?)action["ActionDate"] ?? 0);
            var numericValue = (long?)action["NumericValue"] ?? 0;
            var booleanValue = (bool?)action["BooleanValue"] ?? false;

            foreach (var cow in cows)
            {
                switch ((ActionType)((int?)action["Action"] ?? -1))
                {
                    case ActionType.ReportAi:
                        cow["Ai"] = date;
                        break;
                    case ActionType.ReportPregnanacyTest:
                        cow["Pregnancy"] = date;
                        cow["Pregnant"] = booleanValue;
                        break;
                    case ActionType.Calving:
                        cow["Calving"] = date;
                        cow["Lactation"] = (int)cow["Lactation"] + 1;
                        cow["DimAge"] = 0;
                        cow["Pregnant"] = false;
                        cow.Remove("Ai");
                        cow.Remove("Pregnancy");
                        break;
                    case ActionType.DoNotBreed:
                        cow["DoNotBreed"] = booleanValue;
                        break;
                    case ActionType.MoveCowToGroup:
                        if (state.FindGroup((int)numericValue) == null)
                            return PortalHost.Fail(400, "Group not found", "NumericValue", "group_not_found");
                        cow["GroupId"] = (int)numericValue;
                        break;
                    case ActionType.SetTag:
                        if (state.Cows.Any(c => c != cow && (long?)c["Tag"] == numericValue))
                            return PortalHost.Fail(400, "The tag is assigned to another cow", "NumericValue", "tag_already_assigned");
                        var unassigned = state.UnassignedTags.FirstOrDefault(t => (long)t == numericValue);
                        if (unassigned != null)
                            state.UnassignedTags.Remove(unassigned);
                        if (cow["Tag"] != null)
                            state.UnassignedTags.Add((long)cow["Tag"]);
                        cow["Tag"] = numericValue;
                        break;
                    case ActionType.RemoveTags:
                        if (cow["Tag"] == null)
                            return PortalHost.Fail(400, "The cow has no tag", "Cows", "cow_has_no_tag");
                        state.UnassignedTags.Add((long)cow["Tag"]);
                        cow["Tag"] = null;
                        break;
                    default:
                        return PortalHost.Fail(400, "Unknown action", "Action", "action_not_supported");
                }
            }
            return Results.Ok();
        }
    }
}
