/*
 * Saves DIMPRegistro0109 rows through the inherited repository and keeps each entity's in-memory
 * StateRecord in step with the database. Records flagged Create are batch-inserted and records
 * flagged Update are updated; each written record is then reset to None so a later pass skips it.
 * The parent-based methods copy the DIMPRegistro0100 Id onto every child before writing, so that
 * parent must already carry its Id.
 */
namespace GaldeZa.DI.DIMP.Infra
{
	#region Usings

	using System;
	using System.Linq;
	using LinqToDB.Mapping;
	using GaldeZa.DI.DIMP.Dominio;
	using GaldeZa.Dominio.Contexto;
	using GaldeZa.Dominio.Sbo.Empresas;
	using TaxOne.Infra.BancoDeDados;

	#endregion

	public class DIMPRegistro0109Servico : RepositorioDoDbTaxOne<DIMPRegistro0109>, IDIMPRegistro0109Servico
	{
		private const string _nomeDaTabela = "DIMPRegistro0109";

		#region Construtor

		public DIMPRegistro0109Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
			:
				base(controleDeTransacao, empresaDoSapConectada)
		{

		}

		#endregion

		/// <summary>
		/// Id is the identity primary key. StateRecord and the other tracking or metadata
		/// properties are left out of the mapping, so they are never read from or written to the
		/// table.
		/// </summary>
		protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
		{
			fluentMappingBuilder.Entity<DIMPRegistro0109>()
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

		#region Metodos Dependentes da base de dados

		public void Incluir(DIMPRegistro0109 registro)
		{
			if (registro == null)
				return;
			base.Incluir(new [] {registro});
			registro.StateRecord = Obberel.DI.eState.None;
		}
		public void IncluirEmLote(DIMPRegistro0109[] registros)
		{
			if (registros == null)
				return;
			base.IncluirEmLote(registros);
			registros.ToList().ForEach(c => { c.StateRecord = Obberel.DI.eState.None; });
		}
		public void Atualizar(DIMPRegistro0109[] registros)
		{
			if (registros == null)
				return; ;
			base.Atualizar(registros);
			// The reset comes after the base update, so if the update throws, the records keep
			// their Update flag and can be sent again.
			registros.ToList().ForEach(c => { c.StateRecord = Obberel.DI.eState.None; });
		}
		public void Remover(DIMPRegistro0109[] registros)
		{
			if (registros == null)
				return;
			base.Remover(registros);
		}

		public void IncluirEAtualizarRegistros(DIMPRegistro0100[] registros)
		{
			if (registros == null)
				return;
			foreach (var registro in registros)
			{
				PreencherVinculo(registro);
				this.IncluirEmLote(registro.DIMPRegistros0109.Where(c => c.StateRecord == Obberel.DI.eState.Create).ToArray());
				this.Atualizar(registro.DIMPRegistros0109.Where(c => c.StateRecord == Obberel.DI.eState.Update).ToArray());
			}
		}

		#endregion 

		public void IncluirEAtualizarRegistros(DIMPRegistro0100 registro)
		{
			if (registro == null)
				return;

			// This must run before the inserts and updates below, or the new rows would be written
			// without their parent key.
			PreencherVinculo(registro);

			// Each filter picks records by the state they have now. Records with any other state,
			// such as None, are left out of both calls.
			this.IncluirEmLote(registro.DIMPRegistros0109.Where(c => c.StateRecord == Obberel.DI.eState.Create).ToArray());
				
			this.Atualizar(registro.DIMPRegistros0109.Where(c => c.StateRecord == Obberel.DI.eState.Update).ToArray());
		}

		public void IncluirOuAtualizarRegistro(DIMPRegistro0109 registro)
		{
			if (registro == null)
				return;

			// Create goes through Incluir, and Update is sent as a one-item array to the base
			// update. Other states return with nothing written, and the parent link is not filled
			// in here.
			if (registro.StateRecord.Equals(Obberel.DI.eState.Create))
			{
				Incluir(registro);
				return;
			}

			if (registro.StateRecord.Equals(Obberel.DI.eState.Update))
			{
				base.Atualizar(new [] { registro } );
				registro.StateRecord = Obberel.DI.eState.None;
			}
		}

		#region Metodos Privados

		private void PreencherVinculo(DIMPRegistro0100 registro)
		{
			registro.DIMPRegistros0109.ForEach(c =>
			{
				c.DIMPRegistro0100Id = registro.Id;
			});
		}

		#endregion
	}
}
