/*
 * Returns 0, 1, 2 and so on by atomically incrementing a counter that starts at -1; Reset puts it
 * back to -1, so the next ID is 0 again.
 */
using System.Threading;

namespace QuavaRel.ActionProtocol.Helpers.Generators
{
    internal class IdGeneratorSimpleIncrement : IIdGenerator
    {
        private int _currentId;

        public int CurrentId => _currentId;

        public int MaxValue => int.MaxValue;

        public IdGeneratorSimpleIncrement()
        {
            _currentId = -1;
        }

        public int GenerateId()
        {
            return Interlocked.Increment(ref _currentId);
        }

        public void Reset()
        {
            _currentId = -1;
        }
    }
}
