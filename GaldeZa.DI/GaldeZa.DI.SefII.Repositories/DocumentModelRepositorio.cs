/*
 * Gathers document models from every entity's company database into one list with no repeated
 * AbsEntry. ObterTodosOsModelos loads all entities and calls ConsultarModelosDaEntidade for each
 * one. That query maps each row through ObterTodos. PreencherDocumentModels then merges the rows
 * into the list the instance keeps.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.SefII.Repositories
{
    public class DocumentModelRepositorio : DataReaderRepositoryBase, IDocumentModelRepositorio
    {
        /// <summary>
        /// Lives as long as the repository and is never cleared. Repeated calls add only models
        /// with new AbsEntry values and return the same list object.
        /// </summary>
        private List<DocumentModel> _DocumentModels;
        public DocumentModelRepositorio()
        {
            _DocumentModels = new List<DocumentModel>();
        }
        public List<DocumentModel> ObterTodosOsModelos()
        {
            var entidades = DBTaxOne.GetAll<Entidade>();
            foreach (Entidade entidade in entidades)
            {
                var documentModels = ConsultarModelosDaEntidade(entidade);
                PreencherDocumentModels(documentModels);
            }

            return _DocumentModels;
        }

        public List<DocumentModel> ConsultarModelosDaEntidade(Entidade entidade)
        {
            TableQuery query = new TableQuery(new DocumentModel(entidade.CompanyDb), false);
            var resultado = Query(query, ObterTodos);
            return resultado.ToList();
        }

        private void PreencherDocumentModels(List<DocumentModel> resultado)
        {
            foreach (var documentModel in resultado)
            {
                // When two entities hold the same AbsEntry, the model from the entity enumerated
                // first is kept and later ones are skipped.
                var modelo = _DocumentModels.Where(c => c.AbsEntry == documentModel.AbsEntry).ToList();
                if (modelo.Count == 0)
                {
                    _DocumentModels.Add(documentModel);
                }
            }
        }

        private DocumentModel ObterTodos(System.Data.IDataReader linha)
        {
            DocumentModel model = new DocumentModel();
            DateTime updateDate = DateTime.MinValue;

            var value = linha[DocumentModel.FieldsName.UpdateDate];
            // A null UpdateDate arrives as DBNull and is left as DateTime.MinValue; the other
            // columns are converted without such a check.
            if (value.GetType().FullName != "System.DBNull")
                updateDate = ConvertExtentions.To<DateTime>(value);

            model.AbsEntry = ConvertExtentions.To<int>(linha[DocumentModel.FieldsName.AbsEntry]);
            model.NfmName = ConvertExtentions.To<string>(linha[DocumentModel.FieldsName.NfmName]);
            model.NfmDescrip = ConvertExtentions.To<string>(linha[DocumentModel.FieldsName.NfmDescrip]);
            model.UserSign = ConvertExtentions.To<int>(linha[DocumentModel.FieldsName.UserSign]);
            model.UserSign2 = ConvertExtentions.To<int>(linha[DocumentModel.FieldsName.UserSign2]);
            model.UpdateDate = updateDate;
            model.NfmCode = ConvertExtentions.To<string>(linha[DocumentModel.FieldsName.NfmCode]);
            return model;
        }
    }
}
