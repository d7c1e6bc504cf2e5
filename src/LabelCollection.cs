using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Custom name value pair descriptors that conform to the Data Services label types. Written
    /// under Labels with one Label element per item.
    /// </summary>
    [Serializable]
    [Description("Custom name value pair descriptors that conform to the Data Services label types.")]
    public class LabelCollection : List<Label>
    {
    }
}
