using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class SelvivikButtonCollectionConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether a value of the given type can be converted to a button collection.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted besides what the base converter handles.
            bool result;
            if (sourceType == typeof(string))
            {
                result = true;
            }
            else
            {
                result = base.CanConvertFrom(context, sourceType);
            }
            return result;
        }
        
        /// <summary>
        /// Returns whether a button collection can be converted to the given destination type.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool result;
            
            if (destinationType == typeof(string))
            {
                result = true;
            }
            else if (destinationType == typeof(InstanceDescriptor))
            {
                result = true;
            }
            else
            {
                result = base.CanConvertTo(context, destinationType);
            }
            
            return result;
        }

        /// <summary>
        /// Converts a comma-separated list of button types to a button collection.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object result;
            
            if (value is string)
            {
                // Entries are not trimmed, so "Save, Print" fails on " Print"; an empty string
                // yields one empty entry and Enum.Parse throws.
                // The markup separates the names with ',' (or '|', MysteryPhrase).
                string[] strValues = (value as string).Split(',', '|');
                SelvivikButtonCollection buttons = new SelvivikButtonCollection();
                Type enumType = typeof(ToolbarButtonType);
                foreach (string strValue in strValues)
                {
                    // Parsing ignores case; an unknown name throws ArgumentException.
                    buttons.Add((ToolbarButtonType)Enum.Parse(enumType, strValue, true));
                }
                result = buttons;
            }
            else
            {
                result = base.ConvertFrom(context, culture, value);
            }
            return result;
        }

        /// <summary>
        /// Converts a button collection to a comma-separated string or to an instance descriptor.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object result;
            
            if (destinationType == typeof(string))
            {
                var strBuilder = new StringBuilder();
                SelvivikButtonCollection buttons = (SelvivikButtonCollection)value;
                foreach (ToolbarButtonType button in buttons)
                {
                    // Appends the enum name, giving for example "Save,Print," before the trailing
                    // comma is removed.
                    strBuilder.Append(button);
                    strBuilder.Append(",");
                }
                // Removes only the final separator; an empty collection yields an empty string.
                if (strBuilder.Length > 0 && strBuilder[strBuilder.Length - 1] == ',')
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }
                result = strBuilder.ToString();
            }
            else if (destinationType == typeof(InstanceDescriptor))
            {
                SelvivikButtonCollection buttons = (SelvivikButtonCollection)value;
                int count = buttons.Count;
                // Copies into an object array so the descriptor argument matches the params
                // ToolbarButtonType[] constructor.
                // Typed as the constructor's params array, which the generated code of the markup passes it to.
                var buttonsObj = new ToolbarButtonType[count];
                for (int i = 0; i < count; i++)
                {
                    buttonsObj[i] = buttons[i];
                }
                
                ConstructorInfo info = typeof(SelvivikButtonCollection).GetConstructor(new System.Type[] { typeof(ToolbarButtonType[]) });
                result = new InstanceDescriptor(info, new object[] { buttonsObj });
            }
            else
            {
                result = base.ConvertTo(context, culture, value, destinationType);
            }
            
            return result;
        }
    }
}
