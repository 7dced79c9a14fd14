/*
 * Saves DIMPRegistro0200 rows, resetting each record's StateRecord to None once it is inserted or
 * updated. The class also holds a DIMPRegistro0201Servico, so saving a single 0200 record carries
 * on into that record's 0201 data. The batch path works from the DIMPRegistros0200 list of a
 * DIMPEscrituracao, while the single-record path writes the record and then hands it to the 0201
 * service.
 */
namespace GaldeZa.DI.DIMP.Infra
{
	#region Usings

	using System;
	using System.Linq;
	using LinqToDB.Mapping;
	using Ninject;
	using GaldeZa.DI.DIMP.Dominio;
	using GaldeZa.Dominio.Contexto;
	using GaldeZa.Dominio.Sbo.Empresas;
	using TaxOne.Ecf.UI;
	using TaxOne.Infra.BancoDeDados;

	#endregion

	public class DIMPRegistro0200Servico : RepositorioDoDbTaxOne<DIMPRegistro0200>, IDIMPRegistro0200Servico
	{
		private const string _nomeDaTabela = "DIMPRegistro0200";
		private readonly DIMPRegistro0201Servico _registro0201Servico;

		#region Construtor

		public DIMPRegistro0200Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
			:
				base(controleDeTransacao, empresaDoSapConectada)
		{
			// The 0201 service comes from the Ninject kernel returned for this instance, not from
			// the constructor parameters. It is resolved once, when the service is built.
			_registro0201Servico = AppExtentions.CurrentKernel(this).Get<DIMPRegistro0201Servico>();
		}

		#endregion

		protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
		{
			fluentMappingBuilder.Entity<DIMPRegistro0200>()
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

		public void IncluirEmLote(DIMPRegistro0200[] registros)
		{
			if (registros == null)
				return;
			base.IncluirEmLote(registros);
			registros.ToList().ForEach(c => { c.StateRecord = Obberel.DI.eState.None; });
		}
		public void Atualizar(DIMPRegistro0200[] registros)
		{
			if (registros == null)
				return; ;
			base.Atualizar(registros);
			registros.ToList().ForEach(c => { c.StateRecord = Obberel.DI.eState.None; });
		}
		public void Remover(DIMPRegistro0200[] registros)
		{
			if (registros == null)
				return;
			base.Remover(registros);
		}

		#endregion 

		public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
		{
			// escrituracao must not be null, because this method, unlike the array methods, does
			// not guard against it. This batch path does not reach the 0201 service.
			IncluirEmLote(escrituracao.DIMPRegistros0200.Where(c => c.StateRecord == Obberel.DI.eState.Create).ToArray());
			Atualizar(escrituracao.DIMPRegistros0200.Where(c => c.StateRecord == Obberel.DI.eState.Update).ToArray());
		}

		public void IncluirEAtualizarRegistro(DIMPRegistro0200 registro)
		{
			if (registro.StateRecord.Equals(Obberel.DI.eState.Create))
			{
				base.IncluirEmLote(new[] { registro });
				registro.StateRecord = Obberel.DI.eState.None;
			}
			else if (registro.StateRecord.Equals(Obberel.DI.eState.Update))
			{
				base.Atualizar(new[] { registro });
				registro.StateRecord = Obberel.DI.eState.None;
			}
			// This runs after the 0200 record is written and runs for every state, including None,
			// so an unchanged 0200 record still passes through the 0201 service.
			_registro0201Servico.IncluirEAtualizarRegistros(registro);
		}
	}
}
