/*
 * Implements WPF ICommand by forwarding Execute and CanExecute to supplied delegates, in a
 * parameterless form and a typed form that casts the object parameter to T. CanExecuteChanged
 * subscribers are handed to WeakEventHandlerManager and kept in a list of WeakReference.
 * RaiseCanExecuteChanged has the manager call the stored handlers, after which WPF asks CanExecute
 * again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Drametra.ViewModel
{
    /// <summary>
    /// This class allows Delegating the commanding logic.
    /// It exposes two delegates that are called when methods of the ICommand
    /// interface are called. The canExecute delegate can be null and in this
    /// case the CanExecute method will always return true when it is called.
    /// </summary>
    public class WeakDelegateCommand : ICommand
    {
        /// <summary>
        /// Never assigned in this class; only AddWeakReferenceHandler, which receives it by ref,
        /// can set it, so it is null until the first subscription.
        /// </summary>
        private List<WeakReference> _canExecuteChangedHandlers;
        public WeakDelegateCommand(Action executeMethod)
            : this(executeMethod, null)
        {
        }

        readonly Action executeMethod = null;
        readonly Func<bool> canExecuteMethod = null;
        public WeakDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            // Only both delegates missing is rejected; a null executeMethod alone makes Execute do
            // nothing, and a null canExecuteMethod makes CanExecute return true.
            if (executeMethod == null && canExecuteMethod == null)
                throw new ArgumentNullException("executeMethod", "Delegate can not be null");
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute(object parameter)
        {
            if (canExecuteMethod == null) return true;
            return canExecuteMethod();
        }

        public void Execute(object parameter)
        {
            if (executeMethod == null) return;
            executeMethod();
        }

        public event EventHandler CanExecuteChanged
        {
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref _canExecuteChangedHandlers, value, 2); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(_canExecuteChangedHandlers, value); }
        }
        protected virtual void OnCanExecuteChanged()
        {
            // Reached through RaiseCanExecuteChanged, which callers use when the state read by
            // canExecuteMethod has changed.
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _canExecuteChangedHandlers);
        }

        /// <summary>
        /// Raises the CanExecuteChaged event
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }
    }

    /// <summary>
    /// Typed variant: the explicit ICommand members cast the object parameter to T, so a parameter
    /// of another type throws InvalidCastException, and null throws when T is a value type.
    /// </summary>
    public class WeakDelegateCommand<T> : ICommand
    {
        private List<WeakReference> _canExecuteChangedHandlers;
        public WeakDelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        readonly Action<T> executeMethod = null;
        readonly Func<T, bool> canExecuteMethod = null;

        public WeakDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null && canExecuteMethod == null)
                throw new ArgumentNullException("executeMethod", "Delegate can not be null");
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Public typed overloads let code call without casting; the explicit ICommand members
        /// below route to them.
        /// </summary>
        public bool CanExecute(T parameter)
        {
            if (canExecuteMethod == null) return true;
            return canExecuteMethod(parameter);
        }

        public void Execute(T parameter)
        {
            if (executeMethod == null) return;
            executeMethod(parameter);
        }

        #region ICommand Members

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref _canExecuteChangedHandlers, value, 2); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(_canExecuteChangedHandlers, value); }
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }

        #endregion
        protected virtual void OnCanExecuteChanged()
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _canExecuteChangedHandlers);
        }

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }
    }
}
