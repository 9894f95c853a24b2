using System.Collections.Generic;
using System.Collections.Specialized;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Xunit;

namespace WpfFramework.Tests
{
    public class FrameworkRulesTests
    {
        private class Person : NotifyPropertyChangedBase
        {
            private string name;

            public string Name
            {
                get => name;
                set => Set(ref name, value);
            }
        }

        [Fact]
        public void ViewModelNotifiesOnlyRealChanges()
        {
            var person = new Person();
            var changed = new List<string>();
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            person.Name = "Ann";
            person.Name = "Ann";

            Assert.Equal(new[] { "Name" }, changed);
        }

        [Fact]
        public void RelayCommandRunsOnlyWhenAllowedUnlessToldOtherwise()
        {
            var runs = 0;
            var guarded = new RelayCommand<int>(_ => runs++, value => value > 0);
            var unguarded = new RelayCommand<int>(_ => runs++, value => value > 0, preventExecuteWhenInvalid: false);

            Assert.False(guarded.CanExecute(0));
            guarded.Execute(0);
            Assert.Equal(0, runs);
            guarded.Execute("5");
            unguarded.Execute(0);
            Assert.Equal(2, runs);
        }

        [Fact]
        public void CollectionUpdateBlockRaisesOneReset()
        {
            var collection = new ObservableCollectionEx<int>();
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            using (collection.DeclareSuppressChangeEventsBlock())
            {
                collection.Add(1);
                collection.Add(2);
            }

            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
            Assert.Equal(new[] { 1, 2 }, collection);
        }

        [Fact]
        public void PanelUpdateWaitsUntilThePanelIsShown()
        {
            var updates = 0;
            var handler = new DefaultPanelVisibilityHandler(() => updates++, false, false);

            handler.DoAction();
            Assert.Equal(0, updates);
            handler.VisibleChanged(true);
            Assert.Equal(1, updates);
            handler.VisibleChanged(true);
            Assert.Equal(1, updates);
        }
    }
}
