/*
 * Splits one key/value pair into a key string and its string dictionary, keeping the same
 * dictionary reference rather than copying it.
 */
using System.Collections.Generic;

namespace SpendingTracker;
public class HelpMessage
{
    public HelpMessage(KeyValuePair<string, Dictionary<string, string>> details)
    {
        Key = details.Key;
        HelpText = details.Value;
    }
    public string Key { get; private set; }
    public Dictionary<string, string> HelpText { get; private set; }
}
