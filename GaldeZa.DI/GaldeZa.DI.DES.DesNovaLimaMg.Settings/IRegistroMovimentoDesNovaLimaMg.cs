using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    /// <summary>Registro da DES de Nova Lima escrito pelos movimentos que o registro 0 lhe passa.</summary>
    public interface IRegistroMovimentoDesNovaLimaMg : IRegistroDesNovaLimaMg
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
