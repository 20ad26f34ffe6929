using System.Configuration;

namespace sz.Utils
{
    /// <summary>
    /// Base of the programs' user settings. Mono writes a setting that still holds its default value
    /// as an empty value, which reads back as "" or Color.Empty; assigning such a value to itself
    /// first makes Save write the value.
    /// </summary>
    public abstract class SzSettingsBase : ApplicationSettingsBase
    {
        public override void Save()
        {
            foreach (SettingsPropertyValue lValue in PropertyValues)
            {
                if (lValue.UsingDefaultValue)
                {
                    lValue.PropertyValue = lValue.PropertyValue;
                }
            }
            base.Save();
        }
    }
}
