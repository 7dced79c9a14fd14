/*
 * Reads DIRF withholding rows for one establishment and period into MovimentoDirf objects. GetAll
 * executes the sp0532_2_GetRetencaoDirf procedure with the establishment, the two dates and the
 * date type. It then reads the RetencoesDirf table through the DataReaderRepositoryBase Query
 * helper, filtered by this machine's name, the procedure object's Usuario value and the
 * establishment. GetMovimento turns each reader row into one MovimentoDirf.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dirf.Reposotorio
{
	public class MovimentoDirfRepository : DataReaderRepositoryBase, IMovDirfRepository
	{
		public List<MovimentoDirf> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal, int tipoData)
		{
			var query = DBTaxOne.CreateObject<sp0532_2_GetRetencaoDirf>();
			query.Entidade = estabelecimento;
			query.DataIni = dataInicial;
			query.DataFin = dataFinal;
			query.TipoData = tipoData;
			// The table read that follows runs after this call and takes its user filter from this
			// same query object's Usuario property.
			query.Execute(false);

			return GetByCurrentUser(query.Usuario, estabelecimento);
		}

		/// <summary>
		/// Builds a table query rather than calling the procedure again, and materialises the rows
		/// with ToList.
		/// </summary>
		private List<MovimentoDirf> GetByCurrentUser(int pUserId, int pEstabelecimento)
		{
			var tb = DBTaxOne.CreateObject<RetencoesDirf>();
			TableQuery lQuery = new TableQuery(tb, false);
			// Three filters are added: machine name, user id and establishment. Rows stored for
			// the same establishment by another machine or another user are left out of the
			// result.
			lQuery.Where.Add(new QueryParam(tb.Collumns[RetencoesDirf.FieldsName.Computador], Environment.MachineName));
			lQuery.Where.Add(new QueryParam(tb.Collumns[RetencoesDirf.FieldsName.Usuario], pUserId));
			lQuery.Where.Add(new QueryParam(tb.Collumns[RetencoesDirf.FieldsName.Entidade], pEstabelecimento));
			return Query(lQuery, mov => GetMovimento(mov)).ToList();
		}

		/// <summary>
		/// Maps one reader row by column name, using the Field&lt;T&gt; type that matches each
		/// property. Entidade, ObjType, DocEntry and Serial are read as int, DtRetencao as
		/// DateTime, BaseIr and TotalIr as decimal, and the rest as string.
		/// </summary>
		private MovimentoDirf GetMovimento(IDataReader mov)
		{
			return new MovimentoDirf
			{
				Entidade = mov.Field<int>(RetencoesDirf.FieldsName.Entidade),
				ObjType = mov.Field<int>(RetencoesDirf.FieldsName.ObjType),
				DocEntry = mov.Field<int>(RetencoesDirf.FieldsName.DocEntry),
				Cardcode = mov.Field<string>(RetencoesDirf.FieldsName.Cardcode),
				CardName = mov.Field<string>(RetencoesDirf.FieldsName.CardName),
				Pagador = mov.Field<string>(RetencoesDirf.FieldsName.Pagador),
				TipoRendimento = mov.Field<string>(RetencoesDirf.FieldsName.TipoRendimento),
				IndicadorNatureza = mov.Field<string>(RetencoesDirf.FieldsName.IndicadorNatureza),
				DtRetencao = mov.Field<DateTime>(RetencoesDirf.FieldsName.DtRetencao),
				BaseIr = mov.Field<decimal>(RetencoesDirf.FieldsName.BaseIr),
				TotalIr = mov.Field<decimal>(RetencoesDirf.FieldsName.TotalIr),
				CodigoReceita = mov.Field<string>(RetencoesDirf.FieldsName.CodigoReceita),
				IndNatRec = mov.Field<string>(RetencoesDirf.FieldsName.IndNatRec),
				CNPJ = mov.Field<string>(RetencoesDirf.FieldsName.CNPJ),
				CPF = mov.Field<string>(RetencoesDirf.FieldsName.CPF),
				IdEstrangeiro = mov.Field<string>(RetencoesDirf.FieldsName.IdEstrangeiro),
				IndDec = mov.Field<string>(RetencoesDirf.FieldsName.IndDec),
				PrjCode = mov.Field<string>(RetencoesDirf.FieldsName.PrjCode),
				Serial = mov.Field<int>(RetencoesDirf.FieldsName.Serial),
				Pais = mov.Field<string>(RetencoesDirf.FieldsName.Pais)
			};
		}
	}
}
