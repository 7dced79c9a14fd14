using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    /// <summary>Registro da DES de Curitiba escrito pelos movimentos que o registro H lhe passa.</summary>
    public interface IRegistroMovimentoDesPr : IRegistroDesPr
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
