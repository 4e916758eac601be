/*
 * Exercises WeakDelegateCommand and Registration only through what callers see: the commands run
 * their action, consult their predicate, pass their parameter, reject a pair of null delegates and
 * raise CanExecuteChanged through weakly held handlers. Registration.IsValid is checked against
 * empty and malformed codes.
 */
using System;
using Drametra.ViewModel;
using EvveLia;
using Xunit;

namespace UnitTests
{
    public class WeakDelegateCommandTests
    {
        [Fact]
        public void ExecutesAndAsksItsPredicate()
        {
            int runs = 0;
            bool allowed = false;
            // The predicate reads the captured allowed flag on every call, so flipping it between
            // asserts shows CanExecute is not cached.
            var command = new WeakDelegateCommand(() => runs++, () => allowed);

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void GenericCommandPassesItsParameter()
        {
            string received = null;
            // The parameter reaches both delegates through the non-generic ICommand interface,
            // which takes an object.
            var command = new WeakDelegateCommand<string>(s => received = s, s => s == "quit");
            System.Windows.Input.ICommand asCommand = command;

            Assert.True(asCommand.CanExecute("quit"));
            Assert.False(asCommand.CanExecute("other"));
            asCommand.Execute("quit");
            Assert.Equal("quit", received);
        }

        [Fact]
        public void WithoutPredicateAlwaysExecutes()
        {
            Assert.True(new WeakDelegateCommand(() => { }).CanExecute(null));
            Assert.True(new WeakDelegateCommand<int>(i => { }).CanExecute(5));
            // A null action with a predicate is accepted, and Execute is expected not to throw.
            new WeakDelegateCommand(null, () => true).Execute(null);
        }

        [Fact]
        public void RefusesWhenBothDelegatesAreNull()
        {
            Assert.Throws<ArgumentNullException>(() => new WeakDelegateCommand(null, null));
            Assert.Throws<ArgumentNullException>(() => new WeakDelegateCommand<string>(null, null));
        }

        [Fact]
        public void CanExecuteChangedReachesLiveHandlersUntilRemoved()
        {
            var command = new WeakDelegateCommand(() => { });
            object sender = null;
            int calls = 0;
            // The handler records the sender, so the test can check that the command raises the
            // event with itself as sender.
            EventHandler handler = (s, e) => { sender = s; calls++; };

            command.CanExecuteChanged += handler;
            command.RaiseCanExecuteChanged();
            Assert.Same(command, sender);
            Assert.Equal(1, calls);

            command.CanExecuteChanged -= handler;
            command.RaiseCanExecuteChanged();
            Assert.Equal(1, calls);
            // Keeps the handler reachable to this point, so the count staying at 1 after the
            // second raise comes from the removal and not from the garbage collector clearing the
            // weak reference.
            GC.KeepAlive(handler);
        }
    }

    public class RegistrationTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("not-a-code")]
        public void RefusesOtherCodes(string code)
        {
            Assert.False(Registration.IsValid(code));
        }
    }
}
