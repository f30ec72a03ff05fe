using System.Windows.Forms;

namespace Common.Display
{
    /// <summary>The picture box a display draws into.</summary>
    public class DisPicBox : PictureBox
    {
        public ListDis dis;
    }
}
