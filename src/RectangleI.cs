using System;
using System.ComponentModel;
using System.Drawing;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A rectangle in whole pixels, written to XML as X, Y, Width and Height. It converts to and
    /// from System.Drawing.Rectangle in both directions. It is empty when all four numbers are 0,
    /// so default(RectangleI) is empty.
    /// </summary>
    [Serializable]
    public struct RectangleI
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private int xField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int yField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int widthField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int heightField;

        public int X
        {
            get { return xField; }
            set { xField = value; }
        }

        public int Y
        {
            get { return yField; }
            set { yField = value; }
        }

        public int Width
        {
            get { return widthField; }
            set { widthField = value; }
        }

        public int Height
        {
            get { return heightField; }
            set { heightField = value; }
        }

        public bool IsEmpty
        {
            get { return xField == 0 && yField == 0 && widthField == 0 && heightField == 0; }
        }

        public static implicit operator Rectangle(RectangleI rectangle)
        {
            return new Rectangle(rectangle.xField, rectangle.yField, rectangle.widthField, rectangle.heightField);
        }

        public static implicit operator RectangleI(Rectangle rectangle)
        {
            return new RectangleI { X = rectangle.X, Y = rectangle.Y, Width = rectangle.Width, Height = rectangle.Height };
        }
    }
}
