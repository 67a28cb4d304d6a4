/*
 * Adds a Pop extension that lets a List<T> serve as a stack, plus a logging class for the JSON
 * namespace.
 */
using System.Collections.Generic;

namespace JSON
{
    public static class Extensions
    {
        /// <summary>
        /// Removes and returns the last element. An empty list throws ArgumentOutOfRangeException
        /// from the indexer.
        /// </summary>
        public static T Pop<T>(this List<T> list)
        {
            T r = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return r;
        }
    }

    static class JSONLogger
    {
        public static void Log(string str)
        {
        }
        public static void Error(string str)
        {
        }
    }
} 
