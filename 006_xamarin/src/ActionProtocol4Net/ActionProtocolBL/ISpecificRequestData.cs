namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    /// <summary>
    /// Marker of the data carried by a request.
    /// </summary>
    public interface ISpecificRequestData
    {
    }
}
