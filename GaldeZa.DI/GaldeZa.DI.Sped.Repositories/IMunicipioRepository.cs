using System.Collections.Generic;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>Municípios dos participantes de um estabelecimento; a implementação é MunicipioRepository.</summary>
    public interface IMunicipioRepository
    {
        void AtualizarMunicipios(string computador, int usuario, int estabelecimento);

        Municipio ObterPorId(string computador, int usuario, int absId);

        List<Municipio> GetAll(int estabelecimento);
    }
}
