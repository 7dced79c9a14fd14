/*
 * Reads the MovEcfImposto rows that belong to a set of MovECF codes with a single IN query. Each
 * row is mapped to a MovEcfImposto through the lazy Query of DataReaderRepositoryBase.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.ImpressoraFiscal;

namespace GaldeZa.DI.Sped.Repositories
{
	class ImpostosDaReducaoRepositorio : DataReaderRepositoryBase, IImpostosDaReducaoRepositorio
	{
		public IEnumerable<MovEcfImposto> ObterPor(params Int32[] codigosDaReducao)
		{
			// With no codes the method returns an empty list without touching the database, which
			// also avoids building an empty In ().
			if (!codigosDaReducao.Any()) return new List<MovEcfImposto>();
			// Codes are written out as integers, so ObterPor(3, 7) produces Select * From
			// "MovEcfImposto" Where "MovECF" In (3,7).
			var movEcfQuery = $@"Select * From ""MovEcfImposto"" Where ""MovECF"" In ({string.Join(",", codigosDaReducao.Select(c => c.ToString()).ToArray())})";
			return ObterResultadoDaQuery(movEcfQuery);
		}

		private IEnumerable<MovEcfImposto> ObterResultadoDaQuery(string movEcfQuery)
		{
			// The result is not materialized. The SQL runs when the caller enumerates it, and
			// again on each later enumeration.
			return Query(movEcfQuery, c => new MovEcfImposto
			{
				ID = c.Field<Int32>(MovEcfImposto.FieldsName.ID),
				MovECF = c.Field<Int32>(MovEcfImposto.FieldsName.MovECF),
				BaseCalculo = c.Field<Decimal>(MovEcfImposto.FieldsName.BaseCalculo),
				Aliquota = c.Field<Decimal>(MovEcfImposto.FieldsName.Aliquota),
				Imposto = c.Field<Decimal>(MovEcfImposto.FieldsName.Imposto),
				ValorImpostoOriginal = c.Field<Decimal>(MovEcfImposto.FieldsName.ValorImpostoOriginal),
				ValorDiferenca = c.Field<Decimal>(MovEcfImposto.FieldsName.ValorDiferenca),
				NTotalizador = c.Field<Decimal>(MovEcfImposto.FieldsName.NTotalizador)
			});
		}
	}
}
