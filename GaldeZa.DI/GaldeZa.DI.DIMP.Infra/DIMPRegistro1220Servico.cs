/*
 * Stores DIMPRegistro1220 rows, the children of DIMPRegistro1200, through the shared repository
 * base. Before any write, the overloads of IncluirEAtualizarRegistros copy each parent's Id into
 * DIMPRegistro1200Id on its children. Children marked Insert then go to a batch insert and those
 * marked Update to an update, and all of them end with StateRecord set to None. Remover is called
 * by DIMPRegistro1200Servico before it deletes the parents.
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
    public class DIMPRegistro1220Servico : RepositorioDoDbGaldeZa<DIMPRegistro1220>, IDIMPRegistro1220Servico
    {
        private const string _nomeDaTabela = "DIMPRegistro1220";
        public DIMPRegistro1220Servico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada) { }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Ignored members such as StateRecord and DataRow are not mapped, so only the
            // remaining properties are read and written as columns.
            fluentMappingBuilder.Entity<DIMPRegistro1220>().HasTableName(_nomeDaTabela)
                                    .HasPrimaryKey(c => c.Id).HasIdentity(c => c.Id)
                                    .Ignore(c => c.PropertyChangingNotify).Ignore(c => c.PropertyChangedNotify).Ignore(c => c.InicialFieldName)
                                    .Ignore(c => c.TableAdapterLog).Ignore(c => c.WithoutNotLock).Ignore(c => c.InicialValues)
                                    .Ignore(c => c.LogCollection).Ignore(c => c.InicialValue).Ignore(c => c.SchemaTable)
                                    .Ignore(c => c.StateRecord).Ignore(c => c.LockNotify).Ignore(c => c.KeyFields)
                                    .Ignore(c => c.TableName).Ignore(c => c.Collumns).Ignore(c => c.AutoLog)
                                    .Ignore(c => c.DataRow).Ignore(c => c.DBName);
        }

        public void Incluir(DIMPRegistro1220 registro)
        {
            if (registro == null)
                return;
            base.Incluir(new [] { registro });
            registro.StateRecord = eState.None;
        }

        public void IncluirEmLote(DIMPRegistro1220[] registros)
        {
            if (registros == null)
                return;
            base.IncluirEmLote(registros);
            // After this no record in the batch is in Insert any more, so repeating the save
            // writes nothing.
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        public void Atualizar(DIMPRegistro1220[] registros)
        {
            if (registros == null)
                return;
            base.Atualizar(registros);
            registros.ToList().ForEach(c => { c.StateRecord = eState.None; });
        }

        public void Remover(DIMPRegistro1220[] registros)
        {
            if (registros == null)
                return;
            // Records are deleted as given; their StateRecord is not touched.
            base.Remover(registros);
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1200[] registros1200)
        {
            // There is no null guard, so a null array or a null child list throws here.
            foreach (var rg1200 in registros1200)
            {
                PreencherVinculoRegistros(rg1200);

                // Example: a parent with Id 7 has children in Insert, Insert and Update. All three
                // get DIMPRegistro1200Id 7, two are inserted in one batch and one is updated, and
                // all three end as None.
                IncluirEmLote(rg1200.DIMPRegistros1220.Where(c => c.StateRecord == eState.Insert).ToArray());
                Atualizar(rg1200.DIMPRegistros1220.Where(c => c.StateRecord == eState.Update).ToArray());
            }
        }

        public void IncluirEAtualizarRegistros(DIMPRegistro1200 registro)
        {
            // The parent's Id is copied as it is when this runs, so the parent must be saved
            // before this is called if the link is to hold the stored key.
            PreencherVinculoRegistros(registro);

            IncluirEmLote(registro.DIMPRegistros1220.Where(c => c.StateRecord == eState.Insert).ToArray());
            Atualizar(registro.DIMPRegistros1220.Where(c => c.StateRecord == eState.Update).ToArray());
        }
        public void IncluirOuAtualizarRegistro(DIMPRegistro1220 registro)
        {
            if (registro == null)
                return;

            // Records in None or any other state are left alone, so calling this twice writes only
            // once.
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

        private void PreencherVinculoRegistros(DIMPRegistro1200 registro1200)
        {
            // Every child is overwritten, including ones already linked to some other Id.
            registro1200.DIMPRegistros1220.ForEach(c => { c.DIMPRegistro1200Id = registro1200.Id; });
        }
    }
}
