/*
 * Runs a caller's delegate and turns any exception into a return value instead of letting it
 * propagate.
 */
using System;

namespace GalsaVo.Core.Helpers
{
    public static class LanguageUtils
    {
        public static bool IgnoreErrors(Action operation)
        {
            // A null action reports failure in the same way as a thrown exception.
            if (operation == null) return false;
            try
            {
                operation();
            }
            catch(Exception ex)
            {
                Logger.LogError(ex);
                return false;
            }
               
            return true;
        }

        /// <summary>
        /// Unlike the Action overload, failures here are not logged; a null delegate or any
        /// exception yields defaultValue, so IgnoreErrors(() =&gt; int.Parse("x"), -1) returns -1.
        /// </summary>
        public static T IgnoreErrors<T>(Func<T> operation, T defaultValue = default(T))
        {
            if (operation == null) return defaultValue;
            T result;
            try
            {
                result = operation();
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }
    }
}
