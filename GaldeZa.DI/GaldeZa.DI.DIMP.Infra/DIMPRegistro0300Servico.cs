/*
 * Stores DIMP 0300 records through the inherited TaxOne repository and keeps each record's
 * in-memory StateRecord flag matched to what has been written. Records flagged New are inserted
 * and records flagged Modified are updated. After either write the flag goes back to Original, so
 * a later save pass skips those records.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using System;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.DI.DIMP.Infra
{
	public class DIMPRegistro0300Servico : RepositorioDoDbTaxOne<DIMPRegistro0300>, IDIMPRegistro0300Servico
	{
		private const string _nomeDaTabela = "DIMPRegistro0300";

		public DIMPRegistro0300Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
		{

		}

		/// <summary>
		/// StateRecord is among the ignored properties, so it is never stored; the
		/// New/Modified/Original decision exists only in memory.
		/// </summary>
		protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
		{
			fluentMappingBuilder.Entity<DIMPRegistro0300>()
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

		public void Incluir(DIMPRegistro0300 registro)
		{
			if (registro == null)
				return;

			// The collection expression sends a one-element collection to an inherited Incluir
			// overload, because this class declares only the single-record version.
			Incluir([registro]);
			registro.StateRecord = eState.Original;
		}

		public void IncluirEmLote(DIMPRegistro0300[] registros)
		{
			if (registros == null)
				return;

			base.IncluirEmLote(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Atualizar(DIMPRegistro0300[] registros)
		{
			if (registros == null)
				return;

			base.Atualizar(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Remover(DIMPRegistro0300[] registros)
		{
			if (registros == null)
				return;

			// Unlike the insert and update paths, removal leaves StateRecord unchanged.
			base.Remover(registros);
		}

		public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
		{
			// Inserts run before updates, and records in any other state are passed over. For
			// example, three records flagged New, Modified and Original give one insert, one
			// update and one record left untouched.
			IncluirEmLote(escrituracao.DIMPRegistros0300.Where(c => c.StateRecord == eState.New).ToArray());
			Atualizar(escrituracao.DIMPRegistros0300.Where(c => c.StateRecord == eState.Modified).ToArray());

		}

		public void IncluirOuAtualizarRegistro(DIMPRegistro0300 registro)
		{
			if (registro == null)
				return;

			// Applies the same state rule as the batch pass to one record; a record in neither
			// state gets no write.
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
