namespace QuavaRel.ActionProtocol.Helpers.Generators
{
    /// <summary>
    /// GenerateId returns ids bounded by MaxValue. Reset returns the generator to its start state,
    /// so ids can repeat.
    /// </summary>
    internal interface IIdGenerator
    {
        /// <summary>
        /// Property of max id will be return a value of max possible id. If property HasMaxIndex is true
        /// </summary>
        int MaxValue { get; }

        /// <summary>
        /// Method will return a generated id
        /// </summary>
        /// <returns>next id</returns>
        int GenerateId();

        /// <summary>
        /// Method resets generator to the demand state
        /// </summary>
        void Reset();
    }
}
