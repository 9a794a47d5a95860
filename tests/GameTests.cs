/*
 * Tests the game by handing its window input events as Windows Forms would, then checking the
 * painted picture and the game's static fields. The static constructor sets the game up once. Send
 * calls Control's protected On... methods by reflection, Click pairs a press with a release, Drag
 * sends a held-left-button move in small steps, and Shot renders the window into a bitmap for
 * pixel checks. All tests act on one window and one game state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using G = game01.game01;

// One class, so one collection: the units are static and share one window.
public class GameTests
{
    // The game is set up once, as Main does.
    static GameTests() { G.EnsureInitialized(); G.InitializeGame(); }

    static Form Window { get { return GraphABC.GraphABC.Window(); } }

    // Hands the window an input event as Windows Forms does, through its protected On... method.
    static void Send(string method, EventArgs e) {
        // Invoking Control's virtual method on the window runs GraphABCWindow's override, so the
        // handlers the game set are reached.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Window, new object[] { e });
    }
    static void Mouse(string method, MouseButtons b, int x, int y) { Send(method, new MouseEventArgs(b, 1, x, y, 0)); }
    static void Key(char c) { Send("OnKeyPress", new KeyPressEventArgs(c)); }
    /// <summary>
    /// The release point may differ from the press point, so a press can slide off the button
    /// before release.
    /// </summary>
    static void Click(MouseButtons b, int x, int y, int upX, int upY) {
        Mouse("OnMouseDown", b, x, y);
        Mouse("OnMouseUp", b, upX, upY);
    }
    // Moves the mouse with the left button held, 10 px or less a step.
    static void Drag(int x0, int y0, int x1, int y1) {
        // For Drag(50, 563, 50, 670): 107 / 10 + 1 = 11 steps, so 12 moves about 9.7 px apart. The
        // first move lands exactly on the start and the last exactly on the end.
        int n = Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0)) / 10 + 1;
        for (int i = 0; i <= n; i++) Mouse("OnMouseMove", MouseButtons.Left, x0 + (x1 - x0) * i / n, y0 + (y1 - y0) * i / n);
    }
    // What the window paints.
    static Bitmap Shot() {
        Bitmap shot = new Bitmap(1100, 650);
        Window.DrawToBitmap(shot, new Rectangle(0, 0, 1100, 650));
        return shot;
    }
    /// <summary>
    /// Colours are compared by ARGB, because Color equality also compares names.
    /// </summary>
    static void AssertColor(Color c, Bitmap shot, int x, int y) { Assert.Equal(c.ToArgb(), shot.GetPixel(x, y).ToArgb()); }

    [Fact]
    public void WindowShowsTheWholeBoard() {
        Assert.Equal(new Size(1100, 650), Window.ClientSize);
        Assert.Equal("Игра от Незнайки \"Пещера самоцветов\"", Window.Text);
        Bitmap shot = Shot();
        AssertColor(Color.White, shot, 400, 300);
        AssertColor(Color.Red, shot, 50, 563);
        AssertColor(Color.Blue, shot, 950, 445);
        AssertColor(Color.Green, shot, 950, 480);
        AssertColor(Color.Pink, shot, 950, 515);
        AssertColor(Color.SkyBlue, shot, 1080, 160);
        AssertColor(Color.White, shot, 815, 25);
        AssertColor(Color.Green, shot, 805, 25);
    }

    [Fact]
    public void BrosokRollsTheDie() {
        HashSet<int> values = new HashSet<int>();
        for (int i = 0; i < 100; i++) {
            // With the image cleared, the check below reads only an image that this click made.
            G.DiceImage = null;
            Click(MouseButtons.Left, 900, 35, 900, 35);
            values.Add(G.DiceValue);
            Assert.Equal(new Point(875, 80), new Point(G.DiceImage.Left, G.DiceImage.Top));
        }
        // If the die is fair, the chance that 100 rolls miss some face is about 7 in 100 million.
        Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5, 6 }, values);
        Assert.Contains(G.DiceImage, ABCObjects.ABCObjects.Objects.List.ToArray());
        Assert.Equal(810, G.brosok.Left);
    }

    [Fact]
    public void PressesThatMustNotClick() {
        G.DiceValue = 0;
        Mouse("OnMouseDown", MouseButtons.Right, 900, 35);
        Assert.Equal(810, G.brosok.Left);
        Mouse("OnMouseUp", MouseButtons.Right, 900, 35);
        // A left press on the button that is released at (400, 300) must not count as a click.
        Click(MouseButtons.Left, 900, 35, 400, 300);
        Assert.Equal(810, G.brosok.Left);
        Assert.Equal(0, G.DiceValue);
    }

    [Fact]
    public void KeyChoosesThePawnAndTheMouseDragsIt() {
        Key('2');
        Drag(50, 563, 50, 670);
        Drag(50, 670, 300, 400);
        Bitmap shot = Shot();
        AssertColor(Color.Yellow, shot, 300, 400);
        AssertColor(Color.Red, shot, 50, 563);
        AssertColor(Color.White, shot, 175, 535);
    }

    [Fact]
    public void MovesThatMustNotDrag() {
        Key('1');
        Key('6');
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { G.Pawn1Enabled, G.Pawn2Enabled, G.Pawn3Enabled, G.Pawn4Enabled, G.Pawn5Enabled });
        Mouse("OnMouseMove", MouseButtons.Left, 80, 563);
        // No button is held here, so this move must not drag.
        Mouse("OnMouseMove", MouseButtons.None, 55, 568);
        Mouse("OnMouseMove", MouseButtons.Left, 955, 485);
        Assert.Equal(new[] { 50, 563, 950, 480 }, new[] { G.Pawn1X, G.Pawn1Y, G.Pawn4X, G.Pawn4Y });
    }
}
