using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Any arbitrary application defined XML, in sections. The owning property writes it under
    /// CustomSectionGroup with one CustomSection element per section.
    /// </summary>
    [Serializable]
    [Description("Any Arbitrary application defined xml.")]
    public class CustomSectionCollection : List<CustomSection>
    {
        /// <summary>
        /// Value copy: new sections holding deep clones of the elements, so the copy shares no
        /// section or XML node with this collection. A null entry stays null.
        /// </summary>
        public CustomSectionCollection Copy()
        {
            var result = new CustomSectionCollection();
            foreach (var section in this)
            {
                result.Add(section == null
                               ? null
                               : new CustomSection
                                     {
                                         Elements = section.Elements == null
                                                        ? null
                                                        : section.Elements.Select(element => element == null ? null : (XmlElement)element.CloneNode(true)).ToArray()
                                     });
            }
            return result;
        }
    }
}
