using System.Windows.Forms;

namespace Common
{
    /// <summary>A grid whose rows can be dragged.</summary>
    public class DragGridView : DataGridView
    {
    }
}
