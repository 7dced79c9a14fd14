/*
 * Writes the DAI header record 00 with the declarant's identification and reference period. It
 * then lets each movement record in the supplied list append its own lines after the header. The
 * values are read from the IDaiStore only when Append runs, so the store must already be loaded.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dimob;
using GaldeZa.DI.Sped;
using GaldeZa.DI.DAI.GeracaoDeArquivo.Campos;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    class DaiHeader : RegistrosDai
    {
        #region Field

        private IDaiStore _daiStore;
        private List<IRegistrosMovimentoDai> _registrosMovimentoDai;
        private readonly NumericoDaiSp _indPfPj = new NumericoDaiSp("IND_PF_PJ", 1);
        private readonly AlfaDaiSp _cpfCnpj = new AlfaDaiSp("CPF_CNPJ", 14);
        private readonly AlfaDaiSp _razaoSocial = new AlfaDaiSp("RAZAO_SOCIAL", 100);
        private readonly NumericoDaiSp _matrizFilial = new NumericoDaiSp("MATRIZ_FILIAL", 1);
        private readonly NumericoDaiSp _ano = new NumericoDaiSp("ANO", 4);
        private readonly NumericoDaiSp _mes = new NumericoDaiSp("MES", 2);
        #endregion
        #region Construcotr

        public DaiHeader(
            IDaiStore daiStore,
            List<IRegistrosMovimentoDai> registrosMovimentoDai)
            : base("00")
        {
            _daiStore = daiStore;
            _registrosMovimentoDai = registrosMovimentoDai;
            // Fields are rendered in the order they are added here, so this sequence sets the
            // column layout of the 00 line.
            AddField(_indPfPj);
            AddField(_cpfCnpj);
            AddField(_razaoSocial);
            AddField(_matrizFilial);
            AddField(_ano);
            AddField(_mes);
        }

        #endregion
        public override void Append(IStringBuilder stringBuilder, DaiSpDetalhe daiSpDetalhe = null)
        {
            _indPfPj.Value = _daiStore.IndPessoaJuridicaFisica;
            // CPF is used only when CNPJ is null; separators are stripped before the value is
            // padded to 14 characters.
            _cpfCnpj.Value = (_daiStore.Entidade.CNPJ ?? _daiStore.Entidade.CPF).RemoverCaracteresDoCpfCnpj();
            _razaoSocial.Value = _daiStore.Entidade.RazaoSocial;
            _matrizFilial.Value = _daiStore.IndMatrizFilial;
            // Year and month come from the period start date; for example, month 3 is written as
            // "03" in the two-digit field.
            _ano.Value = _daiStore.DaiSpCadastro.DataInicialDoPeriodo.Year;
            _mes.Value = _daiStore.DaiSpCadastro.DataInicialDoPeriodo.Month;

            AppendLine(stringBuilder);

            // Each movement record is called without a detail, so any record that needs one writes
            // nothing from here.
            foreach (var registroMovimentoDai in _registrosMovimentoDai)
            {
                registroMovimentoDai.Append(stringBuilder);
            }
        }
    }
}
