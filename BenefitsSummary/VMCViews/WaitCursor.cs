/*
 * Shows the busy cursor app-wide while an instance lives; construction swaps it in and Dispose
 * restores the earlier one.
 */
using System;
using System.Windows.Input;

namespace BenefitsSummary.VMCViews
{
    public class WaitCursor : IDisposable
    {
        private Cursor _previousCursor;

        public WaitCursor()
        {
            // Saved so that nested instances, disposed in reverse order, restore correctly.
            _previousCursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }

        #endregion
    }
}
