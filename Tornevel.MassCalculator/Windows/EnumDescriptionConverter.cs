using System;
using System.Globalization;
using System.Windows.Data;
using Tornevel.Domain;

namespace Tornevel.MassCalculator.Windows
{
    /// <summary>
    /// Shows an enum value, such as the agent, by its display name.
    /// </summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : ((Enum)value).GetDescription();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
