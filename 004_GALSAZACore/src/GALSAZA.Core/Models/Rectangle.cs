/*
 * Stores four edge coordinates as floats in the order left, top, right, bottom. KPISingleValueData
 * also uses it to carry the two end points of a line.
 */
namespace GALSAZA.Core.Models
{
    public class Rectangle
    {
        #region constructors

        public Rectangle(float left, float top, float right, float buttom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = buttom;
        }
        #endregion

        #region properties

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        #endregion
    }
}
