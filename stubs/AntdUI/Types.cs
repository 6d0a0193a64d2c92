// Stand-in for the AntdUI library, which no registry here serves: only the members that src/ calls.
using System.Drawing;

namespace AntdUI
{
    public enum TTypeMini
    {
        Primary,
        Info,
        Success,
        Warn,
        Error
    }

    public enum TType
    {
        Info
    }

    internal static class Style
    {
        public static Color Of(TTypeMini type)
        {
            switch (type)
            {
                case TTypeMini.Success:
                    return Color.FromArgb(82, 196, 26);
                case TTypeMini.Warn:
                    return Color.FromArgb(250, 173, 20);
                case TTypeMini.Error:
                    return Color.FromArgb(255, 77, 79);
                default:
                    return Color.FromArgb(22, 119, 255);
            }
        }
    }
}
