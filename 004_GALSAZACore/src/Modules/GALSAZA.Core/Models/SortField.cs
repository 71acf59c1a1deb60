/*
 * One sort criterion, a field name and its direction, written out by PageFilter.
 */
using System.Linq.Expressions;

namespace GALSAZA.Core.Models
{
    public class SortField
    {
        public string FieldName { get; set; }
        public SortOrder SortDirection { get; set;}
    }
}
