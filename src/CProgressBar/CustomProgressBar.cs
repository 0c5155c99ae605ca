/*
 * Paints the bar itself: a themed or plain frame, a highlight fill sized by Value's share of
 * Minimum..Maximum, then centred text showing the percentage or CustomText.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CProgressBar
{
	/// <summary>
	/// Progress bar that draws its percentage, or a custom text, on the bar
	/// </summary>
	public class CustomProgressBar : ProgressBar
	{
		public ProgressBarDisplayText DisplayStyle { get; set; }

		public string CustomText { get; set; }

		public Color fontColor { get; set; }

		public CustomProgressBar()
		{
			// Without UserPaint the native control draws itself and OnPaint's text never shows.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = ClientRectangle;
			if (ProgressBarRenderer.IsSupported)
				ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rect);
			else
				e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, rect.Width - 1, rect.Height - 1);

			rect.Inflate(-2, -2);
			// E.g. width 104 insets to 100; Value 50 of 0..200 fills 25 pixels.
			rect.Width = (int)(rect.Width * ((double)(Value - Minimum) / (Maximum - Minimum)));
			if (rect.Width > 0)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, rect);

			// Integer division truncates: 1 of 3 shows 33%.
			string text = DisplayStyle == ProgressBarDisplayText.Percentage ? ((Value - Minimum) * 100 / (Maximum - Minimum)).ToString() + "%" : CustomText;
			if (!string.IsNullOrEmpty(text))
			{
				// An unset fontColor falls back to black.
				Color color = fontColor.IsEmpty ? Color.Black : fontColor;
				TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, color,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
