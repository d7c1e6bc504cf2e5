using System;
using System.ComponentModel.Design;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Collection editor for the metadata collections (apertures, detectors, gases, gas injection
    /// systems). The item type of <see cref="DetectorCollection"/> is the abstract
    /// <see cref="DetectorQuantified"/>, so for it the editor offers the three concrete detector
    /// types when adding; every other collection gets its own item type.
    /// </summary>
    /// <seealso cref="System.ComponentModel.Design.CollectionEditor" />
    public class CustomCollectionEditor : CollectionEditor
    {
        /// <inheritdoc />
        public CustomCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <inheritdoc />
        protected override Type[] CreateNewItemTypes()
        {
            // The same three types the XML serializer knows for Detectors.
            if (CollectionItemType == typeof(DetectorQuantified))
            {
                return new[] { typeof(ImagingDetectorQuantified), typeof(AnalyticalDetectorQuantified), typeof(ScanningDetectorQuantified) };
            }
            return base.CreateNewItemTypes();
        }
    }
}
