/*
 * Maps the DES bookkeeping row, with its entity and dates, and carries its service-taker notes
 * along with it. Handlers set in the constructor save the notes after this row is added or
 * updated, and remove them after this row is removed. A caller therefore fills
 * NotasDeServicoTomados first and then saves the bookkeeping, and the notes follow it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.DES.DESJaparatingaAL;
using Obberel.DI;

namespace GaldeZa.DI.DESJaparatingaAL
{
    /// <summary>Escrituração da DES de Japaratinga (AL): a entidade, o período e as notas de serviços tomados, gravadas com ela.</summary>
    public class EscrituracaoDesJaparatinga : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "EscrituracaoDesJaparatinga";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        /// <summary>
        /// This is a plain public list, not a mapped column. It is only read and written by the
        /// event handlers below.
        /// </summary>
        public List<DesJaparatingaDocumentoMarket> NotasDeServicoTomados = new List<DesJaparatingaDocumentoMarket>();

        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, "Id", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data Inicial", DbType.DateTime);
        private readonly TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data Final", DbType.DateTime);

        public EscrituracaoDesJaparatinga() : base(Definition.TableName, false)
        {
            OnAfterAdd += SalvarNotas;
            OnAfterUpdate += SalvarNotas;
            // After this row is removed, Remove is called on each note in the list. Notes not
            // loaded into the list are not touched.
            OnAfterRemove += (sender, e) => NotasDeServicoTomados.ForEach(c => c.Remove());
        }

        /// <summary>
        /// The order of steps matters. Each note gets this row's Id as EscrituracaoId before
        /// SaveLines runs, so the notes are saved with the link. After saving, each note is set to
        /// eState.Edit, so a later save sees them in that state.
        /// </summary>
        private void SalvarNotas(object sender, TableAdapterEventArgs e)
        {
            NotasDeServicoTomados.ForEach(c => c.EscrituracaoId = Id);
            SaveLines(NotasDeServicoTomados);
            NotasDeServicoTomados.ForEach(c => c.StateRecord = eState.Edit);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }
    }
}
