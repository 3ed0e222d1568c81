/*
 * Copies property values into a new instance resolved from a Prism container, using reflection to
 * pair each writable target property with a source property of the same name.
 */
using Prism.Ioc;
using System.Linq;

namespace LMAppModels.Extentions
{
    public static class CopyDataExtension
    {
        /// <summary>
        /// 複製したオブジェクトを返す
        /// リフレクション利用
        /// </summary>
        public static T CopyData<T>(this T from , IContainerProvider container)
        {
            T to = container.Resolve<T>();
            var toProperties = to!.GetType().GetProperties();
            foreach (var prop in toProperties)
            {
                if (prop.CanWrite)
                {
                    // The match is by name alone, looked up on the source's runtime type.
                    var fromProperty = from!.GetType().GetProperty(prop.Name);
                    prop.SetValue(to, fromProperty.GetValue(from));
                }
            }
            return to;
        }
    }
}
