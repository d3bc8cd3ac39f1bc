/*
 * Maps an integer position within a floor-to-ceiling range to a colour by blending two endpoint
 * colours in hue/saturation/value space. Endpoint colours are converted to the private HSV struct
 * when assigned and stored that way, so the StartColor and EndColor getters convert them back on
 * each read. GetColor clamps the position, takes its fraction of the range, interpolates each HSV
 * channel, wraps the hue into 0 to 360 and converts the result back to an RGB Color.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Maestro.Application.Drawing
{
    internal class ColorGradient
    {
        private int _floor;
        private int _ceiling;
        private HSV _hsvStartColor;
        private HSV _hsvEndColor;

        #region Constructor

        /// <summary>
        /// Both endpoint HSV values keep their all-zero defaults here, which HSVToColor turns into
        /// black, until StartColor and EndColor are set.
        /// </summary>
        public ColorGradient() { _floor = 0; _ceiling = 0; }

        public ColorGradient(int floor, int ceiling, Color startColor, Color endColor)
        {
            _floor = floor;
            _ceiling = ceiling;
            _hsvStartColor = ColorToHSV(startColor);
            _hsvEndColor = ColorToHSV(endColor);
        }

        #endregion

        #region Properties

        public int Floor
        {
            get { return _floor; }
            set { _floor = value; }
        }

        public int Ceiling
        {
            get { return _ceiling; }
            set { _ceiling = value; }
        }

        public Color StartColor
        {
            get { return HSVToColor(_hsvStartColor); }
            set { _hsvStartColor = ColorToHSV(value); }
        }

        public Color EndColor
        {
            get { return HSVToColor(_hsvEndColor); }
            set { _hsvEndColor = ColorToHSV(value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Example with floor 0, ceiling 100, start red (hue 0) and end blue (hue 240): position 25
        /// gives percentPos 0.25 and hue 0 + 240 × 0.25 = 60, so the result is full-saturation
        /// yellow.
        /// </summary>
        public Color GetColor(int position)
        {
            int valid_position = ValidatePosition(position);

            // decimal from 0 to 1 of current tween position between floor and ceiling
            double percentPos = _ceiling == _floor ? 0 : (double)(valid_position - _floor) / (double)(_ceiling - _floor);

            HSV temp;

            // Every channel moves the same fraction of its start-to-end difference; hue is blended
            // as a plain number, so 0 to 240 passes through 120 (green) rather than through 300.
            double hdiff = (_hsvEndColor.h - _hsvStartColor.h) * percentPos;
            double sdiff = (_hsvEndColor.s - _hsvStartColor.s) * percentPos;
            double vdiff = (_hsvEndColor.v - _hsvStartColor.v) * percentPos;

            temp.h = _hsvStartColor.h + hdiff;
            // The wrap keeps the hue in 0 to below 360, so HSVToColor's sector index stays within
            // 0 to 5.
            if (temp.h >= 360)
                temp.h -= 360;
            if (temp.h < 0)
                temp.h += 360;
            temp.s = _hsvStartColor.s + sdiff;
            temp.v = _hsvStartColor.v + vdiff;

            return HSVToColor(temp);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The ceiling check runs second, so when ceiling is below floor every position becomes
        /// ceiling, which makes GetColor return the end colour.
        /// </summary>
        private int ValidatePosition(int position)
        {
            if (position < _floor)
                position = Floor;
            if (position > _ceiling)
                position = _ceiling;

            return position;
        }

        /// <summary>
        /// Value is the largest channel and saturation is the spread divided by it. Hue comes from
        /// which channel is largest plus the scaled difference of the other two, times 60; pure
        /// blue (0,0,255) gives (4 + 0) × 60 = 240.
        /// </summary>
        private HSV ColorToHSV(Color color)
        {
            double r = color.R / (double)255;
            double g = color.G / (double)255;
            double b = color.B / (double)255;

            HSV hsvColor;

            double MIN = System.Math.Min(System.Math.Min(r, g), b);
            double MAX = System.Math.Max(System.Math.Max(r, g), b);
            // MAX is also our brightness, or 'value'
            hsvColor.v = MAX;
            double delta = MAX - MIN;

            // if saturation is 0, hue is undefined
            if (MAX != 0) hsvColor.s = delta / MAX;
            else
            {
                hsvColor.s = 0;
                // Only black reaches this branch, since MAX is zero only when all channels are
                // zero; saturation 0 sends it back through HSVToColor as black.
                hsvColor.h = -1;
                return hsvColor;
            }

            // hue; grays have no hue, so 0 is used
            if (delta == 0)
            {
                hsvColor.h = 0;
                return hsvColor;
            }
            if (r == MAX)
                hsvColor.h = (g - b) / delta;
            else if (g == MAX)
                hsvColor.h = 2 + (b - r) / delta;
            else
                hsvColor.h = 4 + (r - g) / delta;

            // convert to degrees
            hsvColor.h *= 60;
            // A red-dominant colour with blue above green gives a negative hue, e.g. (255,0,128)
            // gives about -30, which becomes about 330.
            if (hsvColor.h < 0)
                hsvColor.h += 360;

            return hsvColor;
        }

        /// <summary>
        /// The hue circle is split into six 60-degree sectors: index picks the sector and frac the
        /// position inside it. offset is the lowest channel level, offset2 falls and offset3 rises
        /// as frac grows.
        /// </summary>
        private Color HSVToColor(HSV color)
        {
            double h = color.h;
            double s = color.s;
            double v = color.v;
            double r;
            double g;
            double b;

            if (s == 0) // achromatic
                r = g = b = v;
            else
            {
                h = h / 60;
                int index = (int)System.Math.Floor(h);
                double frac = h - index;
                double offset = v * (1 - s);
                double offset2 = v * (1 - s * frac);
                double offset3 = v * (1 - s * (1 - frac));

                switch (index)
                {
                    case 0:
                        r = v; g = offset3; b = offset;
                        break;
                    case 1:
                        r = offset2; g = v; b = offset;
                        break;
                    case 2:
                        r = offset; g = v; b = offset3;
                        break;
                    case 3:
                        r = offset; g = offset2; b = v;
                        break;
                    case 4:
                        r = offset3; g = offset; b = v;
                        break;
                    // Index 5 (hue 300 to below 360) lands here.
                    default:
                        r = v; g = offset; b = offset2;
                        break;
                }
            }
            // The three-argument FromArgb sets alpha to 255; each channel is scaled to 0 to 255
            // and rounded to the nearest integer.
            return Color.FromArgb((int)System.Math.Round(r * 255), (int)System.Math.Round(g * 255), (int)System.Math.Round(b * 255));
        }

        #endregion

        /// <summary>
        /// Hue is in degrees, with -1 for black; saturation and value run from 0 to 1.
        /// </summary>
        private struct HSV
        {
            public double h;
            public double s;
            public double v;
        }
    }
}
