/*
 * Keeps, for each of four sections, a map from option to PortalFieldState. The constructor builds
 * every section through GetWorkModeProperties, with every option Disabled except
 * CowsWithoutTagsReport, which starts Invisible. PortalWorkMode later turns every existing option
 * in every section to Enabled. Sections is public and settable, so a whole section map can also be
 * replaced from outside.
 */
using System.Collections.Generic;
using System.Linq;


namespace GALSAZA.Core.Models
{
    public class WorkModes
    {
        public WorkModes()
        {
            // Each section gets its own newly built dictionary, so changing one section's states
            // never affects another. DoNotBreed appears as a separate entry in both BatchAction
            // and EditCowCard.
            Sections = new Dictionary<WorkModeSections, Dictionary<WorkModeOptions, PortalFieldState>>
            {
                { WorkModeSections.BatchAction, GetWorkModeProperties(WorkModeSections.BatchAction) },
                { WorkModeSections.EditCowCard, GetWorkModeProperties(WorkModeSections.EditCowCard) },
                { WorkModeSections.DetailViewActions, GetWorkModeProperties(WorkModeSections.DetailViewActions) },
                { WorkModeSections.ListViewActions, GetWorkModeProperties(WorkModeSections.ListViewActions) }
            };
        }

        public Dictionary<WorkModeSections, Dictionary<WorkModeOptions, PortalFieldState>> Sections { get; set; }

        /// <summary>
        /// Sets every option in every section to Enabled, including CowsWithoutTagsReport, which
        /// began Invisible. It only overwrites existing entries and never adds options a section
        /// lacks, so after a whole section has been replaced only that section's own keys are
        /// enabled.
        /// </summary>
        public void PortalWorkMode()
        {
            foreach (WorkModeSections section in Sections.Keys.ToList())
            {
                Dictionary<WorkModeOptions, PortalFieldState> value = Sections[section];

                // The keys are copied with ToList, so the loop walks a snapshot while values in
                // the same dictionary are being overwritten.
                foreach (WorkModeOptions key in value.Keys.ToList())
                {
                    value[key] = PortalFieldState.Enabled;
                }
            }
        }

        private Dictionary<WorkModeOptions, PortalFieldState> GetBatchActionProperties()
        {
            return new Dictionary<WorkModeOptions, PortalFieldState>();
        }

        /// <summary>
        /// Returns a new dictionary holding the given section's options. A section with no case
        /// returns an empty dictionary. Add throws on a duplicate key, so each option can be listed
        /// only once per case.
        /// </summary>
        private Dictionary<WorkModeOptions, PortalFieldState> GetWorkModeProperties(WorkModeSections type)
        {
            // We want to initialize all options to disabled at the application start up (low performance cost).
            // and after we get answer from the server we will decide what is enable according to the business model.
            var result = new Dictionary<WorkModeOptions, PortalFieldState>();

            switch (type)
            {
                case WorkModeSections.BatchAction:

                    // BatchAction holds seven options, all starting Disabled.
                    result.Add(WorkModeOptions.RemoveTags, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.Insimination, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.PregnancyTest, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.Calving, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.MoveCowsToGroup, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.DoNotBreed, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.SetTag, PortalFieldState.Disabled);

                    break;

                case WorkModeSections.EditCowCard:

                    // EditCowCard holds seventeen field options, including DeleteCow.
                    result.Add(WorkModeOptions.BirthDate, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.BirthDateTime, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.BookNumber, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.Breed, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.BurnNumber, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.DoNotBreed, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.Group, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.ISOTagNumber, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.Lactation, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.LastAiDate, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.LastAiTime, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.LastCalving, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.LastCalvingTime, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.PregnancyTestDate, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.PregnancyTestResult, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.RenrevelTagNumber, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.DeleteCow, PortalFieldState.Disabled);

                    break;

                case WorkModeSections.DetailViewActions:

                    // DetailViewActions has the single option EditCow.
                    result.Add(WorkModeOptions.EditCow, PortalFieldState.Disabled);

                    break;

                case WorkModeSections.ListViewActions:

                    result.Add(WorkModeOptions.AddCow, PortalFieldState.Disabled);
                    result.Add(WorkModeOptions.BatchActions, PortalFieldState.Disabled);
                    // This is the only option that starts Invisible rather than Disabled.
                    result.Add(WorkModeOptions.CowsWithoutTagsReport, PortalFieldState.Invisible);

                    break;
            }

            return result;
        }
    }
}
