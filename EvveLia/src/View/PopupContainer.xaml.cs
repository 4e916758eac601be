/*
 * Hosts a stack of popups, showing only the top one and hiding itself once the stack is empty. Add
 * pushes content, shows it and makes the container visible. Hosted popups close by raising the
 * bubbling close event. The stored handler answers that event by popping the top popup and showing
 * the one beneath it. Back asks the top popup to close itself, so the pop happens in that handler.
 * Close detaches the handler while it closes every popup, then clears the stack in one step.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for PopupContainer.xaml
    /// </summary>
    public partial class PopupContainer : UserControl
    {
        private Stack<PopupContent> _children;
        private RoutedEventHandler _closePopupHandler;

        public PopupContainer()
        {
            InitializeComponent();

            _children = new Stack<PopupContent>();
            // With three popups stacked, a close event pops to two and shows the new top; with
            // one, it empties the stack and hides the container.
            _closePopupHandler = (s, e) =>
                {
                    var count = _children.Count;
                    if (count > 1)
                    {
                        // pop up the current
                        _children.Pop();
                        ChildrenContainer.Content = _children.Peek();
                    }
                    else
                    {
                        // Count can be zero here, and popping an empty stack would throw.
                        if (count == 1)
                            _children.Pop();

                        ChildrenContainer.Content = null;
                        Visibility = Visibility.Hidden;
                    }
                };

            // Catches close events that bubble up from any popup hosted in ChildrenContainer.
            AddHandler(PopupContent.CloseEvent, _closePopupHandler);



            // Backspace goes back one level and Escape closes every level.
            AddHandler(KeyDownEvent, new KeyEventHandler(UserControl_KeyDown));
            Visibility = Visibility.Hidden;
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
                Back();
           
            else if (e.Key == Key.Escape)
                Close();
        
        }
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Back();
        }

        public void Add(PopupContent child)
        {
            if (Visibility != System.Windows.Visibility.Visible)
            {
                Visibility = Visibility.Visible;
            }
            _children.Push(child);
            ChildrenContainer.Content = child;

            // Focus is moved here so that key presses can reach the KeyDown handler.
            Focus();
        }

        public void Back()
        {
            // The stack is not popped here: ClosePopup raises the close event, and the handler
            // does the pop.
            if (_children.Count > 0)
                _children.Peek().ClosePopup();
            else
                Visibility = Visibility.Hidden;
        }

        public void Close()
        {
            // Detached so that each child's close event doesn't pop the stack while the foreach is
            // still enumerating it, which would throw.
            RemoveHandler(PopupContent.CloseEvent, _closePopupHandler);

            foreach (var child in _children)
            {
                child.ClosePopup();
            }

            _children.Clear();

            Visibility = Visibility.Hidden;

            // Re-attached so that later Add and Back calls pop popups normally again.
            AddHandler(PopupContent.CloseEvent, _closePopupHandler);
        }
    }
}
