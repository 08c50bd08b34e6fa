using System;
using Zalvodor.Framework;


namespace Zalvodor.ViewModels
{
    /// <summary>
    /// An implementation for a null parent screen
    /// (Null-Object pattern, for having default notion)
    /// </summary>
    public class NullChildScreenViewModel : ChildScreen
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent">The null Parent screen</param>
        public NullChildScreenViewModel(IScreen parent)
            : base(parent)
        {
        }
    }
}
