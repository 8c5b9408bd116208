// Stand-in for the Firebase analytics SDK (Firebase.Analytics): each call is printed to the console.
using System;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name, value;
        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) : this(parameterName, parameterValue.ToString()) { }
        public override string ToString() { return name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventSelectContent = "select_content";
        public const string ParameterItemId = "item_id", ParameterItemName = "item_name";

        /// <summary>
        /// Calls only print to the console in this stub; Firebase Analytics records the events and
        /// uploads them.
        /// </summary>
        static void Print(string text) { Console.WriteLine("analytics: " + text); }

        public static void LogEvent(string name, string parameterName, long parameterValue) { Print(name + " " + new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, params Parameter[] parameters) { Print(name + " " + string.Join(" ", parameters.Select(p => p.ToString()))); }
        public static void SetUserProperty(string name, string property) { Print("user property " + name + "=" + property); }
    }
}
