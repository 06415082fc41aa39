/*
 * Blends System.Drawing colors: MixColor weights two colors by a percent, and SoftLight and
 * Overlay compute per-channel blend-mode values, then mix that result back over the base color by
 * the same percent. RGB results pass through FromRgb, which clamps each channel to 0–255.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Ionic.Zip;
using System.Xml.XPath;

class ColorHelper
{
    public static Color FromRgb(int red, int green, int blue)
    {
		// Each channel is clamped on its own, so (300, -5, 128) gives (255, 0, 128), and the
		// result's alpha is 255.
		int r = red;
		if (r > 255)
			r = 255;
		if (r < 0)
			r = 0;
		int g = green;
		if (g > 255)
			g = 255;
		if (g < 0)
			g = 0;
		int b = blue;
		if (b > 255)
			b = 255;
		if (b < 0)
			b = 0;
		return Color.FromArgb(r, g, b);
	}
	public static Color MixColor(Color first, Color second, int percent)
	{
		// percent is first's weight: at 25, reds of 200 and 100 give 50 + 75 = 125, and the cast
		// truncates any fraction.
		int r = (int)(first.R * (percent / 100f) + second.R * (1f - percent / 100f));
		int g = (int)(first.G * (percent / 100f) + second.G * (1f - percent / 100f));
		int b = (int)(first.B * (percent / 100f) + second.B * (1f - percent / 100f));
		return FromRgb(r, g, b);
	}
	/// <summary>
	/// As MixColor, with the alpha channels mixed by the same weights.
	/// </summary>
	public static Color MixColorAlpha(Color first, Color second, int percent)
	{
		int a = (int)(first.A * (percent / 100f) + second.A * (1f - percent / 100f));
		// Alpha is not clamped, so a percent outside 0..100 can give a value that Color.FromArgb
		// rejects with an exception.
		return Color.FromArgb(a, MixColor(first, second, percent));
	}
	/// <summary>
	/// Plain blend: percent is blendColor's share, as in SoftLight and Overlay.
	/// </summary>
	public static Color BlendColor(Color baseColor, Color blendColor, int percent)
	{
		return MixColor(blendColor, baseColor, percent);
	}
	public static Color SoftLight(Color baseColor, Color blendColor, int percent)
	{
		int r = SoftLight(baseColor.R, blendColor.R);
		int g = SoftLight(baseColor.G, blendColor.G);
		int b = SoftLight(baseColor.B, blendColor.B);
		return MixColor(FromRgb(r, g, b), baseColor, percent);
	}
	public static Color Overlay(Color baseColor, Color blendColor, int percent)
	{
		int r = Overlay(baseColor.R, blendColor.R);
		int g = Overlay(baseColor.G, blendColor.G);
		int b = Overlay(baseColor.B, blendColor.B);
		return MixColor(FromRgb(r, g, b), baseColor, percent);
	}
	private static int SoftLight(int baseValue, int blendValue)
	{
		float baseLevel = (float)baseValue / 255f;
		float blendLevel = (float)blendValue / 255f;
		// Below half blend, the channel darkens toward base squared; above it, the channel
		// lightens toward the square root of base.
		if (blendLevel < 0.5)
			return (int)((2f * baseLevel * blendLevel + Math.Pow(baseLevel, 2.0) * (1f - 2f * blendLevel)) * 255.0);
		return (int)((Math.Sqrt(baseLevel) * (2f * blendLevel - 1f) + 2f * baseLevel * (1f - blendLevel)) * 255.0);
	}
	public static int Overlay(int baseValue, int blendValue)
	{
		double baseLevel = (double)baseValue / 255.0;
		double blendLevel = (double)blendValue / 255.0;
		// Multiplies when base is dark and screens otherwise: base 64 and blend 128 give
		// 2*0.251*0.502*255, truncated to 64.
		if (baseLevel < 0.5)
			return (int)(2.0 * baseLevel * blendLevel * 255.0);
		return (int)((1.0 - 2.0 * (1.0 - baseLevel) * (1.0 - blendLevel)) * 255.0);
	}
}
