using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Base of the *ValuesConverter classes: a string converter whose drop-down offers the values
    /// the application has set for that converter, for example
    /// <c>GasTypeValuesConverter.Values = new[] { "Ar", "Xe" };</c>. The values are only a choice:
    /// any typed text is still accepted. Each derived converter keeps its own list, because every
    /// closed generic type has its own static field.
    /// </summary>
    /// <typeparam name="TConverter">The derived converter itself.</typeparam>
    public abstract class ValuesConverter<TConverter> : StringConverter
        where TConverter : ValuesConverter<TConverter>
    {
        private static ReadOnlyCollection<string> values = new ReadOnlyCollection<string>(new string[0]);

        /// <summary>
        /// The values offered for every property that uses <typeparamref name="TConverter"/>. The
        /// given list is copied, so later changes to it are not seen; null clears the values.
        /// </summary>
        public static IList<string> Values
        {
            get { return values; }
            set { values = new ReadOnlyCollection<string>(value == null ? new string[0] : value.ToArray()); }
        }

        /// <inheritdoc />
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // No drop-down while the application has set no values.
            return values.Count > 0;
        }

        /// <inheritdoc />
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Text that is not in the list is accepted as well.
            return false;
        }

        /// <inheritdoc />
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values.ToArray());
        }
    }
}
