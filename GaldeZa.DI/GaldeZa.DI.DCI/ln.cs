using System;

namespace GaldeZa.DI.DCI
{
    /// <summary>Par de valores comparado pelos dois: a chave com que a DCI confere que os mandados judiciais e as retificações não se repetem.</summary>
    public class ln<T1, T2> : Tuple<T1, T2>
    {
        public ln(T1 item1, T2 item2) : base(item1, item2)
        {
        }
    }
}
