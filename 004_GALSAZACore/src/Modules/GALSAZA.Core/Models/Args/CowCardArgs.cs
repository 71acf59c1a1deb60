/*
 * Parameter bag for a cow card: id, number and a calving-distress flag.
 */
namespace GALSAZA.Core.Models.Args
{
    public class CowCardArgs
    {
        public int CowId { get; set; }
        public string CowNumber { get; set; }
        public bool IsCalvingDistressAlert { get; set; }
    }
}
