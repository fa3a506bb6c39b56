using System;
using Newtonsoft.Json;

namespace NPCommonLib.Json
{
    public static class NPJson
    {
        public static String ToString(Object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// With throwOnError false a bad text gives default(T) instead of an exception.
        /// </summary>
        public static T ToObject<T>(String json, Boolean throwOnError)
        {
            return (T)ToObject(json, typeof(T), throwOnError);
        }

        public static Object ToObject(String json, Type type, Boolean throwOnError)
        {
            try
            {
                return JsonConvert.DeserializeObject(json, type);
            }
            catch (Exception)
            {
                if (throwOnError)
                {
                    throw;
                }
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
