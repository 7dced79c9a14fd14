/*
 * Declares reading card movements for one establishment between an initial date and a final date.
 */
using System;
using System.Collections.Generic;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoCartaoRepository
    {
        List<MovimentoCartao> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal);
    }
}
