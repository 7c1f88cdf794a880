// Stand-in for UnityEngine's Handheld and the Android Java bridge (not Unity's code): no movie is shown (the call returns
// at once), and the Java side answers as a device on which no other app is installed.
using System;

namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        Fill = 3
    }

    public class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            return true;
        }
    }

    public class AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        /// <summary>An object-typed static field (e.g. UnityPlayer.currentActivity) is a new Java object.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            return default(FieldType);
        }

        /// <summary>getLaunchIntentForPackage throws (the app is not installed); other object-returning calls (e.g.
        /// getPackageManager) give a new Java object.</summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName == "getLaunchIntentForPackage")
                throw new Exception("java.lang.NullPointerException: no launch intent for " + (args.Length > 0 ? args[0] : null));
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
                return (ReturnType)(object)new AndroidJavaObject(methodName);
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
