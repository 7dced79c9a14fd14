using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    /// <summary>Registro da DES de Barueri escrito pelos movimentos que o registro 200 lhe passa.</summary>
    public interface IRegistroMovimentoDesBarueri : IRegistroDesBarueri
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
