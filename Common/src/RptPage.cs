/*
 * Holds a report's paper choice, orientation, margins, fonts and system-block flag, with
 * comparison, copying and a versioned binary format. Write emits a version tag 0, the integers and
 * flags, then each font as name, size and style; Read accepts only version 0 and otherwise leaves
 * every field as it was.
 */
using System.Drawing;
using System.IO;

namespace Common
{
    /// <summary>The page settings of a report: paper, margins, fonts and whether the system block is printed.</summary>
    public class RptPage
    {
        /// <summary>The paper size, an index into the list RptPageUC.InitPaperSize prepares.</summary>
        public int SizeStyle;
        public bool Landscape;
        /// <summary>The margins in millimetres.</summary>
        public int Left = 20, Top = 20, Right = 15, Bottom = 20;
        public Font TitleFont = new Font("宋体", 16f, FontStyle.Bold);
        public Font ValueFont = new Font("宋体", 9f);
        public bool SysInfo = true;

        public bool Identical(RptPage page)
        {
            // Fonts are compared with Font.Equals, so a change of face, size or style counts as a
            // difference.
            return SizeStyle == page.SizeStyle && Landscape == page.Landscape
                && Left == page.Left && Top == page.Top && Right == page.Right && Bottom == page.Bottom
                && TitleFont.Equals(page.TitleFont) && ValueFont.Equals(page.ValueFont) && SysInfo == page.SysInfo;
        }

        public void From(RptPage page)
        {
            SizeStyle = page.SizeStyle;
            Landscape = page.Landscape;
            Left = page.Left; Top = page.Top; Right = page.Right; Bottom = page.Bottom;
            // The Font objects are shared with the source page rather than copied.
            TitleFont = page.TitleFont;
            ValueFont = page.ValueFont;
            SysInfo = page.SysInfo;
        }

        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            if (ver == 0)
            {
                SizeStyle = br.ReadInt32();
                Landscape = br.ReadBoolean();
                Left = br.ReadInt32(); Top = br.ReadInt32(); Right = br.ReadInt32(); Bottom = br.ReadInt32();
                TitleFont = ReadFont(br);
                ValueFont = ReadFont(br);
                SysInfo = br.ReadBoolean();
            }
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(SizeStyle);
            bw.Write(Landscape);
            bw.Write(Left); bw.Write(Top); bw.Write(Right); bw.Write(Bottom);
            WriteFont(bw, TitleFont);
            WriteFont(bw, ValueFont);
            bw.Write(SysInfo);
        }

        static Font ReadFont(BinaryReader br)
        {
            string name = br.ReadString();
            float size = br.ReadSingle();
            // The style integer is cast back to FontStyle, so combined flags such as bold plus
            // italic survive.
            return new Font(name, size, (FontStyle)br.ReadInt32());
        }

        static void WriteFont(BinaryWriter bw, Font font)
        {
            // The originally requested name is stored when known, so reading back asks for the
            // same face even if another was substituted.
            bw.Write(font.OriginalFontName ?? font.Name);
            bw.Write(font.Size);
            bw.Write((int)font.Style);
        }
    }
}
