using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

/// <summary>
/// Shared helpers. In the global namespace because ArduinoUploader calls it without a using.
/// </summary>
public static class Util
{
    static readonly Color[] _standardColors = new Color[] {
        Color.Orange, Color.DodgerBlue, Color.LimeGreen, Color.Red,
        Color.Gold, Color.Violet, Color.Cyan, Color.HotPink };

    static int _standardColorIndex;

    /// <summary>
    /// True when bit number bit (0 is the lowest) is set in b.
    /// </summary>
    public static bool GetBit(byte b, int bit)
    {
        return (b & (1 << bit)) != 0;
    }

    /// <summary>
    /// b with bit number bit set when on, cleared otherwise.
    /// </summary>
    public static byte SetBit(byte b, int bit, bool on)
    {
        return on ? (byte)(b | (1 << bit)) : (byte)(b & ~(1 << bit));
    }

    /// <summary>
    /// The next of the standard channel colours, starting over after the last.
    /// </summary>
    public static Color StandardScrollingColor()
    {
        Color c = _standardColors[_standardColorIndex % _standardColors.Length];
        _standardColorIndex++;
        return c;
    }

    public static void ResetStandardColor()
    {
        _standardColorIndex = 0;
    }

    /// <summary>
    /// The next StandardScrollingColor is the colour number index (0 is the first).
    /// </summary>
    public static void ResetStandardColorTo(int index)
    {
        _standardColorIndex = index;
    }

    public static GraphicsPath GetRoundedRect(RectangleF r, float radius)
    {
        float diameter = radius * 2f;
        GraphicsPath gp = new GraphicsPath();
        gp.AddArc(r.Left, r.Top, diameter, diameter, 180f, 90f);
        gp.AddArc(r.Right - diameter, r.Top, diameter, diameter, 270f, 90f);
        gp.AddArc(r.Right - diameter, r.Bottom - diameter, diameter, diameter, 0f, 90f);
        gp.AddArc(r.Left, r.Bottom - diameter, diameter, diameter, 90f, 90f);
        gp.CloseFigure();
        return gp;
    }

    /// <summary>
    /// Opens a file or folder with the system's program for it.
    /// </summary>
    public static void OpenFile(string path)
    {
        try
        {
            // Mono's shell start refuses a file that is not executable, so xdg-open is asked
            // directly there.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + Path.GetFullPath(path) + "\"");
            else
                Process.Start(path);
        }
        catch (Exception caught)
        {
            MessageBox.Show(caught.Message, path);
        }
    }

    public static void SaveFileText(string path, string text)
    {
        File.WriteAllText(path, text);
    }

    public static string GetFileText(string path)
    {
        return File.ReadAllText(path);
    }

    /// <summary>
    /// A full copy through binary serialization; [NonSerialized] fields come back empty.
    /// </summary>
    public static T DeepClone<T>(T obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, obj);
            ms.Position = 0;
            return (T)bf.Deserialize(ms);
        }
    }

    public static void ValidateOrCreateDirectory(string path)
    {
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Leaves path as an empty folder.
    /// </summary>
    public static void ClearCreateDirectory(string path)
    {
        if (Directory.Exists(path))
            Directory.Delete(path, true);
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// The appSettings value of key in the exe's config, or def when it is missing.
    /// </summary>
    public static string TryGetSetting(string key, string def)
    {
        return ConfigurationManager.AppSettings[key] ?? def;
    }
}
