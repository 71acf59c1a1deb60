namespace SpendingTracker.Models
{
    /// <summary>
    /// Interface for business entity
    /// </summary>
	public interface IBusinessEntity
    {
        /// <summary>
        /// Implementers must expose a writable integer key, not just a readable one.
        /// </summary>
        int Id { get; set; }
    }
}
