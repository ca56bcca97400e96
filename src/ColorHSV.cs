/*
 * Holds a color as hue in degrees, saturation, value and alpha. It converts an RGB Color into that
 * form and back, and GetRandomColor wraps a one-shot conversion to Color. Black and greys are
 * stored with saturation 0 and hue -1, which ToColor turns back into a grey of the stored value.
 */
using UnityEngine;


class ColorHSV
{
    float h;
    float s;
    float v;
    float a;

    public ColorHSV(float h, float s, float v)
    {
        this.h = h;
        this.s = s;
        this.v = v;
        a = 1.0f;
    }
    public ColorHSV(float h, float s, float v, float a)
    {
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = a;
    }


    public ColorHSV(Color color)
    {
        float min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);

        float delta = max - min;

        v = max;
        // For black, max is 0 and the saturation division would fail, so hue gets the -1 marker
        // and the method returns.
        if (!Mathf.Approximately(max, 0))
        {
            s = delta / max;
        }
        else
        {
            s = 0;
            h = -1;
            return;
        }

        if (Mathf.Approximately(min, max))
        {
            v = max;
            s = 0;
            h = -1;
            return;
        }

        // The hue sector depends on which channel is largest; the exact comparison holds because
        // max is one of the three channels. Example: (1, 0.5, 0) has delta 1 and h 0.5, which
        // becomes 30 degrees.
        if (color.r == max)
        {
            h = (color.g - color.b) / delta;
        }
        else if (color.g == max)
        {
            h = 2 + (color.b - color.r) / delta;
        }
        else
            h = 4 + (color.r - color.g) / delta;

        h *= 60;

        // A red maximum with blue above green gives a negative hue: (1, 0, 0.5) gives -0.5, then
        // -30, which wraps to 330.
        if (h < 0)
        {
            h += 360;
        }
    }

    public Color ToColor()
    {
        if (s == 0)
        {
            return new Color(v, v, v, a);
        }

        // Hue splits into a sector index and a fraction f inside it. Example: h 30 gives sector 0
        // and f 0.5, so with s 1 and v 1 the result is (1, 0.5, 0).
        float hue = h / 60;
        int hueIndex = (int)Mathf.Floor(hue);

        float f = hue - hueIndex;

        float v1 = v;
        float p = v1 * (1 - s);
        float q = v1 * (1 - s * f);
        float t = v1 * (1 - s * (1 - f));

        Color color = new Color(0, 0, 0, a);

        switch (hueIndex)
        {
            case 0:
                color.r = v1;
                color.g = t;
                color.b = p;
                break;
            case 1:
                color.r = q;
                color.g = v1;
                color.b = p;
                break;
            case 2:
                color.r = p;
                color.g = v1;
                color.b = t;
                break;
            case 3:
                color.r = p;
                color.g = q;
                color.b = v1;
                break;
            case 4:
                color.r = t;
                color.g = p;
                color.b = v1;
                break;
            // Sector 5 lands here, as does any index outside 0 to 4.
            default:
                color.r = v1;
                color.g = p;
                color.b = q;
                break;

        }

        return color;
    }


    /// <summary>
    /// The result depends only on the given h, s and v, with alpha 1.
    /// </summary>
    public static Color GetRandomColor(float h, float s, float v)
    {
        var c = new ColorHSV(h, s, v);
		return c.ToColor();
    }
}
