// Stand-in for the outside "PropGridEx" property grid (a PropertyGrid with a list of custom
// entries), which no package registry serves. Written from BraraVoPropDialog's calls only: the
// custom entry list (Item, ShowCustomProperties), the help area's labels and image, the tool strip
// and MoveSplitterTo. It finds those parts among the child controls of the framework's
// PropertyGrid (as Mono builds it); where a part is absent it hands out a detached control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PropGridEx
{
    public class PropGridEx : PropertyGrid
    {
        private CustomPropertyCollection _item = new CustomPropertyCollection();
        private bool _showCustomProperties;
        private Label _title;
        private Label _description;
        private Panel _help;
        private ToolStrip _toolStrip;

        public PropGridEx()
        {
            foreach (Control c in this.Controls)
            {
                if (c is ToolStrip)
                {
                    _toolStrip = (ToolStrip)c;
                }
                else if (c is Panel)
                {
                    foreach (Control k in c.Controls)
                    {
                        Label l = k as Label;
                        if (l == null)
                        {
                            continue;
                        }
                        _help = (Panel)c;
                        // The title is the upper of the two labels.
                        if (_title == null || l.Top < _title.Top)
                        {
                            _description = _title ?? _description;
                            _title = l;
                        }
                        else
                        {
                            _description = l;
                        }
                    }
                }
            }
            if (_toolStrip == null) _toolStrip = new ToolStrip();
            if (_title == null) _title = new Label();
            if (_description == null) _description = new Label();
        }

        /// <summary>The custom entries shown while ShowCustomProperties is true.</summary>
        [Browsable(false)]
        public CustomPropertyCollection Item
        {
            get { return _item; }
        }

        [DefaultValue(false)]
        public bool ShowCustomProperties
        {
            get { return _showCustomProperties; }
            set
            {
                _showCustomProperties = value;
                this.SelectedObject = value ? _item : null;
            }
        }

        [Browsable(false)]
        public Label DocCommentTitle
        {
            get { return _title; }
        }

        [Browsable(false)]
        public Label DocCommentDescription
        {
            get { return _description; }
        }

        /// <summary>Background image of the help area.</summary>
        public Image DocCommentImage
        {
            get { return _help == null ? null : _help.BackgroundImage; }
            set
            {
                if (_help != null)
                {
                    _help.BackgroundImage = value;
                }
            }
        }

        [Browsable(false)]
        public ToolStrip ToolStrip
        {
            get { return _toolStrip; }
        }

        /// <summary>
        /// Puts the splitter between names and values x pixels from the grid's left edge.
        /// </summary>
        public void MoveSplitterTo(int x)
        {
            Control view = FindGridView(this);
            if (view == null || view.Width <= 0)
            {
                return;
            }
            BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo move = view.GetType().GetMethod("MoveSplitterTo", all, null, new Type[] { typeof(int) }, null);
            if (move != null)
            {
                move.Invoke(view, new object[] { x });
                return;
            }
            PropertyInfo percent = view.GetType().GetProperty("SplitterPercent", all);
            if (percent != null && percent.CanWrite)
            {
                percent.SetValue(view, Math.Min(1.0, (double)x / view.Width), null);
                view.Invalidate();
            }
        }

        private static Control FindGridView(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.GetType().Name == "PropertyGridView")
                {
                    return c;
                }
                Control found = FindGridView(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Reads the custom entries again, so entries added since are shown.</summary>
        public override void Refresh()
        {
            if (_showCustomProperties)
            {
                this.SelectedObject = null;
                this.SelectedObject = _item;
            }
            base.Refresh();
        }
    }

    /// <summary>One entry of the grid: a name with its value and how it is shown.</summary>
    public class CustomProperty
    {
        private string _name;
        private object _value;
        private bool _readOnly;
        private string _category;
        private string _description;
        private bool _visible;

        public CustomProperty(string name, object value, bool readOnly, string category, string description, bool visible)
        {
            _name = name;
            _value = value;
            _readOnly = readOnly;
            _category = category;
            _description = description;
            _visible = visible;
        }

        public string Name { get { return _name; } }
        public object Value { get { return _value; } set { _value = value; } }
        public bool IsReadOnly { get { return _readOnly; } }
        public string Category { get { return _category; } }
        public string Description { get { return _description; } }
        public bool Visible { get { return _visible; } }
    }

    /// <summary>
    /// The entry list. It describes itself to the grid as one object whose properties are the
    /// visible entries.
    /// </summary>
    public class CustomPropertyCollection : List<CustomProperty>, ICustomTypeDescriptor
    {
        public void Add(string name, object value, bool readOnly, string category, string description, bool visible)
        {
            Add(new CustomProperty(name, value, readOnly, category, description, visible));
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (CustomProperty p in this)
            {
                if (p.Visible)
                {
                    list.Add(new CustomPropertyDescriptor(p));
                }
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }

    internal class CustomPropertyDescriptor : PropertyDescriptor
    {
        private CustomProperty _p;

        public CustomPropertyDescriptor(CustomProperty p)
            : base(p.Name, new Attribute[] { new CategoryAttribute(p.Category), new DescriptionAttribute(p.Description) })
        {
            _p = p;
        }

        public override Type ComponentType { get { return typeof(CustomPropertyCollection); } }
        public override bool IsReadOnly { get { return _p.IsReadOnly; } }
        public override Type PropertyType { get { return _p.Value == null ? typeof(string) : _p.Value.GetType(); } }
        public override bool CanResetValue(object component) { return false; }
        public override object GetValue(object component) { return _p.Value; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }

        public override void SetValue(object component, object value)
        {
            _p.Value = value;
            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
