using System;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>Chave de agrupamento dos movimentos (entidade, ano, mês) dos registros 17 e 18: iguais quando os três valores são iguais.</summary>
    public class mg<T1, T2, T3> : Tuple<T1, T2, T3>
    {
        public mg(T1 item1, T2 item2, T3 item3) : base(item1, item2, item3) { }
    }
}
