using System.Drawing;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// Colours and font of one UI theme.
    /// </summary>
    public class QCTheme
    {
        public Color foreColor;
        public Color backColor;
        public Font fontFace;
    }
}
