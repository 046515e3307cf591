/*
 * Stores a spreadsheet-like table as a ScriptableObject: a column list plus a flat, row-major list
 * of string cells, where cell (row, col) sits at row * columns.Count + col. ReloadFromXml rebuilds
 * the columns and cells from an XML text asset. Existing Column objects whose names still appear
 * are kept, so their settings survive a reload. Columns whose names end in a number can be put
 * into numbered array groups, by hand through arrayGroup or by DefaultArrayGroup, and
 * UpdateColumnArrays then derives columnArrays with one entry per group. Lookups return null or -1
 * when a name or index is out of range.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

public class DSTable : ScriptableObject
{
    [Serializable]
    public class Column
    {
		/// <summary>
		/// ENUM is written back as "string" by TypeEnumToStr, so TypeStrToEnum(TypeEnumToStr(ENUM))
		/// yields STRING.
		/// </summary>
		public enum Type
		{
		    STRING,
		    INT,
		    ENUM
		}

        public string name;
        public Type type;
		/// <summary>
		/// Zero means the column belongs to no array; columns sharing a nonzero value are gathered
		/// into one ColumnArray.
		/// </summary>
		public int arrayGroup;

        static Dictionary<string, int> rn;

        public Column()
        {
            
        }

        public static string TypeEnumToStr(Type type)
        {
            switch (type)
            {
                case Type.STRING:
                    return "string";
                case Type.INT:
                    return "int";
                case Type.ENUM:
                    return "string";
                default:
                    return "string";
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "Int" or any unknown string falls back to
        /// STRING.
        /// </summary>
        public static Type TypeStrToEnum(string str)
        {
            switch (str)
            {
                case "string":
                    return Type.STRING;
                case "int":
                    return Type.INT;
                case "enum":
                    return Type.ENUM;
                default:
                    return Type.STRING;
            }
        }
		

        /// <summary>
        /// Splits a name that ends in digits into its base and its trailing number, e.g. "ITEM12"
        /// gives "ITEM" and 12; otherwise returns false with an empty name and -1.
        /// </summary>
        public static bool TryParseArrayExpression(string exp, out string arrayName, out int arrayIndex)
        {
            // The first group must end in a letter or underscore, so the greedy prefix gives up
            // exactly the final run of digits: "A1B23" splits into "A1B" and 23. A name made only
            // of digits has no letter and fails, and \z anchors at the very end.
            Regex reg = new Regex("([_a-zA-Z0-9]*[_a-zA-Z]+)([0-9]+)\\z");
            Match match = reg.Match(exp);

            if (match.Success)
            {
                arrayName = match.Groups[1].ToString();
                arrayIndex = int.Parse(match.Groups[2].ToString());
                return true;
            }
            
            arrayName = string.Empty;
            arrayIndex = -1;
            return false;
        }
    }

    /// <summary>
    /// One array group; array holds its member column names in columns order and is rebuilt by
    /// UpdateColumnArrays.
    /// </summary>
    [Serializable]
    public class ColumnArray
    {
        public string name;
        public DSTable.Column.Type type;
		public int group;
		public List<string> array = new List<string>();
    }

    /// <summary>
    /// When this is empty, ReloadFromXml sets it to the first column's name.
    /// </summary>
    public string keyName;
    public List<Column> columns = new List<Column>();
    /// <summary>
    /// Cells in row-major order; after ReloadFromXml each row holds exactly columns.Count entries.
    /// </summary>
    public List<string> data = new List<string>();

    public List<ColumnArray> columnArrays = new List<ColumnArray>();

    public int GetNumRows()
    {
        int numColumns = columns.Count;

        if (numColumns == 0)
        {
            return 0;
        }

        // Integer division drops a partial row: 10 cells over 3 columns reports 3 rows.
        return data.Count / numColumns;
    }

    /// <summary>
    /// Falls back to STRING when keyName matches no column.
    /// </summary>
    public Column.Type GetKeyType()
    {
        Column column = GetColumn(keyName);

        if (column == null)
        {
            return Column.Type.STRING;
        }

        return column.type;
    }

    public int GetKeyIndex()
    {
        Column column = GetColumn(keyName);

        if (column == null)
        {
            return -1;
        }

        return columns.IndexOf(column);
    }

    public int GetColumnIndex(string columnName)
    {
        Column column = GetColumn(columnName);

        if (column == null)
        {
            return -1;
        }

        return columns.IndexOf(column);
    }

    /// <summary>
    /// Exact, case-sensitive match; the first column with that name wins.
    /// </summary>
    public Column GetColumn(string columnName)
    {
        foreach (Column column in columns)
        {
            if (column.name == columnName)
            {
                return column;
            }
        }

        return null;
    }

    public Column GetColumn(int index)
    {
        if (index < 0 || columns.Count <= index)
        {
            return null;
        }

        return columns[index];
    }

    public string GetData(int row, string columnName)
    {
        Column column = GetColumn(columnName);

        if (column == null)
        {
            return null;
        }

        int numColumns = columns.Count;
        // Example: with 4 columns, row 2 of the column at index 2 is data[2 * 4 + 2] = data[10].
        int index = row * numColumns + columns.IndexOf(column);

        if (index < 0 || data.Count <= index)
        {
            return null;
        }

        return data[index];
    }

    /// <summary>
    /// Uses the same addressing as the name overload but takes the column index directly; only the
    /// final flat index is range-checked.
    /// </summary>
    public string GetData(int row, int column)
    {
        int numColumns = columns.Count;
        int index = row * numColumns + column;

        if (index < 0 || data.Count <= index)
        {
            return null;
        }

        return data[index];
    }

    /// <summary>
    /// Clears every group's member list and refills the lists in column order, creating a group the
    /// first time its number appears, then drops groups left empty. Existing ColumnArray objects
    /// are reused, so they keep the name and type they were given when created.
    /// </summary>
    public void UpdateColumnArrays()
    {
        foreach (ColumnArray columnArray in columnArrays)
        {
            columnArray.array.Clear();
        }

        foreach (Column column in columns)
        {
            if (column.arrayGroup == 0)
            {
                continue;
            }

            ColumnArray columnArray = columnArrays.Find(x => x.group == column.arrayGroup);

            if (columnArray == null)
            {
                // A new group is named after its first member with the trailing number stripped,
                // e.g. "SLOT1" names the group "SLOT"; a name without a trailing number is used
                // whole.
                string colArrayName = string.Empty;
                int colArrayIndex = -1;

                if (!Column.TryParseArrayExpression(column.name, out colArrayName, out colArrayIndex))
                {
                    colArrayName = column.name;
                }

                columnArray = new ColumnArray();
                columnArray.type = column.type;
                columnArray.group = column.arrayGroup;
                columnArray.name = colArrayName;

                columnArrays.Add(columnArray);
            }

            if (column.type != columnArray.type)
            {
                // error
            }

            columnArray.array.Add(column.name);
        }

        // Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        for (int iColumnArray = columnArrays.Count - 1; iColumnArray >= 0; iColumnArray--)
        {
            if (columnArrays[iColumnArray].array.Count == 0)
            {
                columnArrays.RemoveAt(iColumnArray);
            }
        }
    }

    /// <summary>
    /// With every arrayGroup at 0, UpdateColumnArrays empties every group and then removes it.
    /// </summary>
    public void ResetArrayGroup()
    {
        foreach (Column column in columns)
        {
            column.arrayGroup = 0;
        }

        UpdateColumnArrays();
    }

    /// <summary>
    /// Groups columns named BASE1, BASE2, ... BASEn into arrays after wiping all earlier groupings.
    /// Indices must start at 1 and rise by exactly one in column order. A gap or a repeat discards
    /// the run, so "HP1", "HP2", "HP4" leaves HP ungrouped, and a lone "HP1" is not grouped either.
    /// </summary>
    public void DefaultArrayGroup()
    {
        foreach (Column column in columns)
        {
            column.arrayGroup = 0;
        }

        Dictionary<string, List<Column>> arrayDict = new Dictionary<string, List<Column>>();

        foreach (Column column in columns)
        {
            string arrayName = string.Empty;
            int arrayIndex = -1;

            if (Column.TryParseArrayExpression(column.name, out arrayName, out arrayIndex))
            {
                if (GetColumn(arrayName) != null)
                {
                    // When a real column already has the base name, the key gets an underscore;
                    // with both "HP" and "HP1" present, HP1 is tracked under "HP_".
                    arrayName += "_";
                }

                if (arrayDict.ContainsKey(arrayName))
                {
                    // The next member must carry index Count + 1: a list holding HP1 and HP2
                    // accepts only HP3.
                    if (arrayDict[arrayName].Count == arrayIndex - 1)
                    {
                        arrayDict[arrayName].Add(column);
                    }
                    else
                    {
                        // Removing the key lets a later column with index 1 start the same base
                        // again.
                        arrayDict.Remove(arrayName);
                    }
                }
                else if (arrayIndex == 1)
                {
                    List<Column> colArray = new List<Column>();
                    colArray.Add(column);
                    arrayDict.Add(arrayName, colArray);
                }
            }
        }

        // Numbers start at 1 because 0 means no group, and they are handed out in the order the
        // dictionary yields its entries.
        int iArrayGroup = 1;

        foreach (KeyValuePair<string, List<Column>> kvp in arrayDict)
        {
            List<Column> colArray = kvp.Value;

            if (colArray.Count > 1)
            {
                foreach (Column column in colArray)
                {
                    column.arrayGroup = iArrayGroup;
                }

                iArrayGroup++;
            }
        }

        UpdateColumnArrays();
    }

    /// <summary>
    /// Column names are stored upper-cased, so each attribute name is upper-cased before comparing;
    /// "hp" matches column "HP". Returns null when nothing matches.
    /// </summary>
    private static XmlAttribute FindAttributeByUpperName(XmlNode node, string upperName)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.Name.ToUpper() == upperName)
            {
                return attribute;
            }
        }

        return null;
    }

    /// <summary>
    /// Expects a root element named after the asset, whose attributes declare columns as
    /// name="type", and one child element named &lt;asset&gt;_Data per row, whose attributes hold
    /// the cell values. The only return value is true; LoadXml throws on malformed text, and a
    /// missing root leaves tableNode null so the attribute loop throws.
    /// </summary>
    public bool ReloadFromXml(TextAsset textAsset)
    {
        name = textAsset.name;

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external resources such as a DTD are not fetched while parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        XmlNode tableNode = xmlDoc.SelectSingleNode(name);

        List<Column> loadedColumns = new List<Column>();

        foreach (XmlAttribute columnAttribute in tableNode.Attributes)
        {
            // Names are upper-cased here and in the fallback below, which is why cells are looked
            // up through FindAttributeByUpperName.
            string colName = columnAttribute.Name.ToUpper();
            Column.Type colTypeEnum = Column.TypeStrToEnum(columnAttribute.Value);
            Column newColumn = new Column();
            newColumn.name = colName;
            newColumn.type = colTypeEnum;
            loadedColumns.Add(newColumn);
        }

        // When the root has no attributes, columns are inferred from the first _Data row: a value
        // that parses as an int makes an INT column, anything else a STRING column, e.g. ID="12"
        // NAME="Sword" gives ID:INT and NAME:STRING. With no _Data row, tableDataNode is null and
        // this throws.
        if (loadedColumns.Count == 0)
        {
            XmlNode tableDataNode = tableNode.SelectSingleNode(name + "_Data");

            foreach (XmlAttribute columnAttribute in tableDataNode.Attributes)
            {
                string colName = columnAttribute.Name.ToUpper();
                string colTypeStr = columnAttribute.Value;

                int refIntVal = 0;
                bool isMemberInt = int.TryParse(colTypeStr, out refIntVal);

                Predicate<Column> prd = x => x.name == colName;

                // Two attributes that differ only in case upper-case to the same name; only the
                // first one creates a column.
                if (loadedColumns.Find(prd) == null)
                {
                    Column newColumn = new Column();
                    newColumn.name = colName;
                    newColumn.type = isMemberInt ? Column.Type.INT : Column.Type.STRING;
                    loadedColumns.Add(newColumn);
                }
            }
        }

        // Merge step: existing columns missing from the loaded set are dropped, and matching ones
        // keep their object, including their old type and arrayGroup. New names are appended at
        // the end, so the order is the surviving old columns followed by the new ones.
        for (int iColumn = columns.Count - 1; iColumn >= 0; iColumn--)
        {
            if (loadedColumns.Find(x => x.name == columns[iColumn].name) == null)
            {
                columns.RemoveAt(iColumn);
            }
        }

        foreach (Column newColumn in loadedColumns)
        {
            if (columns.Find(x => x.name == newColumn.name) == null)
            {
                columns.Add(newColumn);
            }
        }

        // Runs before the cells are read, so that columnArrays matches the merged column list.
        UpdateColumnArrays();

        if (string.IsNullOrEmpty(keyName))
        {
            // Needs at least one column, since columns[0] on an empty list throws.
            keyName = columns[0].name;
        }

        data.Clear();

        XmlNodeList tableDataNodes = tableNode.SelectNodes(name + "_Data");

        int rn = 0;

        // Each _Data element adds one row with its cells in columns order, which keeps data
        // aligned for GetData. A row that lacks an attribute gets "0" for that cell, even in a
        // STRING column.
        foreach (XmlNode tableDataNode in tableDataNodes)
        {
            foreach (Column column in columns)
            {
                XmlAttribute cellAttribute = FindAttributeByUpperName(tableDataNode, column.name);

                if (cellAttribute == null)
                {
                    data.Add("0");
                }
                else
                {
                    data.Add(cellAttribute.Value);
                }
            }

            rn++;
        }

        return true;
    }
}
