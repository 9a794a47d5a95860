// Stand-in for the ABCObjects unit: objects that show themselves on the window through
// Rendering.ObjectRenderer.drawRect when they are made, moved or destroyed, and buttons among them.
// It holds only the members that the program calls.
using System.Collections;
using System.Drawing;
using Rendering;

namespace ABCObjects {

public delegate void ClickHandler();
public delegate void ClickExtHandler(ButtonABC b);

public class ABCObjects
{
    public static ObjectsABCArray Objects;
    internal static Graphics measure;

    public static void RedrawObjects() {
        ObjectRenderer.drawRect(new Rectangle(Point.Empty, GraphABC.GraphABC.GraphBufferBitmap().Size));
    }

    /// <summary>
    /// The topmost visible UI object that holds the point, or null.
    /// </summary>
    public static ObjectABC UIElementUnderPoint(int x, int y) {
        for (int i = ObjectRenderer.UiObjectList.Count - 1; i >= 0; i--) {
            ObjectABC obj = (ObjectABC)ObjectRenderer.UiObjectList[i];
            if (obj.Visible && obj.Bounds.Contains(x, y)) return obj;
        }
        return null;
    }
}

public class ObjectsABCArray
{
    public readonly ArrayList List;
    public ObjectsABCArray(ArrayList list) { List = list; }
}

public abstract class ObjectABC
{
    public int Left, Top, Width, Height;
    public bool Visible = true;
    protected Color color;

    public Rectangle Bounds { get { return new Rectangle(Left, Top, Width, Height); } }
    public bool IntersectRect(Rectangle r) { return Bounds.IntersectsWith(r); }
    public abstract void Draw(int x, int y, Graphics g);

    /// <summary>
    /// Places the object, puts it in its list and draws it.
    /// </summary>
    protected void Show(int x, int y, int w, int h, Color c, ArrayList list) {
        Left = x; Top = y; Width = w; Height = h; color = c;
        list.Add(this);
        ObjectRenderer.drawRect(Bounds);
    }
    public void MoveOn(int dx, int dy) {
        Rectangle old = Bounds;
        Left += dx; Top += dy;
        ObjectRenderer.drawRect(Rectangle.Union(old, Bounds));
    }
    public void Destroy() {
        ABCObjects.Objects.List.Remove(this);
        ObjectRenderer.UiObjectList.Remove(this);
        ObjectRenderer.drawRect(Bounds);
    }
}

public class PictureABC : ObjectABC
{
    Image picture;
    /// <summary>
    /// file is found from the folder that the program starts in; backslashes are kept.
    /// </summary>
    public PictureABC(int x, int y, string file) {
        picture = Image.FromFile(file.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        Show(x, y, picture.Width, picture.Height, Color.Empty, ABCObjects.Objects.List);
    }
    public override void Draw(int x, int y, Graphics g) { g.DrawImage(picture, x, y, Width, Height); }
}

/// <summary>
/// (x, y) is the centre.
/// </summary>
public class CircleABC : ObjectABC
{
    public CircleABC(int x, int y, int r, Color c) { Show(x - r, y - r, 2 * r, 2 * r, c, ABCObjects.Objects.List); }
    public override void Draw(int x, int y, Graphics g) {
        using (Brush b = new SolidBrush(color)) g.FillEllipse(b, x, y, Width - 1, Height - 1);
        g.DrawEllipse(Pens.Black, x, y, Width - 1, Height - 1);
    }
}

public class RectangleABC : ObjectABC
{
    protected RectangleABC() {}
    public RectangleABC(int x, int y, int w, int h, Color c) { Show(x, y, w, h, c, ABCObjects.Objects.List); }
    public override void Draw(int x, int y, Graphics g) {
        using (Brush b = new SolidBrush(color)) g.FillRectangle(b, x, y, Width - 1, Height - 1);
        g.DrawRectangle(Pens.Black, x, y, Width - 1, Height - 1);
    }
}

public class TextABC : ObjectABC
{
    string text;
    Font font;
    public TextABC(int x, int y, int size, string text, Color c) {
        this.text = text;
        font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Pixel);
        Size s = Size.Ceiling(ABCObjects.measure.MeasureString(text, font));
        Show(x, y, s.Width, s.Height, c, ABCObjects.Objects.List);
    }
    public override void Draw(int x, int y, Graphics g) {
        using (Brush b = new SolidBrush(color)) g.DrawString(text, font, b, x, y);
    }
}

/// <summary>
/// A UI object: it lives in ObjectRenderer.UiObjectList and is drawn over the other objects.
/// </summary>
public class ButtonABC : RectangleABC
{
    string text;
    public ClickHandler OnClick;
    public ClickExtHandler OnClickExt;
    public ButtonABC(int x, int y, int w, int h, string text, Color c) {
        this.text = text;
        Show(x, y, w, h, c, ObjectRenderer.UiObjectList);
    }
    public override void Draw(int x, int y, Graphics g) {
        base.Draw(x, y, g);
        using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            g.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, new RectangleF(x, y, Width, Height), f);
    }
}
}
namespace aa {

public class bm
{
    public static void es() {
        ABCObjects.ABCObjects.measure = Graphics.FromImage(new Bitmap(1, 1));
    }
}
}
