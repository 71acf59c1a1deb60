namespace QuavaRel.ActionProtocol.BL.ResultItems
{
    /// <summary>
    /// Marker of an outcome returned from the controller.
    /// </summary>
    public interface IResult
    {
    }
}
