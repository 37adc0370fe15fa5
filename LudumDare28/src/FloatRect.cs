/*
 * Axis-aligned rectangle in float coordinates with a strict overlap test.
 */
namespace LudumDare28
{
    struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        // Rectangles that only touch along an edge do not intersect
        public bool Intersects(FloatRect other)
        {
            // Each pair compares one edge with the other rectangle's far edge. For example, Left 0
            // Width 10 against Left 10 gives 10 < 10, which is false, so there is no intersection.
            return Left < other.Left + other.Width && other.Left < Left + Width
                && Top < other.Top + other.Height && other.Top < Top + Height;
        }
    }
}
