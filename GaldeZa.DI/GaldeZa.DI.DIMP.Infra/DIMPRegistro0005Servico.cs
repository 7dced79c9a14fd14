/*
 * Saves the single DIMPRegistro0005 record of an escrituracao, using the same table mapping and
 * state-flag scheme as the other record services. Because the escrituracao holds one 0005 record
 * rather than a collection, the batch method wraps it in a list so the same Inserted and Updated
 * filters can be reused. The single-record insert writes the identity value it gets back into Id.
 */
using LinqToDB.Mapping;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro0005Servico : RepositorioDoDbTaxOne<DIMPRegistro0005>, IDIMPRegistro0005Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro0005";

        public DIMPRegistro0005Servico(IControleDeTransacao controleDeTransacao,
                                       IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada) { }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DIMPRegistro0005>()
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

        public void Incluir(DIMPRegistro0005 registro)
        {
            // The value returned by IncluirComIdentity becomes the record's Id, so the caller sees
            // the key the database generated.
            registro.Id = IncluirComIdentity(registro);
            registro.StateRecord = Obberel.DI.eState.Normal;
        }

        public void IncluirEmLote(DIMPRegistro0005[] registros)
        {
            // A null array is ignored; an empty array is passed on to the base.
            if (registros == null) return;

            base.IncluirEmLote(registros);
            registros.ToList().ForEach(c => c.StateRecord = Obberel.DI.eState.Normal);
        }

        public void Atualizar(DIMPRegistro0005[] registros)
        {
            if (registros == null) return;

            base.Atualizar(registros);
            registros.ToList().ForEach(c => c.StateRecord = Obberel.DI.eState.Normal);
        }

        public void Remover(DIMPRegistro0005[] registros)
        {
            if (registros == null) return;

            base.Remover(registros);
        }

        /// <summary>
        /// The list always holds exactly one element, so each call below receives an array of zero
        /// or one records. Example: if the record is Updated, IncluirEmLote gets an empty array and
        /// Atualizar gets one record.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            var registros0005 = new List<DIMPRegistro0005>();

            registros0005.Add(escrituracao.DIMPRegistro0005);

            // This goes through IncluirEmLote rather than Incluir, so IncluirComIdentity's
            // returned id is not written back on this path.
            IncluirEmLote(registros0005.Where(c => c.StateRecord == Obberel.DI.eState.Inserted).ToArray());

            Atualizar(registros0005.Where(c => c.StateRecord == Obberel.DI.eState.Updated).ToArray());
        }
    }
}
