using System.Windows.Controls;
using Zalvodor.Framework;

namespace Zalvodor.Framework
{
    /// <summary>
    /// Define a child screen. A child screen works along a parent screen
    /// </summary>
    public class ChildScreen : ViewModelBase, IChildScreen
    {
        /// <summary>
        /// The parent screen
        /// </summary>
        public IScreen ParentScreen
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parentScreen">The parent screen</param>
        public ChildScreen(IScreen parentScreen)
        {
            // The parent is stored as passed, and the public setter lets it be replaced after
            // construction.
            ParentScreen = parentScreen;
        }
    }
}
