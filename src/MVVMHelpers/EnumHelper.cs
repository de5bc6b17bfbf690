namespace MVVMHelpers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Silverlight has no Enum.GetValues, so the values are read from the enum's fields.
    /// </summary>
    public static class EnumHelper
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                            .Select(field => (T)field.GetValue(null));
        }
    }
}
