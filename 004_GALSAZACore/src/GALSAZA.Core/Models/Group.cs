/*
 * A named group that Find matches by case-insensitive ordinal name prefix.
 */
namespace GALSAZA.Core.Models
{
    public class Group : IMobileSearchable
    {
        public int Id { get; set; }

        public int GroupId { get; set; }
        public string Name { get; set; }

        public bool Find(string findString)
        {
            // A null Name throws, and an empty findString matches every group.
            return Name.StartsWith(findString, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
