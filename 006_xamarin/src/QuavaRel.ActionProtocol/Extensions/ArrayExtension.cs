/*
 * Joins the ToString text of every array element with no separator, so bytes {1, 23} give "123".
 */
using System;
using System.Text;

namespace QuavaRel.ActionProtocol.Extensions
{
    public static class ArrayExtension
    {
        public static string ToStringArray(this Array arr)
        {
            var sb = new StringBuilder();
            foreach (var element in arr)
            {
                sb.Append(element.ToString());
            }

            return sb.ToString();
        }
    }
}
