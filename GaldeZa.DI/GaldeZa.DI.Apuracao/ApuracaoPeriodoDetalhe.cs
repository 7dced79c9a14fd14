/*
 * Maps one row of the ApuracaoPeriodoDetalhe table onto typed properties, with each property
 * reading and writing its own TableAdapterField. The constructor hooks the base adapter's events
 * so that the child ApuracaoPeriodoDetalheUf rows in UfsList move with the parent. After a select,
 * the children are reloaded by this record's Id. After an add or update, each child is stamped
 * with that Id and passed to SaveLines. After a remove, the children are marked for removal and
 * saved. Before any add or update, a missing period id aborts the save. The class also offers
 * fixed code lists for obligation codes and process origin, and a lookup of detail rows by period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;
using GaldeZa.DI.Maintenance;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao
{
    public class ApuracaoPeriodoDetalhe : TableAdapter
    {


        public struct Definition
        {
            public static readonly string TableName = "ApuracaoPeriodoDetalhe";
        }

        /// <summary>
        /// Physical column names. Queries and filters, here and in ApuracaoPeriodoDetalheUf, refer
        /// to columns through these constants rather than literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoApuracaoId = "PeriodoApuracaoId";
            public static readonly string CodigoObrigacao = "CodigoObrigacao";
            public static readonly string DataVencimentoObrigacao = "DataVencimentoObrigacao";
            public static readonly string ValorRecolher = "ValorRecolher";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string Complemento = "Complemento";
            public static readonly string UF = "UF";
            public static readonly string IndApuracaoICMSId = "IndApuracaoICMSId";
            public static readonly string Origem = "Origem";
            public static readonly string IndApuracaoICMSDesc = "IndApuracaoICMSDesc";
            public static readonly string DocumentoTributario = "DocumentoTributario";
            public static readonly string ReciboEntregaFDFiscal = "ReciboEntregaFDFiscal";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string OrigemProcesso = "OrigemProcesso";
            public static readonly string DescricaoProcesso = "DescricaoProcesso";
        }

        /// <summary>
        /// Display labels paired with each column. IndApuracaoICMSDesc and DocumentoTributario
        /// reuse the raw column name as their label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PeriodoApuracaoId = "Período de Apuração";
            public static readonly string CodigoObrigacao = "Código da Obrigação";
            public static readonly string DataVencimentoObrigacao = "Data de Vencimento da Obrigação";
            public static readonly string ValorRecolher = "Valor a Recolher";
            public static readonly string CodigoReceita = "Código da Receita";
            public static readonly string Complemento = "Complemento";
            public static readonly string UF = "UF";
            public static readonly string IndApuracaoICMSId = "Indicador Apuração ICMS";
            public static readonly string Origem = "Origem";
            public static readonly string IndApuracaoICMSDesc = "IndApuracaoICMSDesc";
            public static readonly string DocumentoTributario = "DocumentoTributario";
            public static readonly string ReciboEntregaFDFiscal = "Recibo Entrega FD Fiscal";
            public static readonly string NumeroProcesso = "Numero do Processo";
            public static readonly string OrigemProcesso = "Origem do Processo";
            public static readonly string DescricaoProcesso = "Descricao do Processo";

        }

        /// <summary>
        /// The numeric argument given to the text fields lines up with the data they hold: 3 for
        /// the three-digit obligation codes below, 2 for UF, and 1 for the single-character
        /// OrigemProcesso keys.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true , true);
        TableAdapterField m_PeriodoApuracaoId = new TableAdapterField(FieldsName.PeriodoApuracaoId, FieldsDescription.PeriodoApuracaoId, System.Data.DbType.Int32);
        TableAdapterField m_CodigoObrigacao = new TableAdapterField(FieldsName.CodigoObrigacao, FieldsDescription.CodigoObrigacao, 3);
        TableAdapterField m_DataVencimentoObrigacao = new TableAdapterField(FieldsName.DataVencimentoObrigacao, FieldsDescription.DataVencimentoObrigacao, System.Data.DbType.DateTime);
        TableAdapterField m_ValorRecolher = new TableAdapterField(FieldsName.ValorRecolher, FieldsDescription.ValorRecolher, System.Data.DbType.Decimal, 19, 2);
        TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 30);
        TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        TableAdapterField m_IndApuracaoICMSId = new TableAdapterField(FieldsName.IndApuracaoICMSId, FieldsDescription.IndApuracaoICMSId, System.Data.DbType.Int32);
        TableAdapterField m_Origem = new TableAdapterField(FieldsName.Origem, FieldsDescription.Origem, System.Data.DbType.Int32);
        TableAdapterField m_IndApuracaoICMSDesc = new TableAdapterField(FieldsName.IndApuracaoICMSDesc, FieldsDescription.IndApuracaoICMSDesc, 100);
        TableAdapterField m_DocumentoTributario = new TableAdapterField(FieldsName.DocumentoTributario, FieldsDescription.DocumentoTributario, 20);
        TableAdapterField m_ReciboEntregaFDFiscal = new TableAdapterField(FieldsName.ReciboEntregaFDFiscal, FieldsDescription.ReciboEntregaFDFiscal, 150);
        TableAdapterField m_NumeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 200);
        TableAdapterField m_OrigemProcesso = new TableAdapterField(FieldsName.OrigemProcesso, FieldsDescription.OrigemProcesso, 1);
        TableAdapterField m_DescricaoProcesso = new TableAdapterField(FieldsName.DescricaoProcesso, FieldsDescription.DescricaoProcesso, 200);

        /// <summary>
        /// UfsList starts empty, so the after-save and after-remove handlers can run on a record
        /// that was never selected. The same handler serves both add and update, so the rules hold
        /// on every write.
        /// </summary>
        public ApuracaoPeriodoDetalhe() : base(Definition.TableName, false)
        {
            UfsList = new List<ApuracaoPeriodoDetalheUf>();


            OnAfterRemove += ApuracaoPeriodo_OnAfterRemove;
            OnAfterSelect += ApuracaoPeriodo_OnAfterSelect;
            OnAfterAdd += ApuracaoPeriodo_OnAfterSave;
            OnAfterUpdate += ApuracaoPeriodo_OnAfterSave;
            OnBeforeAdd += ApuracaoPeriodo_OnBeforeSave;
            OnBeforeUpdate += ApuracaoPeriodo_OnBeforeSave;
        }

        /// <summary>
        /// Runs before both add and update. A period id of 0, which is also what an unset Int32
        /// field returns here, throws. The exception leaves the event call, so the write does not
        /// go ahead without a period.
        /// </summary>
        private void ApuracaoPeriodo_OnBeforeSave(object Sender, TableAdapterEventArgs e)
        {
            if (this.PeriodoApuracaoId.Equals(0))
            {
                throw new Exception("Favor Selecionar o Período de Apuração.");
            }
        }

        /// <summary>
        /// Runs after the save, not before it, so every child takes the Id this record holds once
        /// it has been written. An empty UfsList passes through with nothing stamped.
        /// </summary>
        private void ApuracaoPeriodo_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            UfsList.ForEach(c =>
            {
                c.ApuracaoPeriodoDetalheId = Id;
            });
            SaveLines(UfsList);
        }

        private void ApuracaoPeriodo_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            FillLines();
        }

        /// <summary>
        /// Replaces UfsList with the rows whose ApuracaoPeriodoDetalheId equals this.Id. Any
        /// unsaved edits in the previous list are dropped. If Id is 0, the filter uses 0 as well.
        /// </summary>
        public void FillLines()
        {
            UfsList = DBGaldeZa.GetAll<ApuracaoPeriodoDetalheUf>(
                                     new KeyValuePair<string, object>((ApuracaoPeriodoDetalheUf.FieldsName.ApuracaoPeriodoDetalheId), this.Id));
        }

        /// <summary>
        /// Every child is marked with eState.Remove before SaveLines runs, so the per-UF rows
        /// follow their parent out rather than being left pointing at a removed Id.
        /// </summary>
        private void ApuracaoPeriodo_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            UfsList.SetState(eState.Remove);
            SaveLines(UfsList);
        }

        /// <summary>
        /// Chains to this() first so that UfsList and the event hooks exist before CopyBy fills the
        /// fields.
        /// </summary>
        public ApuracaoPeriodoDetalhe(ApuracaoPeriodoDetalhe pApuracaoPeriodoDetalhe) : this() { CopyBy(pApuracaoPeriodoDetalhe); }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int PeriodoApuracaoId
        {
            get { return m_PeriodoApuracaoId.GetInt32(); }
            set { m_PeriodoApuracaoId.Value = value; }
        }

        public string CodigoObrigacao
        {
            get { return m_CodigoObrigacao.GetString(); }
            set { m_CodigoObrigacao.Value = value; }
        }

        public DateTime DataVencimentoObrigacao
        {
            get { return m_DataVencimentoObrigacao.GetDateTime(); }
            set { m_DataVencimentoObrigacao.Value = value; }
        }

        public decimal ValorRecolher
        {
            get { return m_ValorRecolher.GetDecimal(); }
            set { m_ValorRecolher.Value = value; }
        }

        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }

        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public int IndApuracaoICMSId
        {
            get { return m_IndApuracaoICMSId.GetInt32(); }
            set { m_IndApuracaoICMSId.Value = value; }
        }

        /// <summary>
        /// Integer view of the Origem column. The property name differs from the column name, which
        /// is still FieldsName.Origem.
        /// </summary>
        public int OrigemID
        {
            get { return m_Origem.GetInt32(); }
            set { m_Origem.Value = value; }
        }

        /// <summary>
        /// Enum view over the same column as OrigemID. The getter casts whatever integer is stored,
        /// so a value with no matching OrigemStatusEnum member still comes back as that number.
        /// </summary>
        public OrigemStatusEnum Origem
        {
            get { return (OrigemStatusEnum)OrigemID; }
            set { OrigemID = value.To<int>(); }
        }

        public string IndApuracaoICMSDesc
        {
            get { return m_IndApuracaoICMSDesc.GetString(); }
            set { m_IndApuracaoICMSDesc.Value = value; }
        }

        public string DocumentoTributario
        {
            get { return m_DocumentoTributario.GetString(); }
            set { m_DocumentoTributario.Value = value; }
        }

        public string ReciboEntregaFDFiscal
        {
            get { return m_ReciboEntregaFDFiscal.GetString(); }
            set { m_ReciboEntregaFDFiscal.Value = value; }
        }

        public string NumeroProcesso
        {
            get { return m_NumeroProcesso.GetString(); }
            set { m_NumeroProcesso.Value = value; }
        }

        public string OrigemProcesso
        {
            get { return m_OrigemProcesso.GetString(); }
            set { m_OrigemProcesso.Value = value; }
        }

        public string DescricaoProcesso
        {
            get { return m_DescricaoProcesso.GetString(); }
            set { m_DescricaoProcesso.Value = value; }
        }
        /// <summary>
        /// Child rows for this detail. The select, save and remove handlers above keep this list in
        /// step with the database.
        /// </summary>
        public List<ApuracaoPeriodoDetalheUf> UfsList { get; set; }
        public List<ApuracaoPeriodoDetalhe> ApuracaoPeriodoDetalheList { get; set; }
        /// <summary>
        /// Builds a new dictionary on each call, so callers may change the result freely. Keys are
        /// strings typed as object, so a lookup must use "000" rather than the number 0. "006" and
        /// "999" appear in both this list and the ST list below.
        /// </summary>
        public Dictionary<object, string> GetTiposCodigoObrigacaoIcms() => new Dictionary<object, string>()
        {
            {"000","ICMS a recolher"},
            {"003","Antecipação do diferencial de alíquotas do ICMS"},
            {"004","Antecipação do ICMS da importação"},
            {"005","Antecipação tributária"},
            {"006","ICMS resultante da alíquota adicional dos itens incluídos no Fundo de Combate à Pobreza (FUNCEP)"},
            {"020","ICMS Diferença de Alíquota referente à EC 87/2015"},
            {"090","Outras obrigações do ICMS"},
            {"999","ICMS da substituição tributária pelas saídas para outro Estado"}
        };

        /// <summary>
        /// The ST variant of the obligation codes, with the same object-typed string keys and a
        /// fresh instance on each call.
        /// </summary>
        public Dictionary<object, string> GetTiposCodigoObrigacaoIcmsSt() => new Dictionary<object, string>()
        {
            {"001","ICMS da substituição tributária pelas entradas"},
            {"002","ICMS da substituição tributária pelas saídas para o Estado"},
            {"006","ICMS resultante da alíquota adicional dos itens incluídos no Fundo de Combate à Pobreza"},
            {"999","ICMS da substituição tributária pelas saídas para outro Estado"}
        };

        /// <summary>
        /// The string.Empty key stands for the NENHUM entry, so a record with an empty
        /// OrigemProcesso still finds a label. The other keys are single characters, in line with
        /// the width given to that field.
        /// </summary>
        public Dictionary<object, string> GetOrigemProcesso() => new Dictionary<object, string>()
        {
            { string.Empty,"NENHUM"},
            { "0","SEFAZ"},
            { "1","Justiça Federal"},
            { "2","Justiça Estadual"},
            { "9","Outros"}
        };

        /// <summary>
        /// Does not use this instance's field values; it returns every detail row whose
        /// PeriodoApuracaoId equals pPeriodo. For example, pPeriodo 5 yields all details of period
        /// 5, each loaded through its own select.
        /// </summary>
        public List<ApuracaoPeriodoDetalhe> GetByPeriodoDetalhes(int pPeriodo) =>
            DBGaldeZa.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(FieldsName.PeriodoApuracaoId, pPeriodo));
    }
}
