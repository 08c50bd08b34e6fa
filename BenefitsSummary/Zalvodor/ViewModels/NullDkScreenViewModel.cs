using System;
using Zalvodor.Framework;
using Zalvodor.ViewModels;
using Benefits.Core;

namespace Zalvodor.ViewModels
{
    /// <summary>
    /// An implementation of a Null-Object pattern for dk screen
    /// </summary>
    public class NullDkScreenViewModel : DkScreen
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NullDkScreenViewModel()
        {
        }
    }
}
