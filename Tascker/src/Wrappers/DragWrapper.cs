using System.Windows.Forms;

namespace Tascker.Wrappers
{
    /// <summary>
    /// Carries a control being reordered, so a drop target can tell a reorder from other drag data.
    /// </summary>
    public class DragWrapper
    {
        private readonly Control _control;

        public DragWrapper(Control control)
        {
            _control = control;
        }

        public Control Control
        {
            get { return _control; }
        }
    }
}
