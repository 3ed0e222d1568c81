using System.Collections.ObjectModel;

namespace LMAppModels.Extentions
{
    public static class ObservableCollectionExtentions
    {
        /// <summary>
        /// Adds the items one by one (each raises CollectionChanged).
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
