/*
 * Wraps a single note string that is fixed at construction and passed through unchanged.
 */
namespace SpendingTracker;

public class NoteMessage
{
    public NoteMessage(string note)
    {
        Note = note;
    }
    public string Note { get; private set; }
}
