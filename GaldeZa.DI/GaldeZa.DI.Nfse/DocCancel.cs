/*
 * Lookup domain for the reasons a document can be cancelled. The constructor subscribes a handler
 * to OnBeforeLoadValues, and whenever that event is raised the handler replaces InicialValues with
 * five DocCancel entries, each pairing a DocCancelEnum member with a Portuguese description. The
 * copy constructor chains to the parameterless one, so each instance subscribes exactly once
 * before CopyBy runs.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class DocCancel : TableAdapterDomain<DocCancelEnum>
    {
        public DocCancel()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += ProcessCancel_OnBeforeLoadValues;
        }

        private void ProcessCancel_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // A new list is built on every raise, so any earlier InicialValues list is discarded.
            // Each entry is itself a DocCancel, and constructing it subscribes that entry's own
            // handler.
            InicialValues = new List<TableAdapter>
            {
                new DocCancel{ID = DocCancelEnum.None, Description = "Não Informado"},
                new DocCancel{ID = DocCancelEnum.ErrorInIssuing, Description = "Erro Na Emissão"},
                new DocCancel{ID = DocCancelEnum.ServiceNotProvided, Description = "Serviço Não Prestado"},
                new DocCancel{ID = DocCancelEnum.DuplicityNote, Description = "Duplicidade Da Nota"},
                new DocCancel{ID = DocCancelEnum.Others, Description = "Outros"}
            };
        }

        public DocCancel(DocCancel pDocCancel) : this()
        {
            CopyBy(pDocCancel);
        }

        #region NESTED TYPES

        public struct Definition
        {
            public static readonly string TableName = "DocCancel";
        }


        #endregion NESTED TYPES
    }
}
