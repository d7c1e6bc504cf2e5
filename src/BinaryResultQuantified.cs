using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Properties related to the resulting binary data such as an image.
    /// No property of this section is defined yet, so ShouldSerializeClass finds nothing to
    /// write and MetadataQuantified leaves the BinaryResult element out.
    /// </summary>
    [Serializable]
    [Description("Properties related to the resulting binary data such as an image.")]
    [XmlType("BinaryResult")]
    public class BinaryResultQuantified : IBinaryResultQuantified
    {
        #region Helper Methods
        /// <summary>
        /// True when any public method whose name contains "ShouldSerialize" returns true, so the
        /// section is written if it has at least one property worth writing. GetType() means
        /// overrides in a derived type are included too. Every matching public method is invoked
        /// with no arguments and its result cast to bool.
        /// </summary>
        internal Boolean ShouldSerializeClass()
        {
            var methodInfoCollection = GetType().GetMethods();
            return methodInfoCollection.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != MethodBase.GetCurrentMethod().Name).Any(methodInfo => ((bool)methodInfo.Invoke(this, null)));
        }
        #endregion
    }
}
