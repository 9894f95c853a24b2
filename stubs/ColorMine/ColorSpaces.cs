// Stand-in for ColorMine's colour spaces: HSV (hue in degrees, saturation and value 0..1) and RGB (0..255).
using System;

namespace ColorMine.ColorSpaces
{
    public interface IColorSpace
    {
        Rgb ToRgb();
        void FromRgb(Rgb rgb);
    }

    public abstract class ColorSpace : IColorSpace
    {
        public abstract Rgb ToRgb();
        public abstract void FromRgb(Rgb rgb);

        public T To<T>() where T : IColorSpace, new()
        {
            var result = new T();
            result.FromRgb(ToRgb());
            return result;
        }
    }

    public class Rgb : ColorSpace
    {
        public double R { get; set; }
        public double G { get; set; }
        public double B { get; set; }

        public override Rgb ToRgb() => new Rgb { R = R, G = G, B = B };

        public override void FromRgb(Rgb rgb)
        {
            R = rgb.R;
            G = rgb.G;
            B = rgb.B;
        }
    }

    public class Hsv : ColorSpace
    {
        public double H { get; set; }
        public double S { get; set; }
        public double V { get; set; }

        public override Rgb ToRgb()
        {
            var h = ((H % 360) + 360) % 360 / 60.0;
            var c = V * S;
            var x = c * (1 - Math.Abs(h % 2 - 1));
            var m = V - c;
            double r, g, b;
            switch ((int)h)
            {
                case 0: (r, g, b) = (c, x, 0); break;
                case 1: (r, g, b) = (x, c, 0); break;
                case 2: (r, g, b) = (0, c, x); break;
                case 3: (r, g, b) = (0, x, c); break;
                case 4: (r, g, b) = (x, 0, c); break;
                default: (r, g, b) = (c, 0, x); break;
            }
            return new Rgb { R = (r + m) * 255, G = (g + m) * 255, B = (b + m) * 255 };
        }

        public override void FromRgb(Rgb rgb)
        {
            double r = rgb.R / 255, g = rgb.G / 255, b = rgb.B / 255;
            var max = Math.Max(r, Math.Max(g, b));
            var delta = max - Math.Min(r, Math.Min(g, b));
            V = max;
            S = max == 0 ? 0 : delta / max;
            H = delta == 0 ? 0 : max == r ? 60 * (((g - b) / delta) % 6) : max == g ? 60 * ((b - r) / delta + 2) : 60 * ((r - g) / delta + 4);
            if (H < 0) H += 360;
        }
    }
}
