/*
 * Holds a cow's identifiers, group, breeding state and pregnancy details. Each date is stored in a
 * nullable ulong field named with UnixTime. A DateTime property beside it converts that field
 * through Utilities on read. LastCalvingDate, LastAiDate and PregnancyDate also write it back when
 * given a value, and BirthDate is read-only. ScrTagNumber is a second name for RenrevelTagNumber.
 */
using GALSAZA.Core.Services;
using System;

namespace GALSAZA.Core.Models
{
    public class CowCard
    {
        public string CowNumber { get; set; }
        public string BookNumber { get; set; }
        public string BurnNumber { get; set; }
        public long? RenrevelTagNumber { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public long? ScrTagNumber { get => RenrevelTagNumber; set => RenrevelTagNumber = value; }
        public long? IsoTagNumber { get; set; }
        public int GroupNumber { get; set; }
        public string GroupName { get; set; }
        public bool? DoNotBreed { get; set; }
        public int? Lactation { get; set; }

        /// <summary>
        /// There is no setter, so the birth date can only be changed through BirthDateUnixTime.
        /// </summary>
        public DateTime? BirthDate
        {
            get
            {
                return Utilities.UlongToNullableDateTime(BirthDateUnixTime);
            }
        }
        public DateTime? LastCalvingDate
        {
            get
            {
                return Utilities.UlongToNullableDateTime(LastCalvingDateUnixTime);
            }
            // Assigning null is ignored and the stored time is kept, so this property cannot clear
            // the date. Set LastCalvingDateUnixTime to null to clear it.
            set
            {
                if (value.HasValue)
                {
                    LastCalvingDateUnixTime = Utilities.DateTimeToUlong(value.Value);
                }
            }
        }
        public DateTime? LastAiDate
        {
            get
            {
                return Utilities.UlongToNullableDateTime(LastAiDateUnixTime);
            }
            // Same rule as LastCalvingDate: null leaves LastAiDateUnixTime unchanged.
            set
            {
                if (value.HasValue)
                {
                    LastAiDateUnixTime = Utilities.DateTimeToUlong(value.Value);
                }
            }
        }

        public ulong? BirthDateUnixTime { get; set; }
        public ulong? LastCalvingDateUnixTime { get; set; }
        public ulong? LastAiDateUnixTime { get; set; }

        public DateTime? PregnancyDate
        {
            get
            {
                return Utilities.UlongToNullableDateTime(PregnancyDateUnixTime);
            }
            // Null is ignored here too, leaving PregnancyDateUnixTime as it was.
            set
            {
                if (value.HasValue)
                {
                    PregnancyDateUnixTime = Utilities.DateTimeToUlong(value.Value);
                }
            }
        }
        public ulong? PregnancyDateUnixTime { get; set; }

        public bool? IsPositivePregnancyTest { get; set; }

        public int Id { get; set; }
        public int FarmId { get; set; }
        public int? BreedId { get; set; }

        public int? DimAge { get; set; }

        public PregnancyProbabilityState PregnancyProbability { get; set; }

        public bool SuspectedForAbortion { get; set; }
    }
}
