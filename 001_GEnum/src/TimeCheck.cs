/*
 * Static timing helper holding a list of log records (delay, calling file, function and line) and
 * a start time. Set with no arguments forwards to Set with a frame count of 1.
 */
using System.Collections.Generic;

internal static class TimeCheck
{
    private static List<TimeLOG> m_timeLog = new List<TimeLOG>();

    private static float m_startTime = 0.0f;
    
    private class TimeLOG
    {
        public float delayTime;
        public string callFile;
        public string callFunc;
        public int callLine;
    }

    public static void Go()
    {
    }

    public static void Set()
    {
        Set(1);
    }

    private static void Set(int frame)
    {
    }

    public static void End()
    {
    }
}
