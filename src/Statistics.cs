/*
 * Gathers compression results for each input file and draws them as grouped bars, bit-rate and
 * time polylines, and a scroll strip inside GraphPanel's plot area. CompressInfo holds the input
 * size and, per method, the output size, bit rate and time; its static maxima grow across all
 * entries and scale every bar. The Statistics singleton keeps the entries in order of first
 * appearance: NewInfo selects or creates the entry for a name, and GetLastInfo returns it so
 * callers can fill it in. Draw reads GraphPanel.GraphOffset to choose which 50 px slots to paint.
 * Output is a singleton that appends optionally timestamped lines to a ListBox once one has been
 * set.
 */
#define TRACE

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;

namespace LZW
{
  /// <summary>
  /// The integer values index the per-method arrays and the pen and brush tables, and the names
  /// become legend labels; the legend lists only the first NUM_METHODS of them.
  /// </summary>
  public enum Variant
  {
    LZW = 0,
    LZWM = 1,
    LZAP = 2,
    LZY = 3
  };

  public struct SIndex
  {
    public int index;
    public int bitsPerIndex;
  };

  internal delegate int DictDelegate(byte[] phrase);

  internal delegate int GetNextSizeDelegate(int index);

  public class CompressInfo
  {
    public static readonly int NUM_METHODS = 3;

    /// <summary>
    /// The largest input or output size seen so far. It starts at 1 and only grows until
    /// Statistics.Clear resets it; Draw divides by it to scale the bar heights.
    /// </summary>
    public static long MaxFileSize = 1;
    /// <summary>
    /// The largest compression time seen so far, used the same way to scale the time polyline.
    /// </summary>
    public static double MaxCompressTime = 0.1;

    public long[] outFileSize = new long[NUM_METHODS];
    public double[] fBitRate = new double[NUM_METHODS];
    public double[] fCompressionTime = new double[NUM_METHODS];
    public long    inFileSize;
    public string filename = "";

    public CompressInfo()
    {
    }

    public CompressInfo(string name)
    {
      filename = name;
    }

    public void SetInFileSize(long inSize)
    {
      inFileSize = inSize;
      if (inSize > MaxFileSize) MaxFileSize = inSize;
    }

    public void SetOutFileSize(Variant method, long outSize)
    {
      // Output bits per input byte: 1000 bytes in and 600 out give 8*600/1000 = 4.8. SetInFileSize
      // has to run first; with an input size of 0 the rate keeps its earlier value.
      if (inFileSize != 0)
        fBitRate[(int)method] = (8.0 * outSize)/inFileSize;
      outFileSize[(int)method] = outSize;
      if (outSize> MaxFileSize) MaxFileSize = outSize;
    }

    public void SetCompressionTime(Variant method, double time)
    {
      fCompressionTime[(int)method] = time;
      if (time > MaxCompressTime) MaxCompressTime = time;
    }
  } // CompressInfo

  public class Statistics
  {
    private static Statistics s_Instance;

    public static readonly Color COLOR1 = Color.FromArgb(146,  99,   6, 159);
    public static readonly Color COLOR2 = Color.FromArgb(173,   0, 139,   0);
    public static readonly Color COLOR3 = Color.FromArgb(166, 164,   0,   0);
    public static readonly Color COLOR4 = Color.FromArgb(200,   0, 160, 217);
    static public Pen[] penLine = {
      new Pen(COLOR1, 2.0f),
      new Pen(COLOR2, 2.0f),
      new Pen(COLOR3, 2.0f),
      new Pen(COLOR4, 2.0f)
    };

    public static readonly Brush FILLBRUSH = Brushes.LemonChiffon;

    /// <summary>
    /// Each file takes a 50 px slot, so SlotsWidth is the full scrollable content width.
    /// </summary>
    public static readonly int SLOT_WIDTH = 50;
    public static readonly int SCROLL_RECT_WIDTH = 10;
    /// <summary>
    /// Height of the scroll strip; GraphPanel uses the same value to hit-test the start of a drag.
    /// </summary>
    public static readonly int SCROLL_HEIGHT = 18;

