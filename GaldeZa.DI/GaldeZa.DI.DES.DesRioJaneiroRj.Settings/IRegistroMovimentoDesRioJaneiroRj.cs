using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    /// <summary>Registro da DES do Rio de Janeiro escrito pelos movimentos que o registro 10 lhe passa.</summary>
    public interface IRegistroMovimentoDesRioJaneiroRj : IRegistroDesRioJaneiroRj
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
