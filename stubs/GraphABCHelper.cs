// Stand-in for the GraphABCHelper unit: GetView, the part of a bitmap that a rectangle selects.
using System.Drawing;

namespace GraphABCHelper {

public class GraphABCHelper
{
    /// <summary>
    /// A bitmap of r's size that holds what bmp shows under r. Parts of r outside bmp stay
    /// transparent, so a rectangle past the bitmap's edge is no error.
    /// </summary>
    public static Bitmap GetView(Bitmap bmp, Rectangle r) {
        Bitmap view = new Bitmap(r.Width, r.Height);
        using (Graphics g = Graphics.FromImage(view))
            g.DrawImage(bmp, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
        return view;
    }
}
}
