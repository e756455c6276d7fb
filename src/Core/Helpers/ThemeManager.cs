/*
 * Builds the font and colour pair for a named UI theme.
 */
using System.Drawing;

namespace GalsaVo.Core.Helpers
{
    class ThemeManager
    {
        /// <summary>
        /// The theme named by Config.CURRENT_THEME, whatever its case; an unknown name gives BRIGHT,
        /// the Config default.
        /// </summary>
        public static QCTheme getThemeColors(string themeName)
        {
            // Every theme gets the same Segoe UI 9pt font; each call creates a new Font, which the
            // caller then owns.
            QCTheme theme = new QCTheme { fontFace = new Font("Segoe UI", 9F) };
            // Null becomes an empty string and falls to the default. Upper-casing lets combo box
            // entries such as 'NightSky' match 'NIGHTSKY'.
            switch ((themeName ?? "").ToUpperInvariant())
            {
                case "AZURE":
                    theme.backColor = Color.FromArgb(240, 248, 255);
                    theme.foreColor = Color.FromArgb(0, 51, 102);
                    break;
                case "NIGHTSKY":
                    theme.backColor = Color.FromArgb(30, 32, 48);
                    theme.foreColor = Color.FromArgb(226, 230, 240);
                    break;
                case "SKYDANCE":
                    theme.backColor = Color.FromArgb(224, 242, 254);
                    theme.foreColor = Color.FromArgb(12, 74, 110);
                    break;
                case "SUBLIME":
                    theme.backColor = Color.FromArgb(39, 40, 34);
                    theme.foreColor = Color.FromArgb(248, 248, 242);
                    break;
                // 'Bright' from the theme combo box has no case of its own and lands here, as does
                // any other name, giving a white background with black text.
                default:
                    theme.backColor = Color.White;
                    theme.foreColor = Color.Black;
                    break;
            }
            return theme;
        }
    }
}
