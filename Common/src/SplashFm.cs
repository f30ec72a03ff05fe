/*
 * Shows the given image in a borderless, always-on-top window, centred on screen, sized to the
 * image and kept off the taskbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The start-up splash window showing the given image.</summary>
    public class SplashFm : Form
    {
        public SplashFm(Image splash)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = splash.Size;
            BackgroundImage = splash;
        }
    }
}
