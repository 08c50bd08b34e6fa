using System;
using System.Collections.Generic;

namespace Zalvodor.Framework
{
    /// <summary>
    /// A step a command returns; it raises Completed when it is done.
    /// </summary>
    public interface IResult
    {
        event EventHandler Completed;
        void Execute();
    }

    /// <summary>
    /// Runs the results in turn, each once the one before has completed.
    /// </summary>
    public class ResultEnumerator
    {
        private readonly IEnumerator<IResult> _enumerator;

        public ResultEnumerator(IEnumerable<IResult> children)
        {
            _enumerator = children.GetEnumerator();
        }

        public void Enumerate()
        {
            ChildCompleted(null, EventArgs.Empty);
        }

        private void ChildCompleted(object sender, EventArgs args)
        {
            IResult previous = sender as IResult;
            if (previous != null)
            {
                previous.Completed -= ChildCompleted;
            }
            if (!_enumerator.MoveNext())
            {
                return;
            }
            IResult next = _enumerator.Current;
            next.Completed += ChildCompleted;
            next.Execute();
        }
    }
}
