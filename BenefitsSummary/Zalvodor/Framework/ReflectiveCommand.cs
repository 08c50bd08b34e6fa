using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
namespace Zalvodor.Framework
{
    /// <summary>
    /// Implementation of ICommand that executes a method using reflection
    /// </summary>
    public class ReflectiveCommand : ICommand
    {
        #region ICommand Members
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged = delegate { };
        #endregion

        /// <summary>
        /// This runtime type must inherit from INotifyPropertyChanged.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public ReflectiveCommand(object model, MethodInfo execute, PropertyInfo canExecute)
        {
            // The execute method is invoked with no arguments, so it must be parameterless.
            // canExecute must be a bool property, or the cast in CanExecute throws.
            _model = model;
            _execute = execute;
            _canExecute = canExecute;

            INotifyPropertyChanged inpc = _model as INotifyPropertyChanged;
            if (inpc != null && _canExecute != null)
            {
                // CanExecuteChanged is raised only for changes to the property whose name matches
                // canExecute. A model without INotifyPropertyChanged never raises it.
                inpc.PropertyChanged +=
                    (s, e) =>
                    {
                        if (e.PropertyName == _canExecute.Name)
                        {
                            CanExecuteChanged(this, EventArgs.Empty);
                        }
                    };
            }
        }

        readonly PropertyInfo _canExecute;
        readonly MethodInfo _execute;
        readonly Object _model;

        #region ICommand Members
        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public bool CanExecute(object parameter)
        {
            // With no canExecute property, the command can always execute.
            return (_canExecute != null) ? (bool)_canExecute.GetValue(_model, null) : true;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The command parameter is ignored.
            var result = _execute.Invoke(_model, null);
            if (result != null)
                HandleReturnValue(result);


        }
        #endregion

        /// <summary>
        /// A single IResult is wrapped in an array so that both forms go through ResultEnumerator.
        /// Any other return value is ignored.
        /// </summary>
        static void HandleReturnValue(object returnValue)
        {
            // if it's an IResult - wrap it in an array for enumeration
            if (returnValue is IResult)
                returnValue = new[] { returnValue as IResult };

            if (returnValue is IEnumerable<IResult>)
                new ResultEnumerator(returnValue as IEnumerable<IResult>).Enumerate();

        }
    }

}
