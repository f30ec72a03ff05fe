using System;

namespace Common.MethodUC
{
    /// <summary>The editor of the calculation settings.</summary>
    public class CalculateUC : mPartUC
    {
        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