    public static SolidBrush[] barOutBrush = 
    {
      new SolidBrush(COLOR1), 
      new SolidBrush(COLOR2), 
      new SolidBrush(COLOR3), 
      new SolidBrush(COLOR4)
    };
    private Pen[] penDottedLine = 
    {
      new Pen(COLOR1, 2.0f), 
      new Pen(COLOR2, 2.0f), 
      new Pen(COLOR3, 2.0f), 
      new Pen(COLOR4, 2.0f)
    };

    private SolidBrush barInBrush  = new SolidBrush(Color.FromArgb(80, Color.Black));

    public static readonly int RADIUS = 3;

    /// <summary>
    /// Per-method visibility, with only the first method on by default. GraphEnabled[0] turns on
    /// the bit-rate line and GraphEnabled[1] the time line.
    /// </summary>
    public static bool[] MethodEnabled = {true, false, false};

    public static bool[] GraphEnabled = {true, false};

    public int SlotsWidth
    {
      get { return(SLOT_WIDTH*StatList.Count); }
    }

    public  ArrayList StatList = new ArrayList();
    public  bool WidePanel;
    
    private CompressInfo lastInfo;

    public Statistics()
    {
      // Makes the time lines dashed, 2 units on and 2 off, so they differ from the solid bit-rate
      // lines drawn in the same colours.
      float[] patt = {2,2};
      for (int i=0; i<penDottedLine.Length; ++i)
        penDottedLine[i].DashPattern = patt;
    }

    public static Statistics GetInstance()
    {
      if (s_Instance == null)
        s_Instance = new Statistics();
      return(s_Instance);
    }

    public void Clear()
    {
      StatList.Clear();
      CompressInfo.MaxFileSize = 1;
      CompressInfo.MaxCompressTime = 0.1;
      // With the list empty the old scroll position would be meaningless.
      GraphPanel.GraphOffset = 0;
    }

    public void NewInfo(string name)
    {
      // Looks up the name by exact match, so a name seen before reuses its slot and its results
      // are overwritten in place.
      lastInfo = null;
      foreach(CompressInfo info in StatList)
      {
        if (info.filename == name)
        {
          lastInfo = info;
          break;
        }
      }
      if (lastInfo == null)
      {
        lastInfo = new CompressInfo(name);
        StatList.Add(lastInfo);
      }
    }

    public CompressInfo GetLastInfo()
    {
      return(lastInfo);
    }

