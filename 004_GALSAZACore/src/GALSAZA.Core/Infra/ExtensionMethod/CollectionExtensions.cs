using System.Collections.Generic;
using System.Linq;

namespace GALSAZA.Core.Infra.ExtensionMethod
{
    public static class CollectionExtensions
    {
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        public static T GetItemInIndex<T>(this IList<T> source, int index)
        {
            return source != null && index >= 0 && index < source.Count ? source[index] : default(T);
        }
    }
}
