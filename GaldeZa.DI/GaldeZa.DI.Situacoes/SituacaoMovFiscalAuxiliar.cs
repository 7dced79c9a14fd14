/*
 * Maps a table of three text fields onto properties: SituacaoMovFiscal, declared with the same
 * constructor arguments as SituacaoMovFiscal's ID field, plus Padrao and Auxiliar. It has no event
 * handlers, seeding or query methods, so loading and saving rely entirely on the TableAdapter
 * base.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Situacoes
{
    public class SituacaoMovFiscalAuxiliar : TableAdapter
    {
        private TableAdapterField m_SituacaoMovFiscal = new TableAdapterField(FieldsName.SituacaoMovFiscal, null, DbType.String, 2, null, true, false);
        private TableAdapterField m_Padrao = new TableAdapterField(FieldsName.Padrao, null, 50);
        private TableAdapterField m_Auxiliar = new TableAdapterField(FieldsName.Auxiliar, null, 10);

        public SituacaoMovFiscalAuxiliar() : base(nameof(SituacaoMovFiscalAuxiliar), false)
        {

        }



        public string SituacaoMovFiscal
        {
            // These getters read Value.ToString() rather than GetString() as the other adapters
            // do, so the result depends on the ToString of whatever Value currently holds.
            get => m_SituacaoMovFiscal.Value.ToString();
            set => m_SituacaoMovFiscal.Value = value;
        }

        public string Padrao
        {
            get => m_Padrao.Value.ToString();
            set => m_Padrao.Value = value;
        }

        public string Auxiliar
        {
            get => m_Auxiliar.Value.ToString();
            set => m_Auxiliar.Value = value;
        }

        public struct FieldsName
        {
            public static readonly string SituacaoMovFiscal = nameof(SituacaoMovFiscal);
            public static readonly string Padrao = nameof(Padrao);
            public static readonly string Auxiliar = nameof(Auxiliar);
        }


    }
}
