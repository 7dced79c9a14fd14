using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    /// <summary>Registro da GIA-RJ escrito pelos movimentos que o header do fato gerador lhe passa.</summary>
    public interface IRegistroMovimentoGiaRj : IRegistroGiaRj
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
