using System;

namespace Quaroro.OpenSource.CustomValidation
{
    public static class ObjectValidation
    {
        /// <summary>
        /// True only for string; any other type, Guid and int among them, gives false.
        /// </summary>
        public static bool IsStringType(Type type)
        {
            return type == typeof(String);
        }
    }
}