    public void Draw(Graphics g, Rectangle bounds)
    {
      if (CompressInfo.MaxFileSize == 0) return;
      int margin = 5;
      // (50-10)/4 = 10 px. The input bar spans four of these (40 px), and each output bar covers
      // one 10 px column over its left part.
      int barWidth = (SLOT_WIDTH-2*margin) / 4;
      Rectangle strRect = new Rectangle(0, 0, 0, 0);
      Rectangle inBarRect = new Rectangle(bounds.X + margin, bounds.Y, bounds.Width - margin, bounds.Height);
      // Slots that fit in the width, plus two for partial slots at either edge. Example: a 410 px
      // plot gives 8+2 = 10, capped at the list size.
      int barCount = Math.Min((bounds.Width / SLOT_WIDTH) + 2, StatList.Count);
      if (barCount <= 0) return;

      // Example: an offset of 120 gives firstStat=2, whose slot starts at Left+5+100-120, 15 px
      // left of the plot; the clip hides that overhang.
      int firstStat = GraphPanel.GraphOffset/SLOT_WIDTH;
      int lastStat = firstStat + barCount;
      if (lastStat>StatList.Count)
        lastStat = StatList.Count;
      Trace.WriteLine("" + firstStat, "firstStat");
      Trace.WriteLine("" + lastStat, "lastStat");
      Trace.WriteLine("" + StatList.Count, "statCount");
      // The bit-rate scale matches the axis: 15 grid rows of 0.8 bits each, so the full height
      // reads 12 bits per byte and a rate of 8 lies on the heavy line of row 10.
      float fBitScale = 12;
      float heightPerBit = inBarRect.Height / fBitScale;
      // Leaves 10 px of headroom, so the largest size (or time) reaches 10 px below the top of the
      // plot.
      double heightPerByte = (double)(inBarRect.Height-10) / CompressInfo.MaxFileSize;
      double heightPerSec = (inBarRect.Height-10) / CompressInfo.MaxCompressTime;

      // Indexed by visible position rather than list index, so each segment joins neighbouring
      // visible slots.
      Point[,] pBitRate = new Point[CompressInfo.NUM_METHODS, barCount];
      Point[,] pTime    = new Point[CompressInfo.NUM_METHODS, barCount];

      Rectangle barRect = new Rectangle(0, 0, barWidth, 0);
      Font strFont = new Font(FontFamily.GenericSansSerif, 8);
      StringFormat sf = new StringFormat();
      sf.FormatFlags = StringFormatFlags.LineLimit;
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Near;
      sf.Trimming = StringTrimming.EllipsisCharacter;
      SizeF strSize = new SizeF(SLOT_WIDTH, 25);
      // The clip spans the plot width less 1 px on each side but twice its height, so the file
      // names below the axis still show. It is intersected with the existing clip and stays set on
      // g after Draw returns.
      Rectangle clip = new Rectangle(bounds.X, bounds.Y, bounds.Width, 2*bounds.Height);
      clip.Inflate(-1, 0);
      g.SetClip(clip, CombineMode.Intersect);
      g.CompositingMode = CompositingMode.SourceOver;
      int nStat = 0;
      for (int i=firstStat; i<lastStat; ++i)
      {
        CompressInfo info = (CompressInfo)StatList[i];
        int x = inBarRect.Left + (i * SLOT_WIDTH) - GraphPanel.GraphOffset;
        barRect.X = x;
        barRect.Width = 4 * barWidth;
        barRect.Y = inBarRect.Bottom - (int)(heightPerByte * info.inFileSize);
        barRect.Height = inBarRect.Bottom - barRect.Y;
        // The translucent dark input bar goes in first, so the output bars are painted over it.
        g.FillRectangle(barInBrush, barRect);
        g.DrawRectangle(Pens.Black, barRect);
        barRect.Width = barWidth;
        for (int nMethod=0; nMethod<CompressInfo.NUM_METHODS; ++nMethod)
        {
          if (MethodEnabled[nMethod])
          {
            barRect.X = x + nMethod * barWidth;
            barRect.Y = inBarRect.Bottom - (int)(heightPerByte * info.outFileSize[nMethod]);
            barRect.Height = inBarRect.Bottom - barRect.Y;

            g.FillRectangle(barOutBrush[nMethod], barRect);

            pBitRate[nMethod, nStat].X = x + nMethod * barWidth + barWidth/2;
            pBitRate[nMethod, nStat].Y = inBarRect.Bottom - (int)(heightPerBit * info.fBitRate[nMethod]);
            pTime[nMethod, nStat].X = pBitRate[nMethod, nStat].X;
            pTime[nMethod, nStat].Y = inBarRect.Bottom - (int)(heightPerSec * info.fCompressionTime[nMethod]);
            // A segment needs the previous visible point, so lines begin at the second slot;
            // points of disabled methods are never used.
            if (nStat > 0)
            {
              if (GraphEnabled[0])
                g.DrawLine(penLine[nMethod], pBitRate[nMethod, nStat-1], pBitRate[nMethod, nStat]);
              if (GraphEnabled[1])
                g.DrawLine(penDottedLine[nMethod], pTime[nMethod, nStat-1], pTime[nMethod, nStat]);
            }
          }
        }
        // The name is measured inside a 50x25 layout box with ellipsis trimming, then placed 10 px
        // under the axis and 5 px left of the slot start.
        SizeF strSizeI = g.MeasureString(info.filename, strFont, strSize);
        strSizeI.Width += 1;
        strRect.X = x - margin;
        strRect.Y = inBarRect.Bottom + 10;
        strRect.Width = (int)strSizeI.Width;
        strRect.Height = (int)strSizeI.Height;
        g.DrawString(info.filename, strFont, Brushes.Black, strRect, sf);
        ++nStat;
      }
      strFont.Dispose();
      sf.Dispose();

      // The markers are drawn in a second pass so they lie on top of every segment, including the
      // one drawn later from the next slot.
      for (int i=0; i<nStat; ++i)
      {
        for (int nMethod=0; nMethod<CompressInfo.NUM_METHODS; ++nMethod)
        {
          if (MethodEnabled[nMethod])
          {
            if (GraphEnabled[0])
            {
              g.FillEllipse(FILLBRUSH, pBitRate[nMethod,  i].X-RADIUS, pBitRate[nMethod,  i].Y-RADIUS, 2*RADIUS, 2*RADIUS);
              g.DrawEllipse(Pens.Black, pBitRate[nMethod,  i].X-RADIUS, pBitRate[nMethod,  i].Y-RADIUS, 2*RADIUS, 2*RADIUS);
            }
            if (GraphEnabled[1])
            {
              g.FillRectangle(FILLBRUSH, pTime[nMethod,  i].X-RADIUS, pTime[nMethod,  i].Y-RADIUS, 2*RADIUS, 2*RADIUS);
              g.DrawRectangle(Pens.Black, pTime[nMethod,  i].X-RADIUS, pTime[nMethod,  i].Y-RADIUS, 2*RADIUS, 2*RADIUS);
            }
          }
        }
      }

      int max = GetInstance().SlotsWidth - bounds.Width;
      // The scroll strip appears only when the slots are wider than the plot.
      if (max > 0)
      {
        float ratio = (float)GraphPanel.GraphOffset/max;
        Pen pen = new Pen(Color.FromArgb(140, 0, 0, 0), 1);
        SolidBrush brush = new SolidBrush(Color.FromArgb(140, Color.CadetBlue));
        g.FillRectangle(brush, bounds.Left+1, bounds.Top, bounds.Width-2, SCROLL_HEIGHT);
        g.DrawRectangle(pen, bounds.Left+1, bounds.Top, bounds.Width-2, SCROLL_HEIGHT);

        int scrollRectWidth = SCROLL_RECT_WIDTH;
        // Thumb centre: a ratio of 0 puts it at Left+11 and a ratio of 1 at Left+W-16, with W the
        // plot width; the thumb is 20 px wide around it.
        int scrollRectX = bounds.Left + (int)(ratio*(bounds.Width-2*(scrollRectWidth+1)-5))+(scrollRectWidth+1);
        Rectangle scrollRect = new Rectangle(scrollRectX-SCROLL_RECT_WIDTH, bounds.Top+1, 2*SCROLL_RECT_WIDTH, SCROLL_HEIGHT-2);
        g.FillRectangle(brush, scrollRect);
        g.DrawRectangle(pen, scrollRect);
        pen.Dispose();
        brush.Dispose();
      }
    }

