using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Tracked properties (name value pairs) specific to an application that are not part of the
    /// Metadata standard, in groups. The owning property writes it under CustomPropertyGroup with
    /// one CustomProperties element per group.
    /// </summary>
    [Serializable]
    [Description("Tracked properties (name value pairs) specific to an application that are not part of the Metadata standard.")]
    public class CustomPropertyCollectionCollection : List<CustomPropertyCollection>
    {
        /// <summary>
        /// Value copy: new groups holding new name value pairs with the same text, so the copy
        /// shares no item with this collection. A null entry stays null.
        /// </summary>
        public CustomPropertyCollectionCollection Copy()
        {
            var result = new CustomPropertyCollectionCollection();
            foreach (var group in this)
            {
                if (group == null)
                {
                    result.Add(null);
                    continue;
                }

                var groupCopy = new CustomPropertyCollection { Comment = group.Comment, Origin = group.Origin };
                foreach (var property in group.Properties)
                {
                    groupCopy.Properties.Add(property == null ? null : new Label { Name = property.Name, Value = property.Value });
                }
                result.Add(groupCopy);
            }
            return result;
        }
    }
}
