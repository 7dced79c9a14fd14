/*
 * Persists DIMPRegistro1120 rows through the shared repository base, with each write wrapped so
 * the in-memory StateRecord flag is reset to None afterwards. The batch methods take parent
 * DIMPRegistro1115 objects, copy each parent's Id into its children, then send children marked
 * Insert to a batch insert and those marked Update to an update. Because of the reset, calling the
 * same method a second time writes nothing new.
 */
using Obberel.DI;
using GaldeZa.Infra.BancoDeDados;
using System;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Mapping;

namespace GaldeZa.DI.DIMP.Infra
{
    public class DIMPRegistro1120Servico : RepositorioDoDbGaldeZa<DIMPRegistro1120>, IDIMPRegistro1120Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro1120";
        public DIMPRegistro1120Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada) { }
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // StateRecord and the other change-tracking members are ignored here, so the flag
            // lives only on the object and never becomes a column; Id is an identity key.
            fluentMappingBuilder.Entity<DIMPRegistro1120>().HasTableName(_nomeDaTabela)
                                    .HasPrimaryKey(c => c.Id).HasIdentity(c => c.Id)
                                    .Ignore(c => c.PropertyChangingNotify).Ignore(c => c.PropertyChangedNotify).Ignore(c => c.InicialFieldName)
                                    .Ignore(c => c.TableAdapterLog).Ignore(c => c.WithoutNotLock).Ignore(c => c.InicialValues)
                                    .Ignore(c => c.LogCollection).Ignore(c => c.InicialValue).Ignore(c => c.SchemaTable)
                                    .Ignore(c => c.StateRecord).Ignore(c => c.LockNotify).Ignore(c => c.KeyFields)
                                    .Ignore(c => c.TableName).Ignore(c => c.Collumns).Ignore(c => c.AutoLog)
                                    .Ignore(c => c.DataRow).Ignore(c => c.DBName);
        }

        public void Incluir(DIMPRegistro1120 registro)
        {
            if (registro == null)
                return;
            base.Incluir(new [] { registro });
            // Clearing the flag keeps a later IncluirEAtualizarRegistros call from inserting the
            // same record again.
            registro.StateRecord = eState.None;
        }

        public void IncluirEmLote(DIMPRegistro1120[] registros)
        {
            if (registros == null)
                return;
            base.IncluirEmLote(registros);
            // Every element is marked None after the base call returns; if the base call throws,
            // no flag is changed.
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        public void Atualizar(DIMPRegistro1120[] registros)
        {
            if (registros == null)
                return;
            base.Atualizar(registros);
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        /// <summary>
        /// Unlike the write methods, this leaves StateRecord as it was on the removed records.
        /// </summary>
        public void Remover(DIMPRegistro1120[] registros)
        {
            if (registros == null)
                return;
            base.Remover(registros);
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1115[] registros1115)
        {
            // There is no null check here, so a null array, or a parent whose DIMPRegistros1120 is
            // null, fails at once.
            foreach (var rg1115 in registros1115)
            {
                // The link is set before the filters run, so inserted and updated children both
                // carry the current parent Id.
                PreencherVinculoRegistro(rg1115);

                // ToArray always yields an array, possibly empty, so the null guards in
                // IncluirEmLote and Atualizar never stop these calls. The insert runs first and
                // marks its records None, so none of them is picked up by the update filter.
                IncluirEmLote(rg1115.DIMPRegistros1120.Where(c => c.StateRecord == eState.Insert).ToArray());
                Atualizar(rg1115.DIMPRegistros1120.Where(c => c.StateRecord == eState.Update).ToArray());
            }
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1115 registro)
        {
            PreencherVinculoRegistro(registro);

            IncluirEmLote(registro.DIMPRegistros1120.Where(c => c.StateRecord == eState.Insert).ToArray());
            Atualizar(registro.DIMPRegistros1120.Where(c => c.StateRecord == eState.Update).ToArray());
        }

        public void IncluirOuAtualizarRegistro(DIMPRegistro1120 registro)
        {
            if (registro == null)
                return;

            // A record in any other state, such as None, is skipped and keeps its flag. Inserts go
            // through base.IncluirEmLote, not base.Incluir.
            if (registro.StateRecord.Equals(eState.Insert))
            {
                base.IncluirEmLote(new [] { registro });
                registro.StateRecord = eState.None;
            }
            else if (registro.StateRecord.Equals(eState.Update))
            {
                base.Atualizar(new [] { registro });
                registro.StateRecord = eState.None;
            }
        }

        private void PreencherVinculoRegistro(DIMPRegistro1115 registro1115)
        {
            registro1115.DIMPRegistros1120.ForEach(c => { c.DIMPRegistro1115Id = registro1115.Id; });
        }

    }
}
