using System.Collections.Generic;

namespace CymeLorApp
{
    /// <summary>
    /// Yanıtın uyarılarına eklenecek uyarı(lar).
    /// </summary>
    public class WarningList<T> : List<T>
    {
        public WarningList(params T[] warnings) : base(warnings)
        {
        }
    }
}
