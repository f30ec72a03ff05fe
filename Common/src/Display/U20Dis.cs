namespace Common.Display
{
    /// <summary>The display of chromatograms.</summary>
    public class U20Dis : ListDis
    {
        /// <summary>How auxiliary curves are drawn.</summary>
        public int auxStyle;
    }
}
