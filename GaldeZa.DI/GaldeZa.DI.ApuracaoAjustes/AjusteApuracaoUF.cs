/*
 * Two TableAdapter classes for adjustment-code tables. In AjusteApuracaoUF, each row holds a UF
 * and three code columns tied to one AjusteApuracaoID, and GetByAjusteApuracao returns the rows
 * for a given id. AjusteApuracaoSFDIPI is a separate table keyed by its text code. Both take their
 * column names from FieldsName literals and pass Definition.TableName to the base constructor, and
 * each property is a typed view over its TableAdapterField.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>Código que a SEFAZ de cada UF dá a um ajuste da apuração (linhas de AjusteApuracao).</summary>
    public class AjusteApuracaoUF : TableAdapter
    {
        /// <summary>
        /// These are plain string literals, not nameof as in other adapters, so renaming a property
        /// does not rename its column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string AjusteApuracaoID = "AjusteApuracaoID";
            public static readonly string UF = "UF";
            public static readonly string Sefaz = "Sefaz";
            public static readonly string SefazID = "SefazID";
            public static readonly string Gia = "Gia";
        }

        public struct Definition
        {
            public static readonly string TableName = "AjusteApuracaoUF";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Nº", DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Stored as text with 10 after its label, so ids passed to GetByAjusteApuracao are text
        /// values; "01" and "1" are different strings.
        /// </summary>
        private readonly TableAdapterField m_AjusteApuracaoID = new TableAdapterField(FieldsName.AjusteApuracaoID, "Ajuste da Apuração", 10);
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, "UF", 2);
        private readonly TableAdapterField m_Sefaz = new TableAdapterField(FieldsName.Sefaz, "Código Sefaz", 10);
        private readonly TableAdapterField m_SefazID = new TableAdapterField(FieldsName.SefazID, "Código da Obrigação", 10);
        private readonly TableAdapterField m_Gia = new TableAdapterField(FieldsName.Gia, "Código da GIA", 10);

        public AjusteApuracaoUF() : base(Definition.TableName) { }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public string AjusteApuracaoID { get { return m_AjusteApuracaoID.GetString(); } set { m_AjusteApuracaoID.Value = value; } }
        public string UF { get { return m_UF.GetString(); } set { m_UF.Value = value; } }
        public string Sefaz { get { return m_Sefaz.GetString(); } set { m_Sefaz.Value = value; } }
        public string SefazID { get { return m_SefazID.GetString(); } set { m_SefazID.Value = value; } }
        public string Gia { get { return m_Gia.GetString(); } set { m_Gia.Value = value; } }

        /// <summary>As linhas de um ajuste da apuração.</summary>
        public List<AjusteApuracaoUF> GetByAjusteApuracao(string ajusteApuracaoId)
        {
            var query = new TableQuery(this, true);
            // The only filter is on AjusteApuracaoID with the given value. No UF filter is added,
            // so the rows for every state of that adjustment come back together.
            query.Where.Add(new QueryParam(m_AjusteApuracaoID, ajusteApuracaoId));
            // FillCollection turns the query result into AjusteApuracaoUF instances, and callers
            // pick a state from that list by UF.
            return FillCollection<AjusteApuracaoUF>(query);
        }
    }

    /// <summary>Tabela de ajustes da apuração do IPI (SFDIPI): o código e a natureza, D débito ou C crédito (registro E530).</summary>
    public class AjusteApuracaoSFDIPI : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string Natureza = "Natureza";
        }

        public struct Definition
        {
            public static readonly string TableName = "AjusteApuracaoSFDIPI";
        }

        /// <summary>
        /// ID here is a DbType.String field passing 10 and "", where the integer ID of
        /// AjusteApuracaoUF passes 11 and 0.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Código", DbType.String, 10, "", true, false);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, "Descrição", 255);
        /// <summary>
        /// Natureza is one character wide, and nothing in its setter limits which letters it
        /// accepts.
        /// </summary>
        private readonly TableAdapterField m_Natureza = new TableAdapterField(FieldsName.Natureza, "Natureza", 1);

        public AjusteApuracaoSFDIPI() : base(Definition.TableName) { }

        public string ID { get { return m_ID.GetString(); } set { m_ID.Value = value; } }
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public string Natureza { get { return m_Natureza.GetString(); } set { m_Natureza.Value = value; } }
    }
}
