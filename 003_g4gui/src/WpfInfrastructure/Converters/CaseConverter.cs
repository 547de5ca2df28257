/*
 * Changes the letter case of bound text for display only, in one direction.
 */
using System;

using System.Windows.Data;


namespace g4gui.WpfInfrastructure.Converters
{
    public class CaseConverter : IValueConverter
    {
        /// <summary>
        /// Lower and Upper change the text; Normal or any other value leaves it unchanged.
        /// </summary>
        public System.Windows.Controls.CharacterCasing Case { get; set; }

        /// <summary>
        ///  Default to Upper case, because that's all we'll need in every case
        /// </summary>
        public CaseConverter()
        {
            this.Case = System.Windows.Controls.CharacterCasing.Upper;         
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values, including null, give an empty string rather than their ToString
            // text.
            string str = value as string;
            if(str != null)
            {
                // ToLower and ToUpper use the thread's current culture, not the culture argument.
                switch (this.Case)
                {
                    case System.Windows.Controls.CharacterCasing.Lower:
                        return str.ToLower();
                    case System.Windows.Controls.CharacterCasing.Normal:
                        return str;
                    case System.Windows.Controls.CharacterCasing.Upper:
                        return str.ToUpper();
                    default:
                        return str;
                }
            }
            return string.Empty;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Edits cannot flow back to the source.
            throw new NotSupportedException();
        }
    }
}
