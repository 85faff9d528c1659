/*
 * Draws a titled content panel: a gradient title strip with bold title text across the top, and a
 * message centered in the client area. Setting Title or Message, or resizing, calls Refresh so the
 * paint handler redraws everything. Each paint also resets Padding so child controls lay out below
 * the title strip.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FenvoDor
{
	public class ContentPanel : Panel
	{
		/// <summary>
		/// Height of the title strip in pixels. The top padding is this plus one, so 27 gives 28
		/// and clears the border line.
		/// </summary>
		private int titleHeight;
		private float titleFontSize;
		private Panel panel;

		private String title;

		public ContentPanel()
		{
			Paint += new PaintEventHandler(ContentPanelPaint);
			Resize += new EventHandler(ContentPanelResize);

			titleHeight = 27;
			titleFontSize = 12.0f;
		}

		public string Title
		{
			get {
				return this.title;
			}

			set {
				this.title = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Message is stored in the control's Text, which the paint handler draws in the body.
		/// </summary>
		public string Message
		{
			get{
				return this.Text;
			}
			set{
				this.Text = value;
				this.Refresh();
			}

		}

		void ContentPanelPaint(object sender, PaintEventArgs e)
		{
			Pen _pen = null;
			Brush _brush = null;

			this.SuspendLayout();
			// The extra pixel keeps docked children below the border line drawn at y =
			// titleHeight.
			this.Padding = new Padding(0, titleHeight+1, 0, 0);
			this.ResumeLayout();

			Rectangle _titlePanelRect = new Rectangle(0,0, this.Width, titleHeight);
			_pen = new Pen(SystemColors.WindowFrame);


			//panel gradient fill
			Color darkgreen = Color.FromArgb(218, 233, 230);
			Color lightgreen = Color.FromArgb(246, 247, 248);
			// The vertical gradient runs from the light colour at the top to the darker one at the
			// bottom of the strip.
			_brush = new LinearGradientBrush(_titlePanelRect, lightgreen, darkgreen, LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(_brush,_titlePanelRect);
			_brush.Dispose();

			//borders
			e.Graphics.DrawLine(_pen,
			                    _titlePanelRect.Left, _titlePanelRect.Bottom,
			                    _titlePanelRect.Right,_titlePanelRect.Bottom);
			_pen.Dispose();
			_pen = new Pen(Color.White);
			e.Graphics.DrawLine(_pen, _titlePanelRect.Left, _titlePanelRect.Top,
			                    _titlePanelRect.Left,_titlePanelRect.Bottom-1);
			e.Graphics.DrawLine(_pen,
			                    _titlePanelRect.Left, _titlePanelRect.Top, _titlePanelRect.Right, _titlePanelRect.Top);
			_pen.Dispose();

			//text
			Rectangle _textRect = new Rectangle(5,0, this.Width-5, titleHeight-1);
			Color _textColor = Color.FromArgb(21, 66, 139);
			// The text box starts 5 pixels in and ends one pixel short of titleHeight, so the
			// title stays above the border. EndEllipsis truncates long titles.
			using (Font _titleFont = new Font(SystemFonts.MenuFont.FontFamily, titleFontSize, FontStyle.Bold))
			TextRenderer.DrawText(e.Graphics
			                      , this.title
			                      , _titleFont
			                      , _textRect
			                      , _textColor
			                      , TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

			//Message Content:

			Color _textColor2 = SystemColors.WindowText;
			// The message box is the whole client area, title strip included, so the message is
			// centered on the full height.
			Rectangle _msgRect= this.ClientRectangle;
			using (Font _msgFont = new Font(SystemFonts.MenuFont.FontFamily, SystemFonts.MenuFont.Size))
			TextRenderer.DrawText(e.Graphics
			                      , this.Text
			                      , _msgFont
			                      , _msgRect
			                      , _textColor2
			                      , TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);

		}

		/// <summary>
		/// Refresh repaints at once, so the gradient and lines span the new width.
		/// </summary>
		void ContentPanelResize(object sender, EventArgs e)
		{
			this.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {

				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}

	}
}
