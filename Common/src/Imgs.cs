/*
 * Gathers every image of both programs as static fields, grouped by program area in nested
 * classes. Each field is a new Bitmap created when its class is first used, usually 16 by 16 for
 * small images and 32 by 32 for large ones, and 480 by 320 for the splash screens. Titles is an
 * ordinary, non-static class, because a static class cannot be inherited; Log and User derive from
 * it. GetIcon and Combine turn these images into an icon or an overlaid picture.
 */
using System;
using System.Drawing;

namespace Common
{
    /// <summary>
    /// The images of both programs (blank placeholders: the art is missing). A group whose own image
    /// shares its name (User.User, Log.Log) takes it from Titles, since C# forbids a member named as
    /// its class.
    /// </summary>
    public static class Imgs
    {
        public static Icon GetIcon(Image image)
        {
            // Copying into a new Bitmap lets any Image be used, since GetHicon is a Bitmap method;
            // the icon wraps that handle.
            return Icon.FromHandle(new Bitmap(image).GetHicon());
        }

        /// <summary>Draws the images over each other into one image of the first one's size.</summary>
        public static Image Combine(params Image[] images)
        {
            // The result takes the first image's size, so an empty call throws, and parts of
            // later, larger images are cut off.
            Bitmap bmp = new Bitmap(images[0].Width, images[0].Height);
            using (Graphics g = Graphics.FromImage(bmp))
                foreach (Image image in images) g.DrawImage(image, 0, 0, image.Width, image.Height);
            return bmp;
        }

        /// <summary>
        /// Left non-static so that Log and User can inherit from it.
        /// </summary>
        public class Titles
        {
            /// <summary>
            /// Reached as Imgs.Log.Log, through Log's inheritance.
            /// </summary>
            public static Image Log = new Bitmap(32, 32);
            /// <summary>
            /// Reached as Imgs.User.User, through User's inheritance.
            /// </summary>
            public static Image User = new Bitmap(16, 16);
        }

        public static class Common
        {
            /// <summary>
            /// The 0 suffix does not always mean the same size here: Closeall0 is 16 by 16, while
            /// Method0 and ExpInfo0 are 32 by 32 against their 16 by 16 partners.
            /// </summary>
            public static Image About = new Bitmap(16, 16);
            public static Image Closeall = new Bitmap(32, 32);
            public static Image Closeall0 = new Bitmap(16, 16);
            public static Image Method = new Bitmap(16, 16);
            public static Image Method0 = new Bitmap(32, 32);
            public static Image New = new Bitmap(32, 32);
            public static Image Open = new Bitmap(32, 32);
            public static Image Open0 = new Bitmap(16, 16);
            public static Image Preview = new Bitmap(32, 32);
            public static Image Preview0 = new Bitmap(16, 16);
            public static Image Print = new Bitmap(32, 32);
            public static Image Print0 = new Bitmap(16, 16);
            public static Image Save = new Bitmap(32, 32);
            public static Image Save0 = new Bitmap(16, 16);
            public static Image Saveall = new Bitmap(32, 32);
            public static Image Saveall0 = new Bitmap(16, 16);
            public static Image Saveas = new Bitmap(32, 32);
            public static Image Saveas0 = new Bitmap(16, 16);
        }

        /// <summary>
        /// Inherits from Titles only to gain the Log image; the fields here are its own.
        /// </summary>
        public class Log : Titles
        {
            public static Image Chrom = new Bitmap(32, 32);
            public static Image File = new Bitmap(32, 32);
            public static Image Hard = new Bitmap(32, 32);
            public static Image Instru = new Bitmap(32, 32);
            public static Image Query = new Bitmap(32, 32);
            public static Image Report = new Bitmap(32, 32);
            public static Image Report0 = new Bitmap(16, 16);
            public static Image Sample = new Bitmap(16, 16);
            public static Image Stop = new Bitmap(32, 32);
        }

        public static class OffMainGnl
        {
            public static Image Applyall = new Bitmap(32, 32);
            public static Image Default = new Bitmap(32, 32);
            public static Image Envrn = new Bitmap(32, 32);
            public static Image Export = new Bitmap(32, 32);
            public static Image Import = new Bitmap(32, 32);
            public static Image Offline = new Bitmap(32, 32);
            public static Image Overlap = new Bitmap(32, 32);
            public static Image Spec = new Bitmap(32, 32);
        }

        public static class OnMain
        {
            public static Image Backup = new Bitmap(32, 32);
            public static Image Chnl1 = new Bitmap(32, 32);
            public static Image Chnl2 = new Bitmap(32, 32);
            public static Image ExpInfo = new Bitmap(16, 16);
            public static Image ExpInfo0 = new Bitmap(32, 32);
            public static Image InjTime = new Bitmap(32, 32);
            public static Image InsConfig = new Bitmap(32, 32);
            public static Image Instru = new Bitmap(32, 32);
            public static Image Instru0 = new Bitmap(32, 32);
            /// <summary>
            /// A separate bitmap from Titles.Log, even though it has the same name and size.
            /// </summary>
            public static Image Log = new Bitmap(32, 32);
            public static Image Manage = new Bitmap(32, 32);
            public static Image Sample = new Bitmap(16, 16);
            public static Image Start = new Bitmap(32, 32);
            public static Image Stop = new Bitmap(32, 32);
            public static Image UsrManager = new Bitmap(32, 32);
            public static Image WinHorz = new Bitmap(32, 32);
            public static Image WinVert = new Bitmap(32, 32);
        }

        public static class Public
        {
            /// <summary>
            /// The two splash images share one size, 480 by 320.
            /// </summary>
            public static Image SplashOff = new Bitmap(480, 320);
            public static Image SplashOn = new Bitmap(480, 320);
        }

        /// <summary>
        /// Its own images are all 16 by 16, the same size as the inherited User image.
        /// </summary>
        public class User : Titles
        {
            public static Image Admin = new Bitmap(16, 16);
            public static Image Admin2 = new Bitmap(16, 16);
            public static Image Assist = new Bitmap(16, 16);
            public static Image Assist2 = new Bitmap(16, 16);
            public static Image Guest = new Bitmap(16, 16);
            public static Image Guest2 = new Bitmap(16, 16);
            public static Image User2 = new Bitmap(16, 16);
        }
    }
}
