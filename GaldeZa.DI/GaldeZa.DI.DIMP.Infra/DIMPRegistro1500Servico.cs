/*
 * Saves DIMPRegistro1500 records through the inherited repository and keeps each record's
 * in-memory StateRecord flag matched to the database. DefinirExtrutura tells LinqToDB which
 * properties are columns. After each write, the insert and update methods reset StateRecord to
 * eState.None, so a saved record is not picked up again. IncluirEAtualizarRegistros and
 * IncluirOuAtualizarRegistro read that flag to choose between insert, update or nothing.
 */
using LinqToDB.Mapping;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Infra.BancoDeDados;
using Obberel.DI;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro1500Servico : RepositorioDoDbGaldeZa<DIMPRegistro1500>, IDIMPRegistro1500Servico
    {
        public DIMPRegistro1500Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) 
            : base(controleDeTransacao, empresaDoSapConectada) { }

        private const string _nomeDaTabela = "DIMPRegistro1500";
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Id is both the key and an identity column, so the database supplies it on insert.
            // Each Ignore keeps a tracking or metadata member, StateRecord included, out of the
            // mapping, so those values exist only in memory.
            fluentMappingBuilder.Entity<DIMPRegistro1500>()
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

        public void Incluir(DIMPRegistro1500 registro)
        {
            if (registro == null) return;
            // The array does not fit this overload, so the inherited Incluir runs. The flag is
            // reset only if that call returns without throwing.
            Incluir(new[] { registro });
            registro.StateRecord = eState.None;
        } 

        public void IncluirEmLote(DIMPRegistro1500[] registros)
        {
            if (registros == null) return;
            base.IncluirEmLote(registros);
            registros.ToList().ForEach(c => c.StateRecord = eState.None);
        }

        public void Atualizar(DIMPRegistro1500[] registros)
        {
            if (registros == null) return;
            base.Atualizar(registros);
            registros.ToList().ForEach(c => c.StateRecord = eState.None);
        }

        public void Remover(DIMPRegistro1500[] registros)
        {
            if (registros == null) return;
            // Unlike the insert and update methods, this leaves StateRecord unchanged.
            base.Remover(registros);
        }

        /// <summary>
        /// escrituracao must not be null. Inserts run before updates. For flags Incluido, Alterado
        /// and None, the first record is inserted, the second is updated and the third is skipped.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            //Inclui os registros novos no banco de dados
            IncluirEmLote(escrituracao.DIMPRegistros1500.Where(c => c.StateRecord == eState.Incluido).ToArray());
            //Atualiza os registros alterados no banco de dados
            Atualizar(escrituracao.DIMPRegistros1500.Where(c => c.StateRecord == eState.Alterado).ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1500 registro)
        {
            if (registro == null) return;
            //Inclui o registro novo no banco de dados
            if (registro.StateRecord.Equals(eState.Incluido))
            {
                IncluirEmLote(new[] { registro }); 
                registro.StateRecord = eState.None;
                return;
            }

            //Atualiza o registro alterado no banco de dados
            if (registro.StateRecord.Equals(eState.Alterado))
            {
                Atualizar(new[] { registro }); 
                registro.StateRecord = eState.None; 
            }
        }
    }
}
