/*
 * Builds a T by copying each dictionary entry into the public field of the same name through
 * reflection. A key with no matching field makes GetField return null, and the call then throws.
 */
using System.Collections.Generic;
using System;

public static class ObjectExtensions
{
    public static T ToObject<T>(this IDictionary<string, object> source)
        where T : class, new()
    {
        T someObject = new T();
        Type someObjectType = someObject.GetType();
        foreach (KeyValuePair<string, object> item in source)
        {
            someObjectType
                     .GetField(item.Key)
                     .SetValue(someObject, item.Value);
        }

        return someObject;
    }
}
