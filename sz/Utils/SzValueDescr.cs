using System;
using System.Linq;

namespace sz.Utils
{
    /// <summary>A value with its display text, for combo boxes (DisplayMember "Text", ValueMember "Value").</summary>
    public class SzValueDescr<T>
    {
        public T Value { get; set; }
        public string Text { get; set; }

        public SzValueDescr(T pValue) : this(pValue, pValue.ToString()) { }

        public SzValueDescr(T pValue, string pText)
        {
            Value = pValue;
            Text = pText;
        }

        /// <summary>One entry per member of the enum T, its name as text.</summary>
        public static SzValueDescr<T>[] GetAllEnumDescr()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new SzValueDescr<T>(v)).ToArray();
        }

        public override string ToString() { return Text; }
    }
}
