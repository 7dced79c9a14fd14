/*
 * Writes the 1926 obligation lines for one summary period, one line per detail entry that
 * SomenteMovimentoDoRegistro_1926 keeps from the store's detail list. Each line carries the
 * entry's obligation code, amount to pay, due date and revenue code, plus a reference month taken
 * from the store's start date. The params overload of Append writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Utils;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1926 : Registro, IRegistroFilho
    {
        private readonly Alpha _codigoObrigacao = new Alpha("COD_OR", 3);
        private readonly Numerico _valorObrigacao = new Numerico("VL_OR", 18, false, false, 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO");
        /// <summary>
        /// COD_REC is declared without a length, unlike the other text fields.
        /// </summary>
        private readonly Alpha _codigoReceita = new Alpha("COD_REC");
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15);
        private readonly Alpha _indicadorProcesso = new Alpha("IND_PROC", 1);
        private readonly Alpha _descricaoResumida = new Alpha("PROC", 255);
        private readonly Alpha _descricaoCompl = new Alpha("TXT_COMPL", 255);
        private readonly NumericoPeriodo _mesReferencia = new NumericoPeriodo("MES_REF");


        private readonly IFiscalStore _fiscalStore;

        public Registro1926(IFiscalStore fiscalStore) : base("1926")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoObrigacao);
            AddField(_valorObrigacao);
            AddField(_dataVencimento);
            AddField(_codigoReceita);
            AddField(_numeroProcesso);
            AddField(_indicadorProcesso);
            AddField(_descricaoResumida);
            AddField(_descricaoCompl);
            AddField(_mesReferencia);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            List<ApuracaoPeriodoDetalhe> apuracaoDetalhesOr = _fiscalStore.ResumoApuracaoSubApuracaoDetalhe;

            // The fields are reused for each entry, so each iteration overwrites the previous
            // entry's values before AppendLine.
            foreach (ApuracaoPeriodoDetalhe item in apuracaoDetalhesOr.SomenteMovimentoDoRegistro_1926((ApuracaoPeriodoResumo)registros.FirstOrDefault()))
            {
                _codigoObrigacao.Value = item.CodigoObrigacao;
                _valorObrigacao.Value = item.ValorRecolher;
                _dataVencimento.Value = item.DataVencimentoObrigacao;
                _codigoReceita.Value = item.CodigoReceita;
                // MES_REF comes from the store's DataInicio rather than from the entry, so every
                // line in a run gets the same reference month.
                _mesReferencia.Value = _fiscalStore.DataInicio;
                AppendLine(stringBuilder);
            }
        }
    }
}
