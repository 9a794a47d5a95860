/*
 * Draws a board game with pawns, a dice button and a legend, using the GraphABC window and ABC
 * objects. ObjectRenderer keeps two shared object lists and repaints a rectangle by stacking the
 * graph buffer, then scene objects, then UI objects, into a scratch bitmap before copying it to
 * the window. ButtonInput listens to the window's own mouse events, presses the UI element under a
 * left click and fires its click handlers on release. The game class keeps each pawn's centre and
 * a selection flag in static fields: KeyPress sets the flags and MouseMove drags the selected
 * pawn. Main calls EnsureInitialized, then InitializeGame, runs the window, and removes the button
 * handlers once Run returns.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ABCObjects;
using ABCButtons;
using GraphABC;
using PABCSystem;

namespace Rendering {

[ObjectRendererAttribute]
public class ObjectRenderer
{
    /// <summary>
    /// Scene objects painted by drawRect; __InitModule also wraps this same list in
    /// ABCObjects.Objects.
    /// </summary>
    public static ArrayList ObjectList;
    
    /// <summary>
    /// Painted after ObjectList in drawRect, so these objects land over the scene objects.
    /// </summary>
    public static ArrayList UiObjectList;
    public static bool __LockDrawingObjects;
    
    /// <summary>
    /// Scratch image the size of the primary screen; drawRect composes each region in a view of it
    /// at the origin.
    /// </summary>
    public static Bitmap tempbmp;
    
    /// <summary>
    /// Repaints region r while graphics are locked: copies that part of the graph buffer into a
    /// view of tempbmp, draws every visible object that meets r with coordinates shifted by r's
    /// corner, then copies the result onto the window.
    /// </summary>
    public static void drawRect(Rectangle r) {
    GraphABC.GraphABC.LockGraphics();
    // Negative corners are moved to 0 and empty sizes raised to 1, so both views cover at least
    // one pixel.
    if(r.X < 0) r.X=0;
    if(r.Width <=0) r.Width=1;
    if(r.Y < 0) r.Y=0;
    if(r.Height <=0) r.Height=1;
        ObjectABC obj;
        int i;
        Graphics dc;
        bool oldDrawInBuffer;
        Bitmap bufferBitmap=GraphABC.GraphABC.GraphBufferBitmap();
    Bitmap bufferView;
    Bitmap tempView;
    // r1 is the region in buffer coordinates; r2 has the same size placed at the scratch bitmap's
    // top left corner.
    Rectangle r1=new Rectangle(r.Left,r.Top,r.Right-r.Left,r.Bottom-r.Top);
    Rectangle r2=new Rectangle(0,0,r.Right-r.Left,r.Bottom-r.Top);
    tempView=GraphABCHelper.GraphABCHelper.GetView(tempbmp,r2);
    dc=Graphics.FromImage(tempView);
    dc.SmoothingMode=GraphABC.GraphABC.GraphWindowGraphics().SmoothingMode;
    bufferView=GraphABCHelper.GraphABCHelper.GetView(bufferBitmap,r1);
    dc.DrawImageUnscaled(bufferView,0,0);
    bufferView.Dispose();
    bufferView=null;
        // On an empty list lastIndex is -1, so the guard skips the loop; otherwise it runs i from
        // 0 to lastIndex inclusive.
        int lastIndex = ObjectList.Count - 1;
        i=0;
        if (i <= lastIndex) {
            for (;;) {
                obj=(ObjectABC)ObjectList[i];
                if (obj.Visible && obj.IntersectRect(r)) {
                    // Positions are made relative to the region: an object with Left 120 in a
                    // region with Left 100 is drawn at x 20 in the scratch view.
                    obj.Draw(obj.Left-r.Left, obj.Top-r.Top,dc);
                }
                if (i >= lastIndex) break;
                i=i+1;
            }
        }
        
        int lastUiIndex = UiObjectList.Count - 1;
        i=0;
        if (i <= lastUiIndex) {
            for (;;) {
                obj=(ObjectABC)UiObjectList[i];
                if (obj.Visible && obj.IntersectRect(r)) {
                    obj.Draw(obj.Left-r.Left, obj.Top-r.Top,dc);
                }
                if (i >= lastUiIndex) break;
                i=i+1;
            }
        }
    // DrawInBuffer is turned off so the composed image goes to the window graphics and not back
    // into the buffer it was copied from, then restored.
    oldDrawInBuffer=GraphABC.GraphABC.DrawInBuffer;
    GraphABC.GraphABC.DrawInBuffer=false;
    GraphABC.GraphABC.GraphWindowGraphics().DrawImage(tempView,r.Left,r.Top);
    GraphABC.GraphABC.DrawInBuffer=oldDrawInBuffer;
    dc.Dispose();
    dc=null;
    tempView.Dispose();
    tempView=null;
    GraphABC.GraphABC.UnLockGraphics();
    }
    
    /// <summary>
    /// Returns b when a and b are equal.
    /// </summary>
    public static double max(double a, double b) {
        if (a > b) return a;
        return b;
    }
    
public static void Initialize()
{
__InitModule();
}
/// <summary>
/// Creates both lists before ABCObjects.Objects wraps ObjectList, then installs ABCRedrawProc as
/// the window's redraw callback.
/// </summary>
public static void __InitModule()
{
ObjectList = new ArrayList();
UiObjectList = new ArrayList();
ABCObjects.ABCObjects.Objects = new ABCObjects.ObjectsABCArray(ObjectList);
tempbmp=new Bitmap(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height);
GraphABC.GraphABC.SetWindowTitle("ABC Objects");
GraphABC.GraphABC.RedrawProc = new RedrawProcedure(ABCRedrawProc);
}

public static void ABCRedrawProc()
{
ABCObjects.ABCObjects.RedrawObjects();
}
}

public class ObjectRendererAttribute : System.Attribute
{
	public ObjectRendererAttribute()
	{
	}
}
}
namespace ABCButtons {

[ButtonsAttribute]
public class ABCButtons
{
/// <summary>
/// Takes the buttons off the window's mouse input again.
/// </summary>
public static void __FinalizeModule__()
{
GraphABC.GraphABC.Window().MouseDown -= ButtonHandling.ButtonInput.WindowMouseDown;
GraphABC.GraphABC.Window().MouseUp -= ButtonHandling.ButtonInput.WindowMouseUp;
}
}

public class ButtonsAttribute : System.Attribute
{
	public ButtonsAttribute()
	{
	}
}
}
namespace ButtonHandling {

[ButtonInputAttribute]
public class ButtonInput
{
    /// <summary>
    /// Button held down between a left press and the next release; null when no press is active.
    /// </summary>
    public static ButtonABC __pressedButton=null;
    
    /// <summary>
    /// Fallback mouse handlers, called when a press or release involves no button; a null handler
    /// is skipped.
    /// </summary>
    public static MouseProc OldOnMouseDown=null;
    public static MouseProc OldOnMouseUp=null;
    
public static void InitializeButtons()
{
__InitModule();
}
/// <summary>
/// The buttons listen to the window's own mouse events, so the game may hold GraphABC.OnMouseDown.
/// </summary>
public static void __InitModule()
{
__pressedButton=null;
GraphABC.GraphABC.Window().MouseDown += WindowMouseDown;
GraphABC.GraphABC.Window().MouseUp += WindowMouseUp;
}

/// <summary>
/// Turns the window's MouseEventArgs into the button code that GraphABCWindow.MouseButton gives, so
/// ButtonsMouseDown can test for 1.
/// </summary>
public static void WindowMouseDown(object sender, MouseEventArgs e) {
   ButtonsMouseDown(e.X, e.Y, GraphABCWindow.MouseButton(e));
}
public static void WindowMouseUp(object sender, MouseEventArgs e) {
   ButtonsMouseUp(e.X, e.Y, GraphABCWindow.MouseButton(e));
}

public static void FinalizeButtons()
{
ABCButtons.ABCButtons.__FinalizeModule__();
}

public static void ButtonsMouseDown(int x, int y, int mb) {
   // Only a press with code 1 looks up a new element; the element under the point is cast to
   // ButtonABC.
   if (mb==1) __pressedButton=(ButtonABC)ABCObjects.ABCObjects.UIElementUnderPoint(x, y);
   // Moving the button by (1, 1) shows it as pushed; ButtonsMouseUp moves it back by (-1, -1).
   if (__pressedButton!=null) __pressedButton.MoveOn(1, 1);
   else if (OldOnMouseDown!=null) OldOnMouseDown(x,y,mb);
}
public static void ButtonsMouseUp(int x, int y, int mb) {
   if (__pressedButton!=null) {
      __pressedButton.MoveOn(-1, -1);
      __pressedButton=null;
      // The click goes to whatever button lies under the release point, so releasing off the
      // button fires no click.
      ButtonABC b=(ButtonABC)ABCObjects.ABCObjects.UIElementUnderPoint(x, y);
      // When both OnClick and OnClickExt are set, both run, plain handler first.
      if (b!=null && b.OnClick!=null) b.OnClick();
      if (b!=null && b.OnClickExt!=null) b.OnClickExt(b);
      if (b==null && OldOnMouseUp!=null) OldOnMouseUp(x,y,mb);
   }
   else if (OldOnMouseUp!=null) OldOnMouseUp(x,y,mb);
}
}

public class ButtonInputAttribute : System.Attribute
{
	public ButtonInputAttribute()
	{
	}
}
}
namespace game01 {

[Game01Attribute]
public class game01
{
    public static PictureABC pole;
    
    public static PictureABC DiceImage;
    
    public static CircleABC Pawn1;
    
    public static CircleABC Pawn2;
    
    public static CircleABC Pawn3;
    
    public static CircleABC Pawn4;
    
    public static CircleABC Pawn5;
    
    public static ButtonABC brosok;
    
    /// <summary>
    /// Face shown by the last roll, set by brosil.
    /// </summary>
    public static int DiceValue;
    
    public static RectangleABC spravka;
    
    public static TextABC blue;
    
    public static TextABC RedLegend1;
    
    public static TextABC RedLegend2;
    
    public static TextABC yellow;
    
    public static TextABC green;
    
    public static TextABC LegendTitle;
    
    public static TextABC ExtraPiecesTitle;
    
    public static TextABC Player3Label;
    
    public static TextABC Player4Label;
    
    public static TextABC Player5Label;
    public static TextABC prog;
    
    /// <summary>
    /// Last known pawn centres; MouseMove tests the cursor against these and updates them when a
    /// pawn moves.
    /// </summary>
    public static int Pawn1X=0;
    
    public static int Pawn1Y=0;
    
    public static int Pawn2X=0;
    
    public static int Pawn2Y=0;
    
    public static int Pawn3X=0;
    
    public static int Pawn3Y=0;
    
    public static int Pawn4X=0;
    
    public static int Pawn4Y=0;
    
    public static int Pawn5X=0;
    
    public static int Pawn5Y=0;
    
    /// <summary>
    /// Selection flags, where 1 means the pawn follows the mouse; KeyPress sets one of them to 1
    /// and the rest to 0.
    /// </summary>
    public static int Pawn1Enabled=0;
    
    public static int Pawn2Enabled=0;
    
    public static int Pawn3Enabled=0;
    
    public static int Pawn4Enabled=0;
    
    public static int Pawn5Enabled=0;
    /// <summary>
    /// Set by EnsureInitialized on its first call so later calls do nothing.
    /// </summary>
    public static bool IsInitialized;
    
    /// <summary>
    /// Installed as GraphABC.OnMouseDown; only moves the drawing position to the click point.
    /// </summary>
    public static void MouseDown(int x, int y, int mb) {
        GraphABC.GraphABC.MoveTo(x,y);
    }
    
    /// <summary>
    /// Each enabled pawn whose centre lies within 30 px of the cursor on both axes, with code 1
    /// held, is rebuilt there. Example: Pawn1 at (50, 563) and the cursor at (70, 550) give offsets
    /// 20 and 13, so it moves to (70, 550).
    /// </summary>
    public static void MouseMove(int x, int y, int mb) {
        if (mb == 1) {
            if (Pawn1Enabled==1) {
            if (x < Pawn1X+30 && x > Pawn1X-30 && y < Pawn1Y+30 && y > Pawn1Y-30) {
                // The pawn is moved by destroying the circle and making a new radius 15 circle at
                // the cursor, then the stored centre is updated to match.
                Pawn1.Destroy();
                Pawn1 = new CircleABC(x, y, 15, Color.Red);
                Pawn1X=x;
                Pawn1Y=y;
            }
            }
            if (Pawn2Enabled==1) {
            if (x < Pawn2X+30 && x > Pawn2X-30 && y < Pawn2Y+30 && y > Pawn2Y-30) {
                Pawn2.Destroy();
                Pawn2 = new CircleABC(x, y, 15, Color.Yellow);
                Pawn2X=x;
                Pawn2Y=y;
            }
            }
            if (Pawn3Enabled==1) {
            if (x < Pawn3X+30 && x > Pawn3X-30 && y < Pawn3Y+30 && y > Pawn3Y-30) {
                Pawn3.Destroy();
                Pawn3 = new CircleABC(x, y, 15, Color.Blue);
                Pawn3X=x;
                Pawn3Y=y;
            }
            }
            if (Pawn4Enabled==1) {
            if (x < Pawn4X+30 && x > Pawn4X-30 && y < Pawn4Y+30 && y > Pawn4Y-30) {
                Pawn4.Destroy();
                Pawn4 = new CircleABC(x, y, 15, Color.Green);
                Pawn4X=x;
                Pawn4Y=y;
            }
            }
            if (Pawn5Enabled==1) {
            if (x < Pawn5X+30 && x > Pawn5X-30 && y < Pawn5Y+30 && y > Pawn5Y-30) {
                Pawn5.Destroy();
                Pawn5 = new CircleABC(x, y, 15, Color.Pink);
                Pawn5X=x;
                Pawn5Y=y;
            }
            }
        }
    }
    
    /// <summary>
    /// Keys '1' to '5' select one pawn and clear the other flags; any other key leaves the
    /// selection unchanged.
    /// </summary>
    public static void KeyPress(char Key) {
        if (PABCSystem.PABCSystem.InSet(Key,PABCSystem.PABCSystem.CreateSet(new object[]{
      '1'
    }))) 
        {
            Pawn1Enabled=1;
            Pawn2Enabled=0;
            Pawn3Enabled=0;
            Pawn4Enabled=0;
            Pawn5Enabled=0;
        }
        if (PABCSystem.PABCSystem.InSet(Key,PABCSystem.PABCSystem.CreateSet(new object[]{
      '2'
    }))) 
        {
            Pawn1Enabled=0;
            Pawn2Enabled=1;
            Pawn3Enabled=0;
            Pawn4Enabled=0;
            Pawn5Enabled=0;
        }
        if (PABCSystem.PABCSystem.InSet(Key,PABCSystem.PABCSystem.CreateSet(new object[]{
      '3'
    }))) 
        {
            Pawn1Enabled=0;
            Pawn2Enabled=0;
            Pawn3Enabled=1;
            Pawn4Enabled=0;
            Pawn5Enabled=0;
        }
        if (PABCSystem.PABCSystem.InSet(Key,PABCSystem.PABCSystem.CreateSet(new object[]{
      '4'
    }))) 
        {
            Pawn1Enabled=0;
            Pawn2Enabled=0;
            Pawn3Enabled=0;
            Pawn4Enabled=1;
            Pawn5Enabled=0;
        }
        if (PABCSystem.PABCSystem.InSet(Key,PABCSystem.PABCSystem.CreateSet(new object[]{
      '5'
    }))) 
        {
            Pawn1Enabled=0;
            Pawn2Enabled=0;
            Pawn3Enabled=0;
            Pawn4Enabled=0;
            Pawn5Enabled=1;
        }
    }
    
    public static void brosil() {
        // Each value from 1 to 6 loads the matching picture from the cubics folder at (875, 80),
        // just under the roll button.
        DiceValue=PABCSystem.PABCSystem.Random(1,6);
        if (DiceValue==1) DiceImage = new PictureABC(875,80,"cubics\\1.bmp");
        if (DiceValue==2) DiceImage = new PictureABC(875,80,"cubics\\2.bmp");
        if (DiceValue==3) DiceImage = new PictureABC(875,80,"cubics\\3.bmp");
        if (DiceValue==4) DiceImage = new PictureABC(875,80,"cubics\\4.bmp");
        if (DiceValue==5) DiceImage = new PictureABC(875,80,"cubics\\5.bmp");
        if (DiceValue==6) DiceImage = new PictureABC(875,80,"cubics\\6.bmp");
    }
    
public static void InitializeGame()
{
    // Pawns 1 and 2 start on the same spot; Pawn1 is selected first. Pawns 3 to 5 sit at x 950, 35
    // px apart, level with their labels.
    Pawn1X=50;
    Pawn1Y=563;
    Pawn2X=50;
    Pawn2Y=563;
    Pawn1Enabled=1;
    Pawn2Enabled=0;
    Pawn3X=950;
    Pawn4X=950;
    Pawn5X=950;
    Pawn3Y=445;
    Pawn4Y=480;
    Pawn5Y=515;
    // Начало инициализации модуля game01
    GraphABC.GraphABC.SetWindowSize(1100,650);
    GraphABC.GraphABC.Window().Title = "Игра от Незнайки \"Пещера самоцветов\"";
    GraphABC.GraphABC.ClearWindow(Color.Green);
    GraphABC.GraphABC.Window().IsFixedSize=true;
    pole = new PictureABC(0,0,"maps\\01.JPG");
    brosok  = new ButtonABC(810,20,280,35,"Бросок",Color.White);
    // Pressing the roll button calls brosil.
    brosok.OnClick = new ClickHandler(brosil);
    Pawn2=new CircleABC(Pawn2X,Pawn2Y,15,Color.Yellow);
    Pawn1 = new CircleABC(Pawn1X,Pawn1Y,15,Color.Red);
    spravka = new RectangleABC(810,150,280,450,Color.SkyBlue);
    LegendTitle = new TextABC(835,200,15,"Условные обозначения:",Color.Black);
    blue = new TextABC(820,250,15,"# - Пропусти ход",Color.Blue);
    RedLegend1 = new TextABC(820,275,15,"# - Сделай еще один ход,",Color.Red);
    RedLegend2 = new TextABC(820,300,15,"но в обратном направлении",Color.Red);
    green = new TextABC(820,325,15,"# - Сделай еще один ход",Color.Green);
    yellow = new TextABC(820,350,15,"# - Перейди по стрелке",Color.Yellow);
    ExtraPiecesTitle = new TextABC(820,400,15,"Дополнительные фишки:",Color.Black);
    Player3Label = new TextABC(820,435,15,"3-ий игрок",Color.Blue);
    Player4Label = new TextABC(820,470,15,"4-ий игрок",Color.Green);
    Player5Label = new TextABC(820,505,15,"5-ий игрок",Color.Pink);
    Pawn3 = new CircleABC(Pawn3X,Pawn3Y,15,Color.Blue);
    Pawn4 = new CircleABC(Pawn4X,Pawn4Y,15,Color.Green);
    Pawn5 = new CircleABC(Pawn5X,Pawn5Y,15,Color.Pink);
    prog = new TextABC(25,615,15,"Программировал приложение Петров П.П.",Color.Black);
    // The game's own mouse and key handlers are set last, after every object exists.
    GraphABC.GraphABC.OnMouseDown=new MouseDownHandler(MouseDown);
    GraphABC.GraphABC.OnMouseMove=new MouseMoveHandler(MouseMove);
    GraphABC.GraphABC.OnKeyPress=new KeyPressHandler(KeyPress);
}

public static void EnsureInitialized()
{
// Sets up the other units in a fixed order, with the renderer before the buttons, since button
// handling finds elements through ABCObjects.
if (!IsInitialized){IsInitialized=true;PABCSystem.PABCSystem.IsConsoleApplication = false;ab.ax.ei();
ac.ba.ek();
z.bi.el();
aa.bm.es();
Rendering.ObjectRenderer.Initialize();
ButtonHandling.ButtonInput.InitializeButtons();
}
}

/// <summary>
/// Sets the game up, runs the window until it is closed, then ends the buttons unit.
/// </summary>
[STAThread]
public static void Main()
{
// Initialization runs first so the renderer lists and button handlers exist before any game object
// is made.
EnsureInitialized();
InitializeGame();
Application.Run(GraphABC.GraphABC.Window());
ButtonHandling.ButtonInput.FinalizeButtons();
}
	public game01()
	{
	}
}

public class Game01Attribute : System.Attribute
{
	public Game01Attribute()
	{
	}
}
}
namespace GraphABC {

    /// <summary>
    /// Brush styles with fixed numeric values from 0 to 4.
    /// </summary>
    public enum BrushStyleType { bsSolid=0,bsClear=1,bsHatch=2,bsGradient=3,bsNone=4 }

    /// <summary>
    /// Font styles whose values combine as a sum of Bold 1, Italic 2 and Underline 4, so
    /// BoldItalicUnderline is 1 + 2 + 4 = 7.
    /// </summary>
    public enum FontStyleType { fsNormal=0,fsBold=1,fsItalic=2,fsBoldItalic=3,fsUnderline=4,fsBoldUnderline=5,fsItalicUnderline=6,fsBoldItalicUnderline=7 }

}
namespace PABCSystem {

    /// <summary>
    /// Text input and output contract: peek and read_symbol look at the next character, and each
    /// read overload fills the caller's variable through ref.
    /// </summary>
    public interface IOSystem {
        int peek();
        char read_symbol();
        void read(ref int x);
        void read(ref double x);
        void read(ref char x);
        void read(ref string x);
        void read(ref byte x);
        void read(ref sbyte x);
        void read(ref short x);
        void read(ref ushort x);
        void read(ref uint x);
        void read(ref long x);
        void read(ref ulong x);
        void read(ref float x);
        void read(ref bool x);
        void readln();
        void write(object obj);
        unsafe void write(void *p);
        void writeln();
    }
}
