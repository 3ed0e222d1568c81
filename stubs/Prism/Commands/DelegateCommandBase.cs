// Stand-in for Prism's DelegateCommandBase: ICommand with CanExecuteChanged raised on demand or when an observed property changes.
using System.ComponentModel;
using System.Reflection;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext? synchronizationContext = SynchronizationContext.Current;
        private readonly List<PropertyObserver> observers = new();

        public event EventHandler? CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null) return;
            if (synchronizationContext != null && synchronizationContext != SynchronizationContext.Current)
                synchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
            else
                handler(this, EventArgs.Empty);
        }

        protected void ObservesPropertyInternal<T>(Expression<Func<T>> propertyExpression)
            => observers.Add(new PropertyObserver(propertyExpression.Body, RaiseCanExecuteChanged));

        bool ICommand.CanExecute(object? parameter) => CanExecute(parameter);
        void ICommand.Execute(object? parameter) => Execute(parameter);

        protected abstract bool CanExecute(object? parameter);
        protected abstract void Execute(object? parameter);

        /// <summary>Follows a member chain such as <c>() => A.B.C</c>, re-hooking when a link is replaced.</summary>
        private sealed class PropertyObserver
        {
            private readonly List<MemberInfo> chain = new();
            private readonly Func<object?> root;
            private readonly Action onChanged;
            private readonly List<(INotifyPropertyChanged owner, PropertyChangedEventHandler handler)> hooks = new();

            public PropertyObserver(Expression body, Action onChanged)
            {
                this.onChanged = onChanged;
                var expression = body;
                while (expression is UnaryExpression unary) expression = unary.Operand;
                while (expression is MemberExpression member)
                {
                    chain.Insert(0, member.Member);
                    expression = member.Expression!;
                    while (expression is UnaryExpression inner) expression = inner.Operand;
                }
                var rootExpression = Expression.Lambda<Func<object?>>(Expression.Convert(expression, typeof(object)));
                root = rootExpression.Compile();
                Hook();
            }

            private void Hook()
            {
                foreach (var (owner, handler) in hooks) owner.PropertyChanged -= handler;
                hooks.Clear();
                object? current = root();
                for (int i = 0; i < chain.Count && current != null; i++)
                {
                    var member = chain[i];
                    if (current is INotifyPropertyChanged notifier)
                    {
                        bool last = i == chain.Count - 1;
                        PropertyChangedEventHandler handler = (_, e) =>
                        {
                            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != member.Name) return;
                            if (!last) Hook();
                            onChanged();
                        };
                        notifier.PropertyChanged += handler;
                        hooks.Add((notifier, handler));
                    }
                    current = member switch
                    {
                        PropertyInfo property => property.GetValue(current),
                        FieldInfo field => field.GetValue(current),
                        _ => null,
                    };
                }
            }
        }
    }
}
