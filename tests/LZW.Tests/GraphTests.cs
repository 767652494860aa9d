/*
 * Checks graph drawing and scrolling on a GraphPanel, using the Statistics singleton as data. One
 * test draws a single file's bit rate into a bitmap and reads a pixel. The other calls the panel's
 * protected mouse handlers through reflection and reads the static GraphOffset.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LZW.Tests
{
	public class GraphTests
	{
		[Fact]
		public void BitRatePointSitsOnTheAxisRowOfItsRate()
		{
			Statistics stats = Statistics.GetInstance();
			stats.Clear();
			stats.NewInfo("f");
			// The sizes are set equal so the bit rate is exactly 8 bits per byte.
			stats.GetLastInfo().SetInFileSize(1000);
			stats.GetLastInfo().SetOutFileSize(Variant.LZW, 1000);
			Statistics.MethodEnabled[0] = Statistics.GraphEnabled[0] = true;
			GraphPanel panel = new GraphPanel { Size = new Size(400, 190) };
			Rectangle bounds = panel.GetGraphRect();
			Bitmap bitmap = new Bitmap(400, 190);
			using (Graphics g = Graphics.FromImage(bitmap))
				stats.Draw(g, bounds);

			// The axis labels row 10 of its 15 rows with 8.00, the rate of 1000 bytes kept as 1000.
			int y = bounds.Bottom - (int)(10 * (float)bounds.Height / panel.Grid.Height);
			// The pixel 10 pixels in from the left edge on that row must have the LemonChiffon
			// colour.
			Assert.Equal(Color.LemonChiffon.ToArgb(), bitmap.GetPixel(bounds.X + 10, y).ToArgb());
		}

		[Fact]
		public void WheelAndStripScrollOnlyThroughFilesThatDoNotFit()
		{
			Statistics.GetInstance().Clear();
			for (int i = 0; i < 20; i++)
				Statistics.GetInstance().NewInfo("f" + i);
			GraphPanel panel = new GraphPanel { Size = new Size(590, 190) };
			MethodInfo wheel = typeof(GraphPanel).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < 30; i++)
				wheel.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
			// Twenty files give a graph 1000 pixels wide. Thirty wheel steps down go past the end,
			// so the offset stops at that width minus the visible width.
			Assert.Equal(1000 - panel.GraphWidth, GraphPanel.GraphOffset);
			wheel.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
			// One wheel step up moves the view back 20 pixels.
			Assert.Equal(980 - panel.GraphWidth, GraphPanel.GraphOffset);

			Rectangle bounds = panel.GetGraphRect();
			typeof(GraphPanel).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, bounds.Left, bounds.Top + 5, 0) });
			// A left press near the top of the graph area sends the offset back to 0.
			Assert.Equal(0, GraphPanel.GraphOffset);
		}
	}
}
