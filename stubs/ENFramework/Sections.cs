// Stand-in for the E-Notebook section and table model (LanveTec.ENFramework, LanveTec.ENStandard.Grid).
// A table's values live in a System.Data.DataTable, so a window can show them in a grid.
using System;
using System.Collections.Generic;
using System.Data;
using LanveTec.ENFramework;
using LanveTec.ENStandard.Grid;

namespace LanveTec.ENFramework
{
    /// <summary>Items looked up by name.</summary>
    public class NamedCollection<T> : Dictionary<string, T>
    {
        public bool TryGet(string name, ref T item)
        {
            T found;
            if (name == null || !TryGetValue(name, out found))
                return false;
            item = found;
            return true;
        }
    }

    public interface IField
    {
        string Name { get; }
        object Tag { get; }
    }

    public interface ISection
    {
        SectionConfiguration SectionConfiguration { get; }
        Dictionary<IField, SectionCell> SectionCells { get; }
    }

    public class SectionConfiguration
    {
        private readonly NamedCollection<IField> fields = new NamedCollection<IField>();

        public NamedCollection<IField> Fields { get { return fields; } }
    }

    /// <summary>The value of one field in a section.</summary>
    public class SectionCell
    {
        public object Tag { get; set; }
    }

    public class Field : IField
    {
        public Field(string name, object tag)
        {
            Name = name;
            Tag = tag;
        }

        public string Name { get; private set; }
        public object Tag { get; private set; }
    }

    /// <summary>A section of a notebook page.</summary>
    public class Section : ISection
    {
        private readonly SectionConfiguration configuration = new SectionConfiguration();
        private readonly Dictionary<IField, SectionCell> cells = new Dictionary<IField, SectionCell>();

        public SectionConfiguration SectionConfiguration { get { return configuration; } }
        public Dictionary<IField, SectionCell> SectionCells { get { return cells; } }

        /// <summary>Adds a table field whose cell holds the given table.</summary>
        public void AddTableField(string name, TableSectionCell table)
        {
            Field field = new Field(name, new TableField());
            configuration.Fields.Add(name, field);
            cells.Add(field, new SectionCell { Tag = table });
        }
    }
}

namespace LanveTec.ENStandard.Grid
{
    public interface IGridProperty
    {
        string Name { get; }
    }

    public interface IGridRow
    {
    }

    /// <summary>The type of a table column.</summary>
    public class PropertyType
    {
    }

    /// <summary>A check-box column.</summary>
    public class BooleanPropertyType : PropertyType
    {
    }

    /// <summary>Marks a field as a table field.</summary>
    public class TableField
    {
    }

    /// <summary>A column of a table.</summary>
    public class TableProperty : IGridProperty
    {
        public TableProperty(string name, PropertyType propertyType)
        {
            Name = name;
            PropertyType = propertyType;
        }

        public string Name { get; private set; }
        public PropertyType PropertyType { get; private set; }
    }

    /// <summary>The value of a table field: its columns and rows.</summary>
    public class TableSectionCell
    {
        private readonly DataTable table = new DataTable();
        private readonly List<TableRow> rows = new List<TableRow>();
        private readonly NamedCollection<IGridProperty> properties = new NamedCollection<IGridProperty>();

        public TableSectionCell(string name, params TableProperty[] tableProperties)
        {
            table.TableName = name;
            foreach (TableProperty property in tableProperties)
            {
                properties.Add(property.Name, property);
                table.Columns.Add(property.Name, property.PropertyType is BooleanPropertyType ? typeof(bool) : typeof(string));
            }
        }

        public DataTable Table { get { return table; } }
        public List<TableRow> Rows { get { return rows; } }
        public NamedCollection<IGridProperty> Properties { get { return properties; } }

        /// <summary>Adds an empty row at the end of the table.</summary>
        public TableRow AddRow()
        {
            DataRow dataRow = table.Rows.Add();
            TableRow row = new TableRow(rows.Count);
            foreach (IGridProperty property in properties.Values)
                row.TableCells.Add((TableProperty)property, new TableCell(dataRow, (TableProperty)property));
            rows.Add(row);
            return row;
        }
    }

    public class TableRow : IGridRow
    {
        private readonly Dictionary<TableProperty, TableCell> cells = new Dictionary<TableProperty, TableCell>();

        public TableRow(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
        public Dictionary<TableProperty, TableCell> TableCells { get { return cells; } }
    }

    public class TableCell
    {
        private readonly DataRow row;
        private readonly TableProperty property;

        public TableCell(DataRow row, TableProperty property)
        {
            this.row = row;
            this.property = property;
        }

        public object Value
        {
            get { return row[property.Name] == DBNull.Value ? null : row[property.Name]; }
        }

        public PropertyType PropertyType { get { return property.PropertyType; } }

        public bool BooleanValue { get { return Value is bool && (bool)Value; } }

        public void SetCellValue(object value)
        {
            SetCellValue(value, false);
        }

        /// <summary>Sets the value; the host would also mark the cell as changed by the user.</summary>
        public void SetCellValue(object value, bool userChange)
        {
            row[property.Name] = value ?? DBNull.Value;
        }
    }
}
