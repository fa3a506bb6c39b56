using System;

namespace NPCommonLib
{
    public static class NPLog
    {
        public static void PrintError(String message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
