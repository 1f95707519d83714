// Stand-in for UnityEngine.SerializeField (Unity engine): marks a non-public field that Instantiate copies.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
