// Stand-in for the Flurry analytics plug-in (Analytics): a plain local service that sends
// nothing and prints that a session started.
using System;
using UnityEngine;

namespace Analytics
{
    public enum LogLevel
    {
        All
    }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
    }

    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        /// <summary>
        /// Finds, or makes, the one DontDestroyOnLoad object with T.
        /// </summary>
        public static T Instance
        {
            get
            {
                T found = FindObjectOfType<T>();
                if (found == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    found = holder.AddComponent<T>();
                }
                return found;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        LogLevel logLevel;

        public void SetLogLevel(LogLevel level)
        {
            logLevel = level;
        }

        public void StartSession(string iosApiKey, string androidApiKey)
        {
            Console.WriteLine("analytics session started, log level " + logLevel);
        }
    }
}
