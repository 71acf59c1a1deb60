namespace SpendingTracker.Utilities
{
    public static class Enums
    {
        public enum RemindersFrequency
        {
            EveryDay,
            EveryWeek,
            EveryMonth,
            Never
        }
    }
}
