using System.Configuration;

namespace sz.Utils
{
    /// <summary>
    /// Base of the programs' user settings. Mono writes a setting that still holds its default value
    /// as an empty value, which reads back as "" or Color.Empty; assigning such a value to itself
    /// first makes Save write the value. Mono only marks a setting as default once it is read, so
    /// each value is read before the flag is tested.
    /// </summary>
    public abstract class SzSettingsBase : ApplicationSettingsBase
    {
        public override void Save()
        {
            foreach (SettingsPropertyValue lValue in PropertyValues)
            {
                object lRead = lValue.PropertyValue;
                if (lValue.UsingDefaultValue)
                {
                    lValue.PropertyValue = lRead;
                }
            }
            base.Save();
        }
    }
}
