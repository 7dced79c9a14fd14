/*
 * Reads the NFS-e Doc table through DBTaxOne.GetAll, filtered by entity, DocEntry and document
 * type. It copies the first matching row into the domain Doc.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;

namespace GaldeZa.Dominio.Nfse.NotaFiscalDeServicos
{
    /// <summary>As notas de serviço gravadas na tabela Doc da NFS-e (GaldeZa.DI.Nfse.Doc), pela entidade e pelo documento do SAP.</summary>
    public class TodosOsDoc : ITodosOsDoc
    {
        public Doc ObterPor(int entidadeId, int docEntry, int objType)
        {
            // The objType argument is matched against the DocType column. FirstOrDefault keeps
            // only the first row when more than one matches.
            var doc = DBTaxOne.GetAll<GaldeZa.DI.Nfse.Doc>(
                new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Doc.FieldsName.EntityId, entidadeId),
                new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Doc.FieldsName.DocEntry, docEntry),
                new KeyValuePair<string, object>(GaldeZa.DI.Nfse.Doc.FieldsName.DocType, objType)).FirstOrDefault();
            // Returns null when no row matches, as the interface promises; otherwise it copies the
            // five fields into a new domain Doc.
            return doc == null ? null : new Doc
            {
                EntityId = doc.EntityId, DocType = doc.DocType, DocEntry = doc.DocEntry,
                TypeOperation = doc.TypeOperation, IbgeCodeOperation = doc.IbgeCodeOperation
            };
        }
    }
}
