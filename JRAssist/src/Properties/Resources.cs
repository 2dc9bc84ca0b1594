using System.Drawing;

namespace JRAssist.Properties
{
    /// <summary>
    /// The finder's images, drawn in code: blank while capturing, cross (a crosshair) at rest.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap blank
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap cross
        {
            get
            {
                Bitmap bitmap = blank;
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.DrawEllipse(Pens.Black, 6, 6, 19, 19);
                    g.DrawLine(Pens.Black, 15, 2, 15, 29);
                    g.DrawLine(Pens.Black, 2, 15, 29, 15);
                }
                return bitmap;
            }
        }
    }
}
