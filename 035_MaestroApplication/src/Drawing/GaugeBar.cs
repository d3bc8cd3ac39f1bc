/*
 * Draws a horizontal gauge onto a Graphics passed in, or onto one made from a device context
 * handle. The gauge has a filled bar whose width follows a position within a min–max range, a
 * paler remainder, an outline and optional text. Init sets every default and the public properties
 * change them; Render then draws from whatever state the properties hold, so properties must be
 * set before Render is called. The bar colour comes either from a threshold table of brushes or
 * from a two-colour gradient evaluated at the clamped position. Text is either a fixed string or
 * is built from the raw position and the range maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Maestro.Application.Drawing
{
    internal class GaugeBar
    {
        public GaugeBar(Graphics gfx, Rectangle bounds)
        {
            Init(gfx, bounds);
        }
        /// <summary>
        /// Wraps the handle with Graphics.FromHdc and keeps that Graphics for every later Render,
        /// so the device context must stay valid for as long as this gauge draws.
        /// </summary>
        public GaugeBar(int hDC, Rectangle bounds)
        {
            Graphics gfx = Graphics.FromHdc(new IntPtr(hDC));
            Init(gfx, bounds);
        }

        /// <summary>
        /// Shared by both constructors. It sets the defaults: range 0–100, position 0, a solid
        /// GreenYellow bar, bar only, 10-point black Arial text in the Remaining form and no
        /// thresholds. It also makes two-slot gradient arrays that the Gradient properties fill in
        /// place.
        /// </summary>
        private void Init(Graphics gfx, Rectangle bounds)
        {
            _gfx = gfx;
            _bounds = bounds;
            // The standard Brushes members are solid brushes, so the cast yields a SolidBrush;
            // DrawBar needs one for its Color.
            _barBrush = System.Drawing.Brushes.GreenYellow as SolidBrush;
            _font = new Font("Arial", 10.0F);
            _style = enumDrawStyle.DrawBarOnly;
            _fontColor = Color.Black;
            _text = null;
            _textStyle = enumTextStyle.Remaining;
            _range = new Point(0, 100);
            _position = 0;
            _thresholds = null;
            _brushes = null;
            // Both arrays get two slots here so the gradient properties can write index 0 and 1
            // directly; until set, the colours are Color.Empty and the range is 0..0.
            _gradientColors = new Color[2];
            _gradientRange = new int[2];
            _visualStyle = enumVisualStyle.SolidColor;
        }

        private Rectangle _bounds;
        private Graphics _gfx;
        private SolidBrush _barBrush;
        private Color _fontColor;
        private Font _font;
        private enumDrawStyle _style;
        /// <summary>
        /// When non-null, it is shown as it stands in place of the computed text.
        /// </summary>
        private string _text;
        /// <summary>
        /// X is the minimum and Y the maximum of the gauge.
        /// </summary>
        private Point _range;
        private int _position;
        /// <summary>
        /// Paired with _brushes: DrawBar uses the pair only when there is exactly one more brush
        /// than thresholds.
        /// </summary>
        private int[] _thresholds;
        private Brush[] _brushes;
        private enumVisualStyle _visualStyle;
        private enumTextStyle _textStyle;
        private int[] _gradientRange;
        private Color[] _gradientColors;

        public enum enumDrawStyle
        {
            DrawBarOnly = 1,
            DrawTextOnly = 2,
            DrawBarAndText = 3,
        }

        public enum enumVisualStyle
        {
            SolidColor = 1,
            Gradient = 2,
        }

        public enum enumTextStyle
        {
            Percentage = 0,
            Used = 1,
            Remaining = 2,
        }

        /// <summary>
        /// Clamps the position into [Range.X, Range.Y] for drawing. With range 0..100, position 130
        /// gives 100 and position -5 gives 0. Text drawing does not use it.
        /// </summary>
        private int GetDrawPosition()
        {
            if (_position < _range.X)
            {
                return _range.X;
            }
            else if (_position > _range.Y)
            {
                return _range.Y;
            }
            else
            {
                return _position;
            }
        }

        public void Render()
        {
            // The two flags are independent, so DrawBarAndText draws the bar first and then writes
            // the text over it.
            bool drawBar = (this._style == enumDrawStyle.DrawBarAndText || this._style == enumDrawStyle.DrawBarOnly);
            bool drawText = (this._style == enumDrawStyle.DrawBarAndText || this._style == enumDrawStyle.DrawTextOnly);

            if (drawBar)
                this.DrawBar();

            if (drawText)
                this.DrawText();
        }

        private void DrawBar()
        {
            int pos = GetDrawPosition();
            SolidBrush progressColor = null;

            if(_visualStyle == enumVisualStyle.SolidColor)
            {
                // The threshold table applies only when both arrays exist and there is one more
                // brush than thresholds; otherwise the single bar brush is used.
                if (_brushes != null && _thresholds != null && _brushes.Length == (_thresholds.Length + 1))
                {
                    // Picks the brush at the first threshold the position exceeds, or the last
                    // brush if none is exceeded. With thresholds {80, 50} and brushes {red,
                    // yellow, green}: 90 gives red, 60 gives yellow (60 > 80 fails, 60 > 50
                    // holds), and 30 gives green. The test is strict, so 80 itself gets yellow.
                    for (int i = 0; i < _thresholds.Length; i++)
                    {
                        if (pos > _thresholds[i])
                        {
                            progressColor = (_brushes[i]) as SolidBrush;
                            break;
                        }
                    }

                    if (progressColor == null)
                        progressColor = (_brushes[_brushes.Length - 1]) as SolidBrush;
                }
                else
                {
                    progressColor = _barBrush;
                }
            }
            else
            {                
                // Gradient
                ColorGradient cg = new ColorGradient(_gradientRange[0], _gradientRange[1],
                    _gradientColors[0], _gradientColors[1]);

                // Inside floor..ceiling the colour comes from the gradient at pos. Below the floor
                // the start colour is used and above the ceiling the end colour, so the colour
                // stays flat outside the range.
                if (pos >= _gradientRange[0] && pos <= _gradientRange[1])
                {
                    progressColor = new SolidBrush(cg.GetColor(pos));
                }
                else if (pos < _gradientRange[0])
                {
                    progressColor = new SolidBrush(cg.StartColor);
                }
                else
                {
                    progressColor = new SolidBrush(cg.EndColor);
                }
            }

            Rectangle progressBounds = _bounds;
            // Divides by the span from minimum to maximum; an empty span draws no filled bar.
            int span = _range.Y - _range.X;
            // Computes a whole percentage of the span and then scales it to pixels; both divisions
            // truncate. Range 0..200, position 50, width 300: pmult = 25 and the width is 75.
            int pmult = span > 0 ? ((pos - _range.X) * 100) / span : 0;
            progressBounds.Width = (_bounds.Width * pmult) / 100;

            // The unfilled remainder starts at the bar's right edge and covers the rest of the
            // width; it is one pixel lower and one pixel shorter than the bounds.
            Rectangle shadowBounds = new Rectangle();
            shadowBounds.X = progressBounds.Right;
            shadowBounds.Y = progressBounds.Top + 1;
            shadowBounds.Width = _bounds.Width - progressBounds.Width;
            shadowBounds.Height = _bounds.Height - 1;

            Pen bounds = new Pen(progressColor);
            // The remainder is the chosen bar colour blended 75% toward white, so it follows
            // whichever colour was picked above.
            Color shadowColor = MixColor(progressColor.Color, Color.White, 75.0);
            SolidBrush shadowBrush = new SolidBrush(shadowColor);

            this._gfx.FillRectangle(progressColor, progressBounds);
            this._gfx.FillRectangle(shadowBrush, shadowBounds);
            // The outline is drawn last, with a pen in the bar colour around the whole bounds, so
            // it lies over both fills.
            this._gfx.DrawRectangle(bounds, _bounds);
        }

        /// <summary>
        /// A linear blend where percent is c2's share (0–100), rounded per channel; alpha is not
        /// carried and the result is opaque. Mixing (0,128,0) with white at 75: red (255*75 +
        /// 0*25)/100 = 191.25 → 191, green (255*75 + 128*25)/100 = 223.25 → 223, blue 191.
        /// </summary>
        private Color MixColor(Color c1, Color c2, double percent)
        {
            double red = ((c2.R * percent) + (c1.R * (100.0 - percent))) / 100.0;
            double green = ((c2.G * percent) + (c1.G * (100.0 - percent))) / 100.0;
            double blue = ((c2.B * percent) + (c1.B * (100.0 - percent))) / 100.0;

            return Color.FromArgb((int)Math.Round(red), (int)Math.Round(green), (int)Math.Round(blue));
        }

        private void DrawText()
        {
            // Get the string we'll be writing.
            string outputText;
            if (_text != null)
            {
                outputText = _text;
            }
            else
            {
                // Uses the raw position, not the clamped draw position.
                int position = _position;
                if (_textStyle == enumTextStyle.Remaining)
                {
                    if (position < 0)
                    {
                        position = 0; // don't support negative numbers
                    }
                    // Shows the position over the maximum. A position above the maximum is not
                    // capped, so 150 with maximum 100 gives "150/100".
                    outputText = position + "/" + (this._range.Y.ToString());
                }
                else if (_textStyle == enumTextStyle.Percentage)
                {
                    if (position < 0)
                    {
                        position = 0; // don't support negative numbers
                    }
                    // Uses the raw position, not the clamped draw position, so a value above the
                    // maximum can show more than 100%. A maximum of zero shows 0%.
                    int percent = _range.Y != 0 ? (position*100)/_range.Y : 0;
                    outputText = percent.ToString();
                    outputText += "%";
                }
                else // This means (textStyle == enumTextStyle.Used)
                {
                    // Only the upper bound is capped here. A negative position is not floored, so
                    // position -10 with maximum 100 gives "110/100".
                    if (position > _range.Y)
                    {
                        position = _range.Y;
                    }

                    // Shows the maximum minus the position, over the maximum: position 30 with
                    // maximum 100 gives "70/100".
                    int used = _range.Y - position;
                    outputText = used + "/" + (this._range.Y.ToString());
                }
            }

            // The text goes into the whole gauge bounds with TextRenderer's default formatting,
            // over any bar already drawn.
            TextRenderer.DrawText(_gfx, outputText, _font, _bounds, _fontColor);
        }

        /// <summary>
        /// Halves each channel (×2/4, truncated), so 200 becomes 100; alpha is not carried.
        /// </summary>
        SolidBrush GetShadowBrush(SolidBrush primaryBrush)
        {
            int r, g, b;

            r = primaryBrush.Color.R * 2 / 4;
            g = primaryBrush.Color.G * 2 / 4;
            b = primaryBrush.Color.B * 2 / 4;
            return new SolidBrush(Color.FromArgb(r, g, b));
        }

        /// <summary>
        /// Moves each channel a quarter of the way toward 255, truncated: 100 becomes (300 + 255)/4
        /// = 138.
        /// </summary>
        SolidBrush GetHighLightBrush(SolidBrush primaryBrush)
        {
            int r, g, b;

            r = (primaryBrush.Color.R * 3 + 255) / 4;
            g = (primaryBrush.Color.G * 3 + 255) / 4;
            b = (primaryBrush.Color.B * 3 + 255) / 4;
            return new SolidBrush(Color.FromArgb(r, g, b));
        }

        #region Public Properties
        /// <summary>
        /// Used as the bar colour whenever the threshold table is not in effect in SolidColor mode.
        /// </summary>
        public SolidBrush BarColor
        {
            get { return this._barBrush; }
            set { this._barBrush = value; }
        }

        public enumDrawStyle DrawStyle
        {
            get { return this._style; }
            set { this._style = value; }
        }

        public Color FontColor
        {
            get { return this._fontColor; }
            set { this._fontColor = value; }
        }

        public String Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        /// <summary>
        /// Y must exceed X for the bar to fill. Percentage and Used text measure against Y alone,
        /// not against the span.
        /// </summary>
        public Point Range
        {
            get { return this._range; }
            set { this._range = value; }
        }

        public int Position
        {
            get { return this._position; }
            set { this._position = value; }
        }

        /// <summary>
        /// Tested from first to last, and the first threshold the position exceeds selects the
        /// brush at the same index. The array's order is therefore the order of testing.
        /// </summary>
        public int[] Thresholds
        {
            get { return _thresholds; }
            set { _thresholds = value; }
        }

        /// <summary>
        /// Must hold one more brush than Thresholds; the last brush applies when no threshold is
        /// exceeded.
        /// </summary>
        public System.Drawing.Brush[] Brushes
        {
            get { return _brushes; }
            set { _brushes = value; }
        }

        /// <summary>
        /// Writes into the two-slot array made by Init. Floor and ceiling bound the positions over
        /// which the gradient colour varies.
        /// </summary>
        public int GradientFloor
        {
            get
            {
                return _gradientRange[0];
            }
            set
            {
                _gradientRange[0] = value;
            }
        }

        public int GradientCeiling
        {
            get
            {
                return _gradientRange[1];
            }
            set
            {
                _gradientRange[1] = value;
            }
        }

        /// <summary>
        /// This colour is used at or below the floor.
        /// </summary>
        public Color GradientStartColor
        {
            get
            {
                return _gradientColors[0];
            }
            set
            {
                _gradientColors[0] = value;
            }
        }

        public Color GradientEndColor
        {
            get
            {
                return _gradientColors[1];
            }
            set
            {
                _gradientColors[1] = value;
            }
        }

        /// <summary>
        /// Gradient ignores BarColor, Thresholds and Brushes.
        /// </summary>
        public enumVisualStyle VisualStyle
        {
            get
            {
                return _visualStyle;
            }
            set
            {
                _visualStyle = value;
            }
        }

        /// <summary>
        /// Ignored whenever Text is non-null.
        /// </summary>
        public enumTextStyle TextStyle
        {
            get
            {
                return _textStyle;
            }
            set
            {
                _textStyle = value;
            }
        }

        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }
        #endregion
    }
}
