using UnityEngine;

namespace SoftMasking
{
    /// <summary>
    /// Replaces a material with one that supports masking; a replacer that does not handle the
    /// material returns null. Replacers with a lower order are asked first.
    /// </summary>
    public interface IMaterialReplacer
    {
        int order { get; }

        Material Replace(Material material);
    }
}
