// A stand-in for Infragistics' XamDataGrid: only the members that IGCheckboxTree uses. It draws nothing.
[assembly: System.Windows.Markup.XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    public class XamDataGrid : Control
    {
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(object), typeof(XamDataGrid));

        private readonly Collection<FieldLayout> _fieldLayouts = new Collection<FieldLayout>();

        public object DataSource
        {
            get { return this.GetValue(DataSourceProperty); }
            set { this.SetValue(DataSourceProperty, value); }
        }

        public Collection<FieldLayout> FieldLayouts
        {
            get { return this._fieldLayouts; }
        }
    }

    public class FieldLayout
    {
        private readonly Collection<Field> _fields = new Collection<Field>();

        public Collection<Field> Fields
        {
            get { return this._fields; }
        }
    }

    public class Field
    {
        public int Index { get; set; }

        public FieldLength Width { get; set; }
    }

    public struct FieldLength
    {
        private readonly double _value;

        /// <summary>
        /// This stub stores the pixel width but gives no way to read it back, unlike the library's
        /// FieldLength, which exposes its value and unit type.
        /// </summary>
        public FieldLength(double pixels)
        {
            this._value = pixels;
        }
    }

    public class CellValuePresenter : Control
    {
        public Field Field { get; set; }
    }
}
