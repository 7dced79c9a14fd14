using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;

namespace GaldeZa.DI.Sped
{
    public interface IRelacaoCstCodNaturezaRepositorio
    {
        /// <summary>
        /// Takes no filter, so every relation comes back.
        /// </summary>
        List<RelcaoCstCodNatureza> ObterTodos();
    }
}
