using System.Collections.Generic;
using System.Data;
using GaldeZa.DI;
using Obberel.DI;

namespace GaldeZa.Dominio.Apuracao.AjusteApuracaoRelatorio
{
    /// <summary>Uma linha do demonstrativo de um ajuste da apuração (crédito, débito, saldo apurado).</summary>
    public class CamposRelatorioAjusteApuracao
    {
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>O demonstrativo que o encerramento guarda de um ajuste calculado (FCP, FECOP) do período de apuração.</summary>
    public class RelatorioAjusteApuracao
    {
        public int EntidadeId { get; set; }
        public int ApuracaoId { get; set; }
        public int TipoImposto { get; set; }
        public string NomeCategoria { get; set; }
        /// <summary>
        /// Starts empty so Salvar can loop over it without a null check; an empty list saves no
        /// rows.
        /// </summary>
        public List<CamposRelatorioAjusteApuracao> Campos { get; set; } = new List<CamposRelatorioAjusteApuracao>();
    }

    public interface ITodosOsRelatoriosAjusteApuracao
    {
        void Salvar(RelatorioAjusteApuracao relatorio);

        /// <summary>Remove os demonstrativos do período de apuração do imposto da entidade (quando o período é reaberto).</summary>
        void RemoverPor(int entidadeId, int apuracaoId, int tipoImposto);
    }

    /// <summary>Os demonstrativos gravados na tabela RelatorioAjusteApuracao, uma linha por campo.</summary>
    public class TodosOsRelatoriosAjusteApuracao : ITodosOsRelatoriosAjusteApuracao
    {
        /// <summary>
        /// Salvar only adds rows and never removes earlier ones, so saving the same report twice
        /// stores its lines twice. To replace a report, call RemoverPor with the same entity,
        /// period and tax first.
        /// </summary>
        public void Salvar(RelatorioAjusteApuracao relatorio)
        {
            using (var transacao = TransManager.GetTrans("default", true))
            {
                foreach (var campo in relatorio.Campos)
                {
                    // Each line is a new adapter from DBTaxOne.CreateObject, carrying the header
                    // fields plus one description and value.
                    var linha = DBTaxOne.CreateObject<RelatorioAjusteApuracaoLinha>();
                    linha.EntidadeId = relatorio.EntidadeId;
                    linha.ApuracaoId = relatorio.ApuracaoId;
                    linha.TipoImposto = relatorio.TipoImposto;
                    linha.NomeCategoria = relatorio.NomeCategoria;
                    linha.Descricao = campo.Descricao;
                    linha.Valor = campo.Valor;
                    linha.Add();
                }
                // Reached only after every Add has returned, so an exception in the loop skips
                // Complete. With no Campos, the transaction is still completed with nothing added.
                transacao.Complete();
            }
        }

        public void RemoverPor(int entidadeId, int apuracaoId, int tipoImposto)
        {
            using (var transacao = TransManager.GetTrans("default", true))
            {
                // Matches on entity, period and tax only. NomeCategoria is not a filter, so every
                // category's report saved for that period and tax, for example both an FCP and a
                // FECOP report, is removed together.
                var linhas = DBTaxOne.GetAll<RelatorioAjusteApuracaoLinha>(
                    new KeyValuePair<string, object>(RelatorioAjusteApuracaoLinha.FieldsName.EntidadeId, entidadeId),
                    new KeyValuePair<string, object>(RelatorioAjusteApuracaoLinha.FieldsName.ApuracaoId, apuracaoId),
                    new KeyValuePair<string, object>(RelatorioAjusteApuracaoLinha.FieldsName.TipoImposto, tipoImposto));
                // Rows are removed one at a time inside the same transaction.
                foreach (var linha in linhas)
                    linha.Remove();
                transacao.Complete();
            }
        }
    }

    /// <summary>Tabela dos demonstrativos dos ajustes da apuração.</summary>
    public class RelatorioAjusteApuracaoLinha : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RelatorioAjusteApuracao";
        }

        /// <summary>
        /// Column names used both by the field declarations and by RemoverPor's filter pairs.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string ApuracaoId = nameof(ApuracaoId);
            public static readonly string TipoImposto = nameof(TipoImposto);
            public static readonly string NomeCategoria = nameof(NomeCategoria);
            public static readonly string Descricao = nameof(Descricao);
            public static readonly string Valor = nameof(Valor);
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "Nº", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_ApuracaoId = new TableAdapterField(FieldsName.ApuracaoId, "Período de Apuração", DbType.Int32);
        private readonly TableAdapterField m_TipoImposto = new TableAdapterField(FieldsName.TipoImposto, "Imposto", DbType.Int32);
        private readonly TableAdapterField m_NomeCategoria = new TableAdapterField(FieldsName.NomeCategoria, "Categoria", 100);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, "Descrição", 200);
        /// <summary>
        /// Text columns are limited to 100 characters for the category and 200 for the description.
        /// </summary>
        private readonly TableAdapterField m_Valor = new TableAdapterField(FieldsName.Valor, "Valor", DbType.Decimal, 19, 2);

        public RelatorioAjusteApuracaoLinha() : base(Definition.TableName)
        {
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public int ApuracaoId { get { return m_ApuracaoId.GetInt32(); } set { m_ApuracaoId.Value = value; } }
        public int TipoImposto { get { return m_TipoImposto.GetInt32(); } set { m_TipoImposto.Value = value; } }
        public string NomeCategoria { get { return m_NomeCategoria.GetString(); } set { m_NomeCategoria.Value = value; } }
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public decimal Valor { get { return m_Valor.GetDecimal(); } set { m_Valor.Value = value; } }
    }
}
