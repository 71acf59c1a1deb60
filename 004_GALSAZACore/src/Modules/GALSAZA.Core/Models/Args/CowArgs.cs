/*
 * Parameter bag that identifies a cow by id and number, plus a view model type name.
 */
namespace GALSAZA.Core.Models.Args
{
    public class CowArgs
    {
        public int CowId { get; set; }
        public string CowNumber { get; set; }
        public string ViewModelType { get; set; }
    }
}
