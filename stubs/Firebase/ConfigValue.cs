// Stand-in for Firebase Remote Config's value: the text of one key, read as a number (invariant culture).
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        readonly string text;

        internal ConfigValue(string text)
        {
            this.text = text ?? "";
        }

        public double DoubleValue
        {
            get
            {
                double d;
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public long LongValue
        {
            get
            {
                long l;
                return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)DoubleValue;
            }
        }
    }
}