    public void DrawLegend(Graphics g, Rectangle bounds)
    {
      int     marginX = 10;
      int boxHeight = marginX + 8;
      // Six rows of 18 px; the block is centred vertically within the plot height.
      int  legendHeight = (CompressInfo.NUM_METHODS+3)*boxHeight;
      Font font = new Font("Times New Roman", 8);
      Font underlinedFont = new Font("Times New Roman", 8, FontStyle.Underline);
      // Everything is drawn from x=10 inside GraphPanel's left margin, before Draw sets its clip.
      Point pLeg = new Point(marginX, (bounds.Height - legendHeight)/2);
      PointF pText = new PointF(pLeg.X + marginX + 3, pLeg.Y - 2);
      int index = 0;
      g.DrawString("INPUT:", underlinedFont, Brushes.Navy, marginX, pText.Y);
      ++index;
      g.FillRectangle(barInBrush, pLeg.X, pLeg.Y + index*boxHeight, marginX, marginX);
      g.DrawRectangle(Pens.Black, pLeg.X, pLeg.Y + index*boxHeight, marginX, marginX);
      pText.Y += boxHeight;
      g.DrawString("SIZE", font, Brushes.Black, pText);
      ++index;
      pText.Y += (int)(boxHeight*1.5);
      g.DrawString("OUTPUT:", underlinedFont, Brushes.Navy, marginX, pText.Y);
      pLeg.Y += index*boxHeight + (int)(boxHeight*0.5);
      for (int i=0; i<CompressInfo.NUM_METHODS; ++i)
      {
        pLeg.Y += boxHeight;
        g.FillRectangle(barOutBrush[i], pLeg.X, pLeg.Y, marginX, marginX);
        g.DrawRectangle(Pens.Black, pLeg.X, pLeg.Y, marginX, marginX);
        pText.Y += boxHeight;
        // The label is the Variant name for index i.
        g.DrawString(((Variant)i).ToString(), font, Brushes.Black, pText);
      }
      index += CompressInfo.NUM_METHODS;
      pText.Y += (int)(boxHeight*1.5);
      // Sample bit-rate and time strokes with their markers, matching the styles Draw uses.
      g.DrawString("Compression", underlinedFont, Brushes.Navy, marginX-7, pText.Y);
      pText.Y += boxHeight;
      pLeg.Y += (int)(boxHeight*2.5) + marginX;
      pLeg.X -= 4;
      g.DrawLine(penLine[0], pLeg.X, pLeg.Y, pLeg.X+26, pLeg.Y-10);
      g.FillEllipse(FILLBRUSH, pLeg.X-RADIUS, pLeg.Y-RADIUS, 2*RADIUS, 2*RADIUS);
      g.DrawEllipse(Pens.Black, pLeg.X-RADIUS, pLeg.Y-RADIUS, 2*RADIUS, 2*RADIUS);
      g.DrawString("bitrate", font, Brushes.Black, pText.X+10, pText.Y);
      pText.Y += boxHeight;
      pLeg.Y += boxHeight;
      g.DrawLine(penDottedLine[0], pLeg.X, pLeg.Y, pLeg.X+26, pLeg.Y-10);
      g.FillRectangle(FILLBRUSH, pLeg.X-RADIUS, pLeg.Y-RADIUS, 2*RADIUS, 2*RADIUS);
      g.DrawRectangle(Pens.Black, pLeg.X-RADIUS, pLeg.Y-RADIUS, 2*RADIUS, 2*RADIUS);
      g.DrawString("time", font, Brushes.Black, pText.X+10, pText.Y);
      font.Dispose();
      underlinedFont.Dispose();
    }

