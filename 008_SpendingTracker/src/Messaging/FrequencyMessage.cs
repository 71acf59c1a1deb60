/*
 * Holds two integers, Period and Type, which are set once in the constructor and cannot be changed
 * from outside.
 */
namespace SpendingTracker;

public class FrequencyMessage
{
    public FrequencyMessage(int period, int type)
    {
        Period = period;
        Type = type;
    }
    public int Period { get; private set; }
    public int Type { get; private set; }
}
