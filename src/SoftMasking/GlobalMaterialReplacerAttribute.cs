/*
 * A data-free marker attribute that can be applied only to classes.
 */
using System;


namespace SoftMasking
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalMaterialReplacerAttribute : Attribute
    {
    }
}
