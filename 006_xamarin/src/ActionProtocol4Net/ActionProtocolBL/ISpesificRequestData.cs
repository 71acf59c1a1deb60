/*
 * Tracks a get-variable-DB request: it keeps the requested names and counts the non-null ones.
 * StringResolved is called once per answered name and returns true on the answer that matches that
 * count.
 */
using System;
using QuavaRel.ActionProtocol.Exceptions;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    public class GetVarDBsRequestData : ISpecificRequestData
    {
        private int _nameNumber;
        private int _nameAnswered;

        public GetVarDBsRequestData(String[] names)
        {
            if (names == null)
                throw new System.NullReferenceException();
            Names = names;
            // Only non-null entries count, because packets are built only for those. For example,
            // {"a", null, "b"} gives 2, so the second call returns true and a third call throws
            // OverflowException.
            _nameNumber = Array.FindAll(names, name => name != null).Length;
        }

        // variableNames
        public String[] Names { get; private set; }


        public bool StringResolved()
        {
            _nameAnswered++;
            if (_nameAnswered == _nameNumber)
            {
                return true;
            }
            else if (_nameAnswered < _nameNumber)
            {
                return false;
            }
            else
               throw new System.OverflowException();
        }
    }
}
