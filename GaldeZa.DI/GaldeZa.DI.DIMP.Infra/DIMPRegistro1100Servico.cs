/*
 * Stores DIMP 1100 records and passes each operation on to their child 1110 records through a
 * DIMPRegistro1110Servico taken from the current Ninject kernel at construction. Saving writes the
 * parents first, inserting New ones and updating Modified ones before flagging both Original, and
 * then hands every parent to the child service. Removing deletes each parent's children before the
 * parents themselves. The single-record path keeps the same parent-then-children order.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using Ninject;
using System;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.DIMP.Infra
{
	public class DIMPRegistro1100Servico : RepositorioDoDbTaxOne<DIMPRegistro1100>, IDIMPRegistro1100Servico
	{
		private const string _nomeDaTabela = "DIMPRegistro1100";
		/// <summary>
		/// Child service used by the remove and save paths; the constructor resolves it from the
		/// kernel rather than receiving it as a parameter.
		/// </summary>
		private readonly DIMPRegistro1110Servico _registro1110Servico;

		public DIMPRegistro1100Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
		{
			_registro1110Servico = AppExtentions.CurrentKernel(this).Get<DIMPRegistro1110Servico>();
		}

		/// <summary>
		/// Uses the same ignore list as the other DIMP services, so StateRecord is not stored.
		/// </summary>
		protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
		{
			fluentMappingBuilder.Entity<DIMPRegistro1100>()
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

		public void Incluir(DIMPRegistro1100 registro)
		{
			if (registro == null)
				return;

			Incluir([registro]);
			registro.StateRecord = eState.Original;
		}

		public void IncluirEmLote(DIMPRegistro1100[] registros)
		{
			if (registros == null)
				return;

			base.IncluirEmLote(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Atualizar(DIMPRegistro1100[] registros)
		{
			if (registros == null)
				return;

			base.Atualizar(registros);
			registros.ToList().ForEach(c => c.StateRecord = eState.Original);
		}

		public void Remover(DIMPRegistro1100[] registros)
		{
			if (registros == null)
				return;

			// Children of every passed record are removed before the parents go through the base
			// removal.
			RemoverRelacionados(registros);
			base.Remover(registros);
		}

		private void RemoverRelacionados(DIMPRegistro1100[] registros)
		{
			foreach (var registro in registros)
			{
				// The spread copies the record's 1110 collection into the array that the child
				// Remover takes.
				_registro1110Servico.Remover([.. registro.DIMPRegistros1110]);
			}
		}

		public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
		{
			IncluirEmLote(escrituracao.DIMPRegistros1100.Where(c => c.StateRecord == eState.New).ToArray());
			Atualizar(escrituracao.DIMPRegistros1100.Where(c => c.StateRecord == eState.Modified).ToArray());
			// Every 1100 record is passed here, not only New or Modified ones, so the child
			// service also sees children of unchanged parents. By this point the parents have
			// already been written.
			_registro1110Servico.IncluirEAtualizarRegistros([.. escrituracao.DIMPRegistros1100]);
		}

		public void IncluirOuAtualizarRegistro(DIMPRegistro1100 registro)
		{
			if (registro == null)
				return;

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
			// Runs whatever the parent's state, including Original, so the child service is
			// reached even when the parent itself needs no write.
			_registro1110Servico.IncluirOuAtualizarRegistro(registro);
		}
	}
}
