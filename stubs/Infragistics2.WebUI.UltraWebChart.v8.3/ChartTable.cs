// Stand-in code for the Infragistics web chart, written from the callers (Selvivik.TellMeMore.Web
// HistogramUserControl, PieChartUserControl and its competing copy): the data of a chart read from
// its DataSource, one row per item with a label and one value per series.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Infragistics.WebUI.UltraWebChart
{
    internal sealed class ChartTable
    {
        private readonly List<string> _seriesNames = new List<string>();
        private readonly List<string> _labels = new List<string>();
        private readonly List<double[]> _values = new List<double[]>();

        public IList<string> SeriesNames
        {
            get { return _seriesNames; }
        }

        public IList<string> Labels
        {
            get { return _labels; }
        }

        /// <summary>
        /// One array per row, one value per series; NaN where the source has no value.
        /// </summary>
        public IList<double[]> Values
        {
            get { return _values; }
        }

        public static ChartTable Read(object dataSource, string dataMember, string labelMember, string valueMember)
        {
            ChartTable table = new ChartTable();

            object source = dataSource;
            DataSet dataSet = source as DataSet;
            if (dataSet != null)
            {
                if (!string.IsNullOrEmpty(dataMember))
                {
                    source = dataSet.Tables[dataMember];
                }
                else
                {
                    source = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
                }
            }
            IListSource listSource = source as IListSource;
            if (listSource != null)
            {
                source = listSource.GetList();
            }
            IEnumerable items = source as IEnumerable;
            if (items == null || source is string)
            {
                return table;
            }

            ITypedList typedList = source as ITypedList;
            PropertyDescriptorCollection properties = typedList != null ? typedList.GetItemProperties(null) : null;
            PropertyDescriptor labelProperty = null;
            List<PropertyDescriptor> valueProperties = null;

            foreach (object item in items)
            {
                if (item == null)
                {
                    continue;
                }
                if (valueProperties == null)
                {
                    if (properties == null)
                    {
                        properties = TypeDescriptor.GetProperties(item);
                    }
                    labelProperty = !string.IsNullOrEmpty(labelMember) ? properties.Find(labelMember, true) : null;
                    valueProperties = new List<PropertyDescriptor>();
                    if (!string.IsNullOrEmpty(valueMember))
                    {
                        PropertyDescriptor valueProperty = properties.Find(valueMember, true);
                        if (valueProperty != null)
                        {
                            valueProperties.Add(valueProperty);
                        }
                    }
                    foreach (PropertyDescriptor property in properties)
                    {
                        bool numeric = IsNumeric(property.PropertyType);
                        if (labelProperty == null && string.IsNullOrEmpty(labelMember) && !numeric)
                        {
                            labelProperty = property;
                        }
                        if (string.IsNullOrEmpty(valueMember) && numeric)
                        {
                            valueProperties.Add(property);
                        }
                    }
                    foreach (PropertyDescriptor valueProperty in valueProperties)
                    {
                        table._seriesNames.Add(valueProperty.DisplayName);
                    }
                }

                object label = labelProperty != null ? labelProperty.GetValue(item) : null;
                table._labels.Add(label == null || label is DBNull ? string.Empty : Convert.ToString(label));

                double[] values = new double[valueProperties.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    object value = valueProperties[i].GetValue(item);
                    values[i] = value == null || value is DBNull ? double.NaN : Convert.ToDouble(value);
                }
                table._values.Add(values);
            }
            return table;
        }

        private static bool IsNumeric(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}