    public bool IsMouseOver(Point point, bool left, Rectangle bounds)
    {
      int xPos;
      // Only point.X is compared, against a 30 px band that lies 10 px inside the left edge or 40
      // px in from the right edge.
      int height = bounds.Height/2;
      Rectangle destRectL = new Rectangle(0, height-50, 30, 100);
      destRectL.X = left ? (bounds.Left+10) : (bounds.Right-40);

      xPos = point.X;
      return ((xPos >= destRectL.Left) && (xPos <= destRectL.Right));
    }

  } // Statistics

  public class Output
  {
    private static Output s_Instance;
    private ListBox listBox;
    private System.Globalization.DateTimeFormatInfo dfi;

    private Output()
    {
      dfi = new System.Globalization.DateTimeFormatInfo();
      // The "t" format uses ShortTimePattern, so each timestamped line begins with the time in
      // angle brackets and a tab.
      dfi.ShortTimePattern = "<HH:mm:ss>\t";
    }

    private void Dispose()
    {
      // Drops only the list box reference; the instance stays, and Print does nothing until
      // SetListBox is called again.
      listBox = null;
    }

    public static Output GetInstance()
    {
      if (s_Instance == null)
        s_Instance = new Output();
      return(s_Instance);
    }

    public static void Release()
    {
      if (s_Instance != null)
        s_Instance.Dispose();
    }

    public void SetListBox(ListBox lb)
    {
      listBox = lb;
    }

    public void Clear()
    {
      if (listBox != null)
      {
        listBox.Items.Clear();
      }
    }

    public void Print(string text)
    {
      if (listBox != null)
      {
        listBox.Items.Add(DateTime.Now.ToString("t", dfi) + text);
      }
    }

    public void Print(string text, bool time)
    {
      if (listBox != null)
      {
        if (time)
        {
          listBox.Items.Add(DateTime.Now.ToString("t", dfi) + text);
        }
        else
        {
          listBox.Items.Add(text);
        }
        // Selecting the newest item keeps the latest line in view; the single-argument Print does
        // not do this.
        if (listBox.Items.Count > 0)
        {
          listBox.SelectedIndex = listBox.Items.Count - 1;
        }
      }
    }
  }

}
