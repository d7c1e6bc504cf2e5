using System;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A transformation relative to a reference. ShouldSerializeHelpers only asks whether it is
    /// empty, and no property holds one yet, so it carries no data and is always empty.
    /// </summary>
    [Serializable]
    public struct ReferenceTransformation
    {
        public bool IsEmpty
        {
            get { return true; }
        }
    }
}
