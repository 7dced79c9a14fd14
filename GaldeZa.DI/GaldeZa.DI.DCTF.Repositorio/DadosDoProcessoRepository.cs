/*
 * Reads, writes and deletes DCTF suspension data through the static DBTaxOne store: debit records
 * filtered by a settings id, suspension lists filtered by debit, and suspended-debit rows filtered
 * by suspension. Suspension lists and their suspended-debit rows form a parent-child pair linked
 * by IdSuspensao. Deletion walks the children before the parent. Import builds the parents first,
 * attaches the children to them in memory, and then saves only the parents in one batch.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.DCTF.Repositorio
{
    public class DadosDoProcessoRepository : IDadosDoProcessoRepository
    {
        /// <summary>
        /// Loads every MovDctfRegistro whose DctfId equals the given id, then keeps only those with
        /// ObjType 18; that filter runs in memory after DBTaxOne returns the whole list.
        /// </summary>
        public List<MovDctfRegistro> GetDebitosByDebitoSettingId(int debitoSettingId)
        {
            return DBTaxOne.GetAll<MovDctfRegistro>(new KeyValuePair<string, object>(MovDctfRegistro.FieldsName.DctfId, debitoSettingId)).Where(x => x.ObjType == 18).ToList();
        }
        public List<ListaSuspensoes> GetListaSuspensoesByDebitos(int debitoId)
        {
            return DBTaxOne.GetAll<ListaSuspensoes>(new KeyValuePair<string, object>(ListaSuspensoes.FieldsName.DebitoId, debitoId));
        }

        /// <summary>
        /// Returns the children of one suspension list, matched on IdSuspensao;
        /// RemoverListaSuspensaoComDebitos depends on this lookup to find what to delete first.
        /// </summary>
        public List<ListaDebitosSuspensos> GetListaDebitosSuspensosByListaSuspensaoId(int listaSuspensaoId)
        {
            return DBTaxOne.GetAll<ListaDebitosSuspensos>(new KeyValuePair<string, object>(ListaDebitosSuspensos.FieldsName.IdSuspensao, listaSuspensaoId));
        }

        public void SaveListaSuspensoes(ListaSuspensoes listaSuspensoes)
        {
            DBTaxOne.Save(listaSuspensoes);
        }

        /// <summary>
        /// Batch counterpart of SaveListaSuspensoes, handing the whole list to DBTaxOne.SaveLines
        /// in one call; ImportarPlanilha uses it for its only save.
        /// </summary>
        public void SaveListasSuspensoes(List<ListaSuspensoes> listaSuspensoes)
        {
            DBTaxOne.SaveLines(listaSuspensoes);
        }
        public void SaveDebitosSuspensos(ListaDebitosSuspensos debitosSuspensos)
        {
            DBTaxOne.Save(debitosSuspensos);
        }

        public void RemoverListaSuspensoes(ListaSuspensoes listaSuspensoes)
        {
            listaSuspensoes.Remove();
        }

        public void RemoverDebitosSuspensos(ListaDebitosSuspensos debitosSuspensos)
        {
            debitosSuspensos.Remove();
        }

        /// <summary>
        /// Children found by IdSuspensao are removed one at a time, and only then is the parent
        /// loaded by key and removed. With no children the loop does nothing and the parent is
        /// still removed.
        /// </summary>
        public void RemoverListaSuspensaoComDebitos(int listaSuspensaoId)
        {
            var listaDebitosSuspensos = GetListaDebitosSuspensosByListaSuspensaoId(listaSuspensaoId);

            foreach (var debito in listaDebitosSuspensos)
            {
                RemoverDebitosSuspensos(debito);
            }

            var listaSuspensoes = DBTaxOne.GetByKey<ListaSuspensoes>(listaSuspensaoId);

            RemoverListaSuspensoes(listaSuspensoes);

        }
        /// <summary>
        /// Tables are matched by exact TableName, and columns by each type's FieldsDescription
        /// label. Without the suspension table nothing is saved; without the debit table the lists
        /// are saved with no children attached.
        /// </summary>
        public void ImportarPlanilha(List<DataTable> dataTables, int debitoSettingId)
        {
            var dataTableListaSuspensoes = dataTables.FirstOrDefault(c => c.TableName == "Lista de Suspensões");
            
            var dataTableListaDebitosSuspensos = dataTables.FirstOrDefault(c => c.TableName == "Lista de Débitos Suspensos");

            if (dataTableListaSuspensoes == null)
                return;
            

            var listaSuspensoes = new List<ListaSuspensoes>();

            foreach (DataRow dataRow in dataTableListaSuspensoes.Rows)
            {
                listaSuspensoes.Add(new ListaSuspensoes()
                {
                    DebitoId = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.DebitoId),
                    Id = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.Id),
                    EntidadeId = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.EntidadeId),
                    EntidadeName = dataRow.ObterValorString(ListaSuspensoes.FieldsDescription.EntidadeName),
                    TipoSuspensao = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.TipoSuspensao),
                    MotivoSuspensao = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.MotivoSuspensao),
                    IndicativoDeposito = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.IndicativoDeposito),
                    NumeroProcesso = dataRow.ObterValorString(ListaSuspensoes.FieldsDescription.NumeroProcesso),
                    IndicadorProcesso = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.IndicadorProcesso),
                    DataDecisao = dataRow.ObterStringParaData(ListaSuspensoes.FieldsDescription.DataDecisao),
                    CodigoIdentificacaoVara = dataRow.ObterStringParaInt(ListaSuspensoes.FieldsDescription.CodigoIdentificacaoVara),
                    CodigoMunicipio = dataRow.ObterValorString(ListaSuspensoes.FieldsDescription.CodigoMunicipio)
                });
            }
            if (dataTableListaDebitosSuspensos == null)
            {
                SaveListasSuspensoes(listaSuspensoes);
                return;
            }

            var listaDebitosSuspenseos = new List<ListaDebitosSuspensos>();
            foreach (DataRow dataRow in dataTableListaDebitosSuspensos.Rows)
            {
                listaDebitosSuspenseos.Add(new ListaDebitosSuspensos()
                {
                    IdSuspensao = dataRow.ObterStringParaInt(ListaDebitosSuspensos.FieldsDescription.IdSuspensao),
                    Id = dataRow.ObterStringParaInt(ListaDebitosSuspensos.FieldsDescription.Id),
                    ValorSuspenso = dataRow.ObterValorDecimal(ListaDebitosSuspensos.FieldsDescription.ValorSuspenso)
                });
            }


            // Each debit joins the first list whose Id equals its IdSuspensao, and a debit with no
            // match is dropped. Example: lists 5 and 7 with debits pointing to 5, 5 and 9 give
            // list 5 two debits and list 7 none, and the debit for 9 goes nowhere.
            foreach (var debito in listaDebitosSuspenseos)
            {
                var listaSupensaoIdEssDebitoPertence = listaSuspensoes.FirstOrDefault(c => c.Id == debito.IdSuspensao);
                listaSupensaoIdEssDebitoPertence?.ListaDebitosSuspensos.Add(debito);
            }

            // Only the parent lists are passed to the save; the debits travel solely inside each
            // parent's ListaDebitosSuspensos collection.
            SaveListasSuspensoes(listaSuspensoes);

        }

    }

}
