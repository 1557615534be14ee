using System.ComponentModel;
using System.Windows.Forms;

namespace Tascker.ExtendedControls
{
    /// <summary>
    /// The clock's icon that is dragged onto another clock to move time to it.
    /// </summary>
    public class TimeAdjustmentImage : PictureBox
    {
        public TimeAdjustmentImage(IContainer container)
        {
            container.Add(this);
        }
    }
}
