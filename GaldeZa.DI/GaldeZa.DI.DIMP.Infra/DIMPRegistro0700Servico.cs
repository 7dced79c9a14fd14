/*
 * Stores the single DIMP 0700 record of an escrituração through the inherited TaxOne repository,
 * with the same table mapping and state handling as the 0300 service. A New record is inserted and
 * a Modified record is updated, and both are then flagged Original so they are not written again.
 * The escrituração holds one 0700 record rather than a collection, so the save pass wraps it in a
 * list to reuse the batch methods.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.DI.DIMP.Infra
{
	public class DIMPRegistro0700Servico : RepositorioDoDbTaxOne<DIMPRegistro0700>, IDIMPRegistro0700Servico
	{
		private const string _nomeDaTabela = "DIMPRegistro0700";

		public DIMPRegistro0700Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
		{

		}

		/// <summary>
		/// StateRecord is ignored in the mapping, so it acts only as an in-memory flag that chooses
		/// between insert and update.
		/// </summary>
		protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
		{
			fluentMappingBuilder.Entity<DIMPRegistro0700>()
								.HasTableName(_nomeDaTabela)
								.HasPrimaryKey(c => c.Id)
								.HasIdentity(c => c.Id)
								.Ignore(c => c.PropertyChangingNotify)
								.Ignore(c => c.PropertyChangedNotify)
								.Ignore(c => c.InicialFieldName)
								.Ignore(c => c.TableAdapterLog)
								.Ignore(c => c.WithoutNotLock)
								.Ignore(c => c.InicialValues)
								.Ignore(c => c.LogCollection)
								.Ignore(c => c.InicialValue)
								.Ignore(c => c.SchemaTable)
								.Ignore(c => c.StateRecord)
								.Ignore(c => c.LockNotify)
								.Ignore(c => c.KeyFields)
								.Ignore(c => c.TableName)
								.Ignore(c => c.Collumns)
								.Ignore(c => c.AutoLog)
								.Ignore(c => c.DataRow)
								.Ignore(c => c.DBName);
		}

		public void Incluir(DIMPRegistro0700 registro)
		{
			if (registro == null)
				return;

			// Wraps the record in a one-element collection for the inherited collection-taking
			// Incluir overload.
			Incluir([registro]);
			registro.StateRecord = eState.Original;
		}

		public void IncluirEmLote(DIMPRegistro0700[] registros)
		{
			if (registros == null)
				return;

			base.IncluirEmLote(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Atualizar(DIMPRegistro0700[] registros)
		{
			if (registros == null)
				return;

			base.Atualizar(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Remover(DIMPRegistro0700[] registros)
		{
			if (registros == null)
				return;

			// StateRecord is not reset after removal.
			base.Remover(registros);
		}

		public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
		{
			// The list holds at most one record. With no 0700 record the method returns before any
			// write. A record already in the Original state produces two empty filtered arrays.
			var objsDIMPRegistro0700 = new List<DIMPRegistro0700>();
			{
				if (escrituracao.DIMPRegistro0700 == null)
					return;
				
				objsDIMPRegistro0700.Add(escrituracao.DIMPRegistro0700);
				
				IncluirEmLote(objsDIMPRegistro0700.Where(c => c.StateRecord == eState.New).ToArray());
				Atualizar(objsDIMPRegistro0700.Where(c => c.StateRecord == eState.Modified).ToArray());

			}		

		}

		public void IncluirOuAtualizarRegistro(DIMPRegistro0700 registro)
		{
			if (registro == null)
				return;

			// New takes priority over Modified; any other state causes no write and keeps the flag
			// as it is.
			if (registro.StateRecord.Equals(eState.New))
			{
				base.IncluirEmLote([registro]);
				registro.StateRecord = eState.Original;
			}
			else if (registro.StateRecord.Equals(eState.Modified))
			{
				base.Atualizar([registro]);
				registro.StateRecord = eState.Original;
			}
		}
	}
}
