// Stand-in for Firebase and Firebase Analytics, an analytics service: dependencies are always
// available, and each call prints its name and parameters instead of sending them.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase {
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp {
        /// <summary>
        /// Always reports Available here, while the real check can report that required services
        /// are missing or out of date.
        /// </summary>
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        /// <summary>
        /// Completes at once without checking or fixing anything, and carries no DependencyStatus
        /// result.
        /// </summary>
        public static Task FixDependenciesAsync() { return Task.CompletedTask; }
    }
}

namespace Firebase.Analytics {
    public class Parameter {
        readonly string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) { text = name + "=" + value; }
        public override string ToString() { return text; }
    }

    public static class FirebaseAnalytics {
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled) { Print("SetAnalyticsCollectionEnabled " + enabled); }
        public static void SetUserProperty(string name, string property) { Print("SetUserProperty " + name + "=" + property); }
        public static void SetUserId(string userId) { Print("SetUserId " + userId); }
        public static void LogEvent(string name) { Print("LogEvent " + name); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, params Parameter[] parameters) {
            Print("LogEvent " + name + " (" + string.Join(", ", parameters.Select(p => p.ToString())) + ")");
        }

        static void Print(string call) { Console.WriteLine("[analytics] " + call); }
    }
}
