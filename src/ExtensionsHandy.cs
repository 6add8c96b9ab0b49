using UnityEngine;

public static class ExtensionsHandy
{
    /// <summary>
    /// 只形態是否為包含此元件 true false
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static bool HasComponent<T>(this GameObject obj)where T:Component
    {
        // Unity's overloaded != also treats a destroyed component as null.
        return obj.GetComponent<T>() != null;
    }



}
