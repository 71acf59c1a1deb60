/*
 * Hands out IDs that count up from 0 and wrap back to 0 once the counter equals MaxValue, so
 * MaxValue itself is never returned; with maxValue 3 the sequence is 0, 1, 2, 0, 1 and so on. When
 * built with synchronized true, GenerateId and Reset run under one shared lock; otherwise they do
 * no locking.
 */
namespace QuavaRel.ActionProtocol.Helpers.Generators
{
    internal class IdGeneratorMaxValue : IIdGenerator
    {
        private object _lockObj = new object();

        public bool Synchronized { get; private set; }

        public int CurrentId { get; private set; }

        public int MaxValue { get; private set; }

        public IdGeneratorMaxValue(int maxValue, bool synchronized)
        {
            CurrentId = 0;
            MaxValue = maxValue;
            Synchronized = synchronized;
        }

        public int GenerateId()
        {
            if (Synchronized)
            {
                lock (_lockObj)
                {
                    // The wrap test is equality, so with a MaxValue of 0 or below the counter
                    // never matches again after the first call and just keeps rising.
                    if (CurrentId == MaxValue)
                    {
                        CurrentId = 0;
                    }
                    return CurrentId++;
                }
            }
            else
            {
                if (CurrentId == MaxValue)
                {
                    CurrentId = 0;
                }
                return CurrentId++;
            }
        }

        public void Reset()
        {
            if (Synchronized)
            {
                lock (_lockObj)
                {
                    CurrentId = 0;
                }
            }
            else
            {
                CurrentId = 0;
            }
        }
    }
}
