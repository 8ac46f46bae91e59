// Stand-in for UnityEngine.SerializeField of the Unity engine, which can't be had here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that the engine stores with the object, and copies on Instantiate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
