using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Drop-down editor for DateTime and DateTime? properties: a date-and-time spin field. The
    /// value is taken when the drop-down closes; Escape, or closing it without a change, keeps the
    /// old value. An unset value (null or DateTime.MinValue) opens at the current time, and so
    /// does any value outside the range the Windows Forms control accepts (1753 to 9998), since it
    /// refuses such dates.
    /// </summary>
    public class DateTimePickerEditor : UITypeEditor
    {
        /// <inheritdoc />
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <inheritdoc />
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null) { return value; }

            // A DateTime? property passes null or a boxed DateTime.
            bool isSet = value is DateTime && (DateTime)value != DateTime.MinValue;
            DateTime start = isSet ? (DateTime)value : DateTime.Now;
            if (start < DateTimePicker.MinimumDateTime || start > DateTimePicker.MaximumDateTime)
            {
                start = DateTime.Now;
            }

            using (DropDownPicker picker = new DropDownPicker(editorService, start))
            {
                editorService.DropDownControl(picker);
                if (!picker.Changed || picker.Cancelled) { return value; }

                // The control gives no kind; the kind of the old value is kept, so a UTC time
                // stays UTC when it is written to XML.
                return DateTime.SpecifyKind(picker.Value, isSet ? ((DateTime)value).Kind : DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// The drop-down: a date-and-time spin field. Enter closes it, Escape closes it and marks
        /// the edit as cancelled.
        /// </summary>
        private sealed class DropDownPicker : UserControl
        {
            private readonly IWindowsFormsEditorService editorService;
            private readonly DateTimePicker picker;

            public DropDownPicker(IWindowsFormsEditorService editorService, DateTime start)
            {
                this.editorService = editorService;

                DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
                picker = new DateTimePicker
                {
                    Format = DateTimePickerFormat.Custom,
                    CustomFormat = format.ShortDatePattern + " " + format.LongTimePattern,
                    ShowUpDown = true,
                    Value = start
                };
                Controls.Add(picker);
                Size = picker.Size;

                // Hooked up after the start value is set, so only the user's edits count.
                picker.ValueChanged += (sender, e) => Changed = true;
            }

            /// <summary>True once the user changed the date or the time.</summary>
            public bool Changed { get; private set; }

            /// <summary>True when the drop-down was left with Escape.</summary>
            public bool Cancelled { get; private set; }

            /// <summary>The chosen date and time.</summary>
            public DateTime Value
            {
                get { return picker.Value; }
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Escape)
                {
                    Cancelled = true;
                    editorService.CloseDropDown();
                    return true;
                }
                if (keyData == Keys.Enter)
                {
                    editorService.CloseDropDown();
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }
        }
    }
}
