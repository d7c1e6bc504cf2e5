using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// List of which shutter types were in effect for detection, by name. Can be a combination of
    /// 1 or more. Two collections are equal when they hold the same names in the same order, so
    /// the detectors' Shutters setters skip an equal collection.
    /// </summary>
    [Serializable]
    [Description("List of which shutter types were in effect for detection. Can be combination of 1 or more.")]
    public class ShutterCollection : List<string>
    {
        /// <summary>
        /// Value copy: a new collection with the same names.
        /// </summary>
        public ShutterCollection Copy()
        {
            var result = new ShutterCollection();
            result.AddRange(this);
            return result;
        }

        /// <summary>
        /// Equal when obj is a ShutterCollection with the same names in the same order
        /// (ordinal, case-sensitive).
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ShutterCollection;
            return other != null && this.SequenceEqual(other, StringComparer.Ordinal);
        }

        /// <summary>
        /// Consistent with Equals: built from the names.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Aggregate(17, (hash, name) => hash * 31 + (name == null ? 0 : StringComparer.Ordinal.GetHashCode(name)));
        }
    }
}
