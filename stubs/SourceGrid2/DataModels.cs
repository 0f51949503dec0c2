// Stands in for the SourceGrid2 grid library: data models, the in-place editors of cells and the
// conversion of the edited text to the cell's value type.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace SourceGrid2.DataModels
{
    public interface IDataModel
    {
        /// <summary>The user actions that open the editor.</summary>
        EditableMode EditableMode { get; set; }
        /// <summary>False keeps the editor closed.</summary>
        bool EnableEdit { get; set; }
    }

    /// <summary>An editor control for values of one type.</summary>
    public abstract class EditorControlBase : IDataModel
    {
        protected EditorControlBase(Type valueType)
        {
            ValueType = valueType;
            EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
            EnableEdit = true;
        }

        internal Type ValueType { get; private set; }
        public EditableMode EditableMode { get; set; }
        public bool EnableEdit { get; set; }
        /// <summary>An empty entry gives null instead of an empty value.</summary>
        public bool AllowNull { get; set; }

        internal abstract Control CreateEditor();
        internal abstract void SetEditorValue(Control editor, object value, string text);
        internal abstract object GetEditorValue(Control editor);

        /// <summary>The editor's value converted to ValueType; false when the text is no value of that type.</summary>
        internal bool TryGetEditorValue(Control editor, out object value)
        {
            value = GetEditorValue(editor);
            if (value == null || value as string == string.Empty)
            {
                if (AllowNull)
                {
                    value = null;
                    return true;
                }
                value = string.Empty;
            }
            if (ValueType.IsInstanceOfType(value))
                return true;
            try
            {
                if (value is string)
                    value = TypeDescriptor.GetConverter(ValueType).ConvertFromString(null, CultureInfo.CurrentCulture, (string)value);
                else
                    value = Convert.ChangeType(value, ValueType, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class EditorTextBox : EditorControlBase
    {
        public EditorTextBox(Type valueType) : base(valueType) { }

        internal override Control CreateEditor()
        {
            return new TextBox { AutoSize = false };
        }

        internal override void SetEditorValue(Control editor, object value, string text)
        {
            editor.Text = text;
            ((TextBox)editor).SelectAll();
        }

        internal override object GetEditorValue(Control editor)
        {
            return editor.Text;
        }
    }

    /// <summary>A drop-down list of values; limitToList allows no other text (with AllowNull, an empty entry heads the list).</summary>
    public class EditorComboBox : EditorControlBase
    {
        private string[] values;
        private bool limitToList;

        public EditorComboBox(Type valueType, string[] values, bool limitToList) : base(valueType)
        {
            this.values = values;
            this.limitToList = limitToList;
        }

        internal override Control CreateEditor()
        {
            ComboBox combo = new ComboBox { DropDownStyle = limitToList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
            if (limitToList && AllowNull)
                combo.Items.Add(string.Empty);
            combo.Items.AddRange(values);
            return combo;
        }

        internal override void SetEditorValue(Control editor, object value, string text)
        {
            ComboBox combo = (ComboBox)editor;
            int index = combo.Items.IndexOf(text);
            if (index >= 0)
                combo.SelectedIndex = index;
            else if (!limitToList)
                combo.Text = text;
        }

        internal override object GetEditorValue(Control editor)
        {
            ComboBox combo = (ComboBox)editor;
            return limitToList ? combo.SelectedItem : combo.Text;
        }
    }

    public class EditorNumericUpDown : EditorControlBase
    {
        private decimal maximum, minimum, increment;

        public EditorNumericUpDown(Type valueType, decimal maximum, decimal minimum, decimal increment) : base(valueType)
        {
            this.maximum = maximum;
            this.minimum = minimum;
            this.increment = increment;
        }

        internal override Control CreateEditor()
        {
            return new NumericUpDown { Maximum = maximum, Minimum = minimum, Increment = increment };
        }

        internal override void SetEditorValue(Control editor, object value, string text)
        {
            decimal number = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            ((NumericUpDown)editor).Value = Math.Max(minimum, Math.Min(maximum, number));
        }

        internal override object GetEditorValue(Control editor)
        {
            return ((NumericUpDown)editor).Value;
        }
    }
}
