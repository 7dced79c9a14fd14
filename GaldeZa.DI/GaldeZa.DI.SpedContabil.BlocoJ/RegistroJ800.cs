/*
 * Writes one J800 line for each explanatory-note document that belongs to the store's current SPED
 * parameter and whose parent period lies inside the range given by SetPeriodos. Each document's
 * stored archive is decoded as UTF-8 and placed in ARQ_RTF, and documents that decode to empty
 * text are skipped. The constructor fixes the field layout from the store's DataFinal. SetPeriodos
 * only affects which documents are selected, and it must be called before Append.
 */
using System;
using GaldeZa.DI.Archives;
using System.Linq;
using System.Text;
using GaldeZa.DI.SpedContabil; 
using GaldeZa.DI.SpedContabil.DemonstracaoDeResultado;
using GaldeZa.DI.Sped;
using GaldeZa.DI;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    /// <summary>
    /// NOTA EXPLICATIVA - Outras Informações 
    /// </summary>
    public class RegistroJ800 : Sped.Registro
    {
        public DateTime DataInicial { get; private set; }
        public DateTime DataFinal { get; private set; }

        private readonly Sped.Campos.NumericoCodigoIdentificacao TIPO_DOC = new Sped.Campos.NumericoCodigoIdentificacao("TIPO_DOC", 3, true);
        private readonly Sped.Campos.Alpha DESC_RTF = new Sped.Campos.Alpha("DESC_RTF", 255, false, false, null);
        private readonly Sped.Campos.Alpha HASH_RTF = new Sped.Campos.Alpha("HASH_RTF", 255, false, false, null);
        private readonly Sped.Campos.AlphaTamanhoIndefinido ARQ_RTF = new Sped.Campos.AlphaTamanhoIndefinido("ARQ_RTF", false, false, null);
        private readonly Sped.Campos.Alpha IND_FIM_RTF = new Sped.Campos.Alpha("IND_FIM_RTF", 7, false, false, "J800FIM");
        private IContabilStore contabilStore;

        public RegistroJ800(IContabilStore contabilStore)
            : base("J800")
        {
            this.contabilStore = contabilStore;

            // AddFields reads contabilStore.DataFinal, so it must run after the store is assigned.
            AddFields();

        }     
        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametro = contabilStore.ParametroSpedContabil;
           
            var outrasInformacoes = from outrasInf in contabilStore.DemonstracaoDeResultadosOutrasInformacoes
                                    where
                                        outrasInf.ParametroEcdId == parametro.ID
                                        && DentroDoPeriodo(outrasInf)
                                    select outrasInf;

            // ToList runs the query once, before any archive is loaded.
            foreach (var outrasInformacao in outrasInformacoes.ToList())
            {
                var arquivo = DBGaldeZa.GetByKey<Archive>(outrasInformacao.ArquivoRtfId);
                var text = Encoding.UTF8.GetString(arquivo.File.ToArray());
                // An empty archive produces no line at all, rather than a line with an empty
                // ARQ_RTF.
                if (string.IsNullOrEmpty(text) == true)
                    continue;

                TIPO_DOC.Value = outrasInformacao.TipoDocumento;
                DESC_RTF.Value = outrasInformacao.Descricao;
                HASH_RTF.Value = String.Empty;
                ARQ_RTF.Value = text;
                IND_FIM_RTF.Value = "J800FIM";
                AppendLine(stringBuilder);
            }
        }

        private bool DentroDoPeriodo(DemonstracaoDeResultadosOutraInformacao outrasInf)
        {
            var periodo = outrasInf.ObterPeriodoPai;
            // The parent period must fit wholly inside the range, so one that ends even a day
            // after DataFinal or starts a day before DataInicial is rejected.
            if (periodo.DataInicial < this.DataInicial || periodo.DataFinal > this.DataFinal)
                return false;

            return true;
        }

        private void AddFields()
        {
            // When DataFinal is on or after the cutoff, TIPO_DOC, DESC_RTF and HASH_RTF are
            // registered ahead of ARQ_RTF. Otherwise only the file text and the end marker are
            // registered.
            if (contabilStore.DataFinal >= new DateTime(2016, 1, 1))
            {
                AddField(TIPO_DOC);
                AddField(DESC_RTF);
                AddField(HASH_RTF);
            }
            AddField(ARQ_RTF);
            AddField(IND_FIM_RTF);
        }

        public void SetPeriodos(DateTime dataInicial, DateTime dataFinal)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;
        }
    }
}
