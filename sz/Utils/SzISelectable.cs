namespace sz.Utils
{
    /// <summary>A list item that SzDataSelector can filter by two criteria.</summary>
    public interface SzISelectable
    {
        string selCrit1 { get; }
        string selCrit2 { get; }
        /// <summary>Text of the filter entry that selects every value of criterion 1.</summary>
        string strAllCrit1 { get; }
        string strAllCrit2 { get; }
    }
}
