/*
 * Declares reading cash receipt movements for an establishment and date range. TipoData selects
 * one of the two date kinds, DataCriacao or DataDocumento.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Transactions;
using LinqToDB;
using GaldeZa.DI.Collections;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Exceptions;
using GaldeZa.DI.Sped.Models;
using TaxOne.Infra;
using TaxOne.Utility;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoReceitaCaixaRepository
    {
        List<MovimentoReceitaCaixa> GetAll(int estabelecimento, TipoDataReceitaCaixaEnum TipoData, DateTime dataInicial, DateTime dataFinal);
    }
}
