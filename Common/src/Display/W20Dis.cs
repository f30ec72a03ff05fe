namespace Common.Display
{
    /// <summary>The display of wavelength scans.</summary>
    public class W20Dis : ListDis
    {
    }
}
