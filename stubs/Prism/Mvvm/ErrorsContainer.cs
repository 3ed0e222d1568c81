// Stand-in for Prism's ErrorsContainer<T>: the error lists of each property, with a callback on every change.
namespace Prism.Mvvm
{
    /// <summary>
    /// A null or empty name gives the errors of every property in this stub, whereas Prism's
    /// ErrorsContainer looks that name up as an empty key.
    /// </summary>
    public class ErrorsContainer<T>
    {
        private readonly Dictionary<string, List<T>> errors = new();
        private readonly Action<string> raiseErrorsChanged;

        public ErrorsContainer(Action<string> raiseErrorsChanged)
        {
            this.raiseErrorsChanged = raiseErrorsChanged ?? throw new ArgumentNullException(nameof(raiseErrorsChanged));
        }

        public bool HasErrors => errors.Count != 0;

        public IEnumerable<T> GetErrors(string? propertyName)
        {
            if (string.IsNullOrEmpty(propertyName)) return errors.Values.SelectMany(e => e).ToList();
            return errors.TryGetValue(propertyName, out var list) ? list : Enumerable.Empty<T>();
        }

        public void ClearErrors(string propertyName) => SetErrors(propertyName, Enumerable.Empty<T>());

        public void SetErrors(string propertyName, IEnumerable<T> newErrors)
        {
            var list = newErrors?.ToList() ?? new List<T>();
            bool had = errors.ContainsKey(propertyName);
            if (list.Count == 0)
            {
                if (!had) return;
                errors.Remove(propertyName);
            }
            else
            {
                errors[propertyName] = list;
            }
            raiseErrorsChanged(propertyName);
        }
    }
}
