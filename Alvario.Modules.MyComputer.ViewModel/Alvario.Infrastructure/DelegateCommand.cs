/*
 * Adapts a delegate to ICommand so a view can bind a button to it. CanExecute is fixed at true, so
 * CanExecuteChanged never needs raising and its handlers are dropped.
 */
using System;
using System.Windows.Input;

namespace Alvario.Infrastructure
{
    /// <summary>
    /// A command that runs the given action and can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;

        /// <summary>
        /// Wraps a parameterless action so both constructors share the one Action&lt;object&gt;
        /// field. The parameter is ignored.
        /// </summary>
        public DelegateCommand(Action execute)
            : this(parameter => execute())
        {
        }

        public DelegateCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }
}
