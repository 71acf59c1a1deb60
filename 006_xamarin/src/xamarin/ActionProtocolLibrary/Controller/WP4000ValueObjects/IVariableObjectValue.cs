using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.Controller.WP4000ValueObjects
{
    public interface IVariableObjectValue
    {
        /// <summary>
        /// Fills the value from raw bytes. StringRepresentation reflects the last call.
        /// </summary>
        void Unmarshal(byte[] bytes);

        DotNetType DotNetRepresentationType { get; }

        string StringRepresentation { get; }

        /// <summary>
        /// This method returns data type WP4000Type for current value
        ///
        /// This initially was implemented for adding value in the methods SetIntData() and GetDateAsBytes(),
        /// because there are many intersections between data types of the controller!
        /// </summary>
        WP4000Type TypeOfValue { get; }
    }

    /// <summary>
    /// Typed view. Value gives the decoded value, and GetBytes encodes a user value of the same
    /// type.
    /// </summary>
    public interface IVariableObjectValueGeneric<T> : IVariableObjectValue
    {
        /// <summary>
        /// Method returns converted element
        /// </summary>
        /// <returns>value of the converted element</returns>
        T Value { get; }

        /// <summary>
        /// Method converts userValue according to the target value
        /// </summary>
        /// <param name="userValue">value which should be convert</param>
        /// <returns>An array with bites of userValue</returns>
        byte[] GetBytes(T userValue);
    }
}
