/*
 * Combines several material replacers plus one extra into a single replacer that tries them in
 * ascending order and returns the first non-null replacement. The chain reports the lowest order
 * among its members as its own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SoftMasking
{
    public class MaterialReplacerChain : IMaterialReplacer
    {
        readonly List<IMaterialReplacer> _replacers;

        public MaterialReplacerChain(IEnumerable<IMaterialReplacer> replacers, IMaterialReplacer yetAnother)
        {
            _replacers = replacers.ToList();
            // The extra replacer is added before sorting, so it takes its place by order rather
            // than always running last.
            _replacers.Add(yetAnother);
            Initialize();
        }

        #region IMaterialReplacer

        public int order { get; private set; }

        public Material Replace(Material material)
        {
            for (var i = 0; i < _replacers.Count; i++)
            {
                var replacement = _replacers[i].Replace(material);
                if (replacement != null)
                {
                    return replacement;
                }
            }

            // Null means no member replaced the material.
            return null;
        }

        #endregion

        void Initialize()
        {
            _replacers.Sort((first, second) => first.order.CompareTo(second.order));
            order = _replacers[0].order;
        }
    }
}
