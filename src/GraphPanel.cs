/*
 * A double-buffered panel that draws a bit-rate grid with labels in its left margin, then has the
 * Statistics singleton draw the legend and the per-file bars and lines on top. The horizontal
 * scroll position lives in the static GraphOffset, which Statistics.Draw reads to pick the visible
 * slots and Statistics.Clear resets. Dragging in the strip at the top of the plot, or turning the
 * mouse wheel, changes the offset, clamps it to 0..SlotsWidth-GraphWidth, and invalidates the
 * panel to repaint it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LZW
{
  public class GraphPanel : System.Windows.Forms.Panel
  {
    private bool scrollingGraph;
    /// <summary>
    /// Scroll position in pixels into the row of file slots. It is static so that Statistics can
    /// read it, and it goes back to 0 on every resize.
    /// </summary>
    public static int GraphOffset = 0;

    /// <summary>
    /// Holds the 90 px left strip that the axis labels and the legend use; the plot area starts at
    /// x=90.
    /// </summary>
    private static readonly Size  MARGIN = new Size(90, 0);
    /// <summary>
    /// Leaves room under the plot, where Statistics.Draw writes the file names 10 px below the
    /// axis.
    /// </summary>
    private static readonly int TEXT_HEIGHT = 40;

    /// <summary>
    /// Columns by rows; the 15 rows carry the labels 0.00, 1.60, … in steps of 0.8.
    /// </summary>
    private Size grid          = new Size(10, 15);
    private Color gridColor    = Color.Gray;
    private Color axisColor    = Color.Red;

    /// <summary>
    /// Same width as GetGraphRect().Width; the scroll clamps compare SlotsWidth with it.
    /// </summary>
    public int GraphWidth
    {
      get { return(Width-MARGIN.Width); }
    }
    public Size Grid
    {
      get { return(grid); }
      set { grid = value; Restore(); }
    }

    public Color GridColor
    {
      get { return(gridColor); }
      set { gridColor = value; Invalidate(); }
    }

    public Color AxisColor
    {
      get { return(axisColor); }
      set { axisColor = value; Invalidate(); }
    }

    public GraphPanel()
    {
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose (disposing);
    }

    protected override void OnResize(EventArgs e)
    {
      // The scroll limit depends on the width, so the old offset could now lie out of range.
      GraphOffset = 0;
      Restore();
      base.OnResize (e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      Rectangle bounds = GetGraphRect();
      int x, y;
      Font font = new Font(FontFamily.GenericSansSerif, 10);
      StringFormat format = new StringFormat();
      format.FormatFlags = StringFormatFlags.FitBlackBox;
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;
      format.Trimming = StringTrimming.Character;

      Pen gridPen = new Pen(gridColor, 1);
      Pen majorLinePen = new Pen(Color.Black, 1.5f);
      gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
      x = 0;
      // Example: a plot 510 px wide with 10 columns gives deltaX=51, so the vertical lines fall at
      // x=141, 192, … 549.
      float deltaX = (float)bounds.Width / grid.Width;
      for (int i=1; i<grid.Width; ++i)
      {
        x = (int)(i * deltaX) + bounds.Left;
        g.DrawLine(gridPen, x, 0, x, bounds.Bottom);
      }

      SizeF stringSize;
      Rectangle stringRect = new Rectangle(0, 0, 0, 0);
      string num;
      float deltaY = (float)bounds.Height / grid.Height;
      for (int i=0; i<grid.Height; ++i)
      {
        y = bounds.Bottom - (int)(i * deltaY);
        // Row 0 is skipped because the red x-axis is drawn there later.
        if (i>0)
          g.DrawLine((i%10) == 0 ? majorLinePen : gridPen, MARGIN.Width, y, Width, y);
        if ((i % 2) == 0)
        {
          num = (i*0.8f).ToString("f2");
          stringSize = e.Graphics.MeasureString(num, font);
          stringRect.Width = (int)stringSize.Width;
          // The label's right edge sits on the plot's left edge and its centre on the row line.
          stringRect.X = bounds.Left - stringRect.Width;
          stringRect.Height  = (int)stringSize.Height;
          stringRect.Y = y - stringRect.Height / 2;
          g.DrawString(num, font, Brushes.Blue, stringRect, format);
        }
      }

      Pen p = new Pen(axisColor);
      g.DrawLine(p, MARGIN.Width, 0, MARGIN.Width, bounds.Bottom);
      g.DrawLine(p, MARGIN.Width, bounds.Bottom, Width, bounds.Bottom);
      // The legend must come first: Draw narrows the Graphics clip to the plot area, which would
      // hide anything drawn in the margin afterwards.
      Statistics.GetInstance().DrawLegend(g, bounds);
      Statistics.GetInstance().Draw(g, bounds);
      font.Dispose();
      format.Dispose();
      gridPen.Dispose();
      majorLinePen.Dispose();
      p.Dispose();

      base.OnPaint (e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      // Takes focus so that mouse wheel messages reach this panel.
      this.Focus();
      if (scrollingGraph)
      {
        UpdateOffset(e.X, e.Y);
      }
      base.OnMouseMove (e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        Rectangle bounds = GetGraphRect();
        // A drag only starts in the SCROLL_HEIGHT strip at the top of the plot, where
        // Statistics.Draw paints the scroll bar.
        if ((e.X >= bounds.Left) && (e.X <= bounds.Right) && (e.Y >= bounds.Top) && (e.Y <= (bounds.Top + Statistics.SCROLL_HEIGHT)))
        {
          scrollingGraph = true;
          UpdateOffset(e.X, e.Y);
        }
      }
      base.OnMouseDown (e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      scrollingGraph = false;
      base.OnMouseUp (e);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      base.OnMouseWheel (e);
      bool updated = false;
      if (e.Delta > 0)
      {
        // Wheel up scrolls left by 20 px, wheel down scrolls right.
        GraphOffset -= 20;
        updated = true;
      }
      else if (e.Delta<0)
      {
        GraphOffset += 20;
        updated = true;
      }
      if (updated)
      {
        // Example: 12 files give SlotsWidth=600 and a 500 px panel gives GraphWidth=410, so the
        // offset is limited to 0..190.
        int max = Statistics.GetInstance().SlotsWidth - GraphWidth;
        if (max < 0) max = 0;
        GraphOffset = Math.Max(0, Math.Min(GraphOffset, max));
        Invalidate();
      }
    }

    public Rectangle GetGraphRect()
    {
      return(new Rectangle(MARGIN.Width, MARGIN.Height, Width - MARGIN.Width, Height - MARGIN.Height - TEXT_HEIGHT));
    }

    public void Restore()
    {
      Invalidate();
    }

    private void UpdateOffset(int x, int y)
    {
      Rectangle bounds = GetGraphRect();
      // Narrows the track by the thumb's half-width on each side and 5 px more, close to the thumb
      // formula in Statistics.Draw, so the thumb follows the cursor; x at Left+10 maps to offset 0
      // and x at the track's right end maps to max.
      bounds.Inflate(-Statistics.SCROLL_RECT_WIDTH, 0);
      bounds.Width -= 5;
      x = Math.Max(bounds.Left, Math.Min(x, bounds.Right));
      float ratio = (float)(x-bounds.Left)/bounds.Width;
      int max = Statistics.GetInstance().SlotsWidth - GraphWidth;
      if (max<0) max = 0;
      int val = (int)(ratio * max);
      GraphOffset = Math.Max(0, Math.Min(val, max));
      Invalidate();
    }
  }
} // LZW
