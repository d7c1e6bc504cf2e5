using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A name value pair specific to an application that is not part of the Metadata standard. It
    /// holds what a <see cref="Label"/> holds, and is written as a CustomProperty element.
    /// </summary>
    [Serializable]
    [Description("A name value pair specific to an application that is not part of the Metadata standard.")]
    public class CustomProperty : Label
    {
    }
}
