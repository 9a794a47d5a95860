// Stand-in for the GraphABC graphics unit: a Windows Forms window whose client area shows the image
// that GraphWindowGraphics draws on, a background buffer of the same size, and the window's input
// handed to the handlers that the program sets. It holds only the members that the program calls.
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC {

public delegate void RedrawProcedure();
public delegate void MouseDownHandler(int x, int y, int mb);
public delegate void MouseMoveHandler(int x, int y, int mb);
public delegate void KeyPressHandler(char Key);
public delegate void MouseProc(int x, int y, int mb);

public class GraphABCWindow : Form
{
    public string Title { set { Text = value; } }
    public bool IsFixedSize { set { FormBorderStyle = value ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable; MaximizeBox = !value; } }

    /// <summary>
    /// mb is 1 for the left button, 2 for the right one and 0 for none.
    /// </summary>
    public static int MouseButton(MouseEventArgs e) {
        return e.Button == MouseButtons.Left ? 1 : e.Button == MouseButtons.Right ? 2 : 0;
    }
    protected override void OnMouseDown(MouseEventArgs e) {
        base.OnMouseDown(e);
        if (GraphABC.OnMouseDown != null) GraphABC.OnMouseDown(e.X, e.Y, MouseButton(e));
    }
    protected override void OnMouseMove(MouseEventArgs e) {
        base.OnMouseMove(e);
        if (GraphABC.OnMouseMove != null) GraphABC.OnMouseMove(e.X, e.Y, MouseButton(e));
    }
    protected override void OnKeyPress(KeyPressEventArgs e) {
        base.OnKeyPress(e);
        if (GraphABC.OnKeyPress != null) GraphABC.OnKeyPress(e.KeyChar);
    }
    protected override void OnPaint(PaintEventArgs e) {
        lock (GraphABC.sync) e.Graphics.DrawImageUnscaled(GraphABC.windowImage, 0, 0);
    }
}

public class GraphABC
{
    public static RedrawProcedure RedrawProc;
    public static MouseDownHandler OnMouseDown;
    public static MouseMoveHandler OnMouseMove;
    public static KeyPressHandler OnKeyPress;
    /// <summary>
    /// While set, ClearWindow paints the background buffer too.
    /// </summary>
    public static bool DrawInBuffer = true;
    internal static readonly object sync = new object();
    internal static GraphABCWindow window;
    internal static Bitmap windowImage;
    static Bitmap buffer;
    static Graphics windowGraphics;
    static Point pen;

    public static GraphABCWindow Window() { return window; }
    public static Bitmap GraphBufferBitmap() { return buffer; }
    public static Graphics GraphWindowGraphics() { return windowGraphics; }
    public static void LockGraphics() { Monitor.Enter(sync); }
    public static void UnLockGraphics() {
        Monitor.Exit(sync);
        window.Invalidate();
    }
    public static void SetWindowTitle(string title) { window.Text = title; }
    public static void MoveTo(int x, int y) { pen = new Point(x, y); }

    /// <summary>
    /// The client area takes the new size, and the window's image and the buffer are made anew at
    /// that size, cleared to white.
    /// </summary>
    public static void SetWindowSize(int w, int h) {
        window.ClientSize = new Size(w, h);
        windowImage = new Bitmap(w, h);
        buffer = new Bitmap(w, h);
        windowGraphics = Graphics.FromImage(windowImage);
        ClearWindow(Color.White);
    }

    /// <summary>
    /// Paints the window in one colour, and the buffer too while DrawInBuffer is set, then lets
    /// RedrawProc draw the objects over it again.
    /// </summary>
    public static void ClearWindow(Color c) {
        LockGraphics();
        windowGraphics.Clear(c);
        if (DrawInBuffer) using (Graphics g = Graphics.FromImage(buffer)) g.Clear(c);
        UnLockGraphics();
        if (RedrawProc != null) RedrawProc();
    }
}
}
namespace ac {

public class ba
{
    public static void ek() {
        GraphABC.GraphABC.window = new GraphABC.GraphABCWindow();
    }
}
}
namespace z {

public class bi
{
    public static void el() {
        GraphABC.GraphABC.SetWindowSize(640, 480);
    }
}
}
