/*
 * Builds the F020 line from the period and movement data held in the store and writes it, then
 * passes the same movement list to the child records assigned to RegistroFilhos.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.TabelaExternas;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF020 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indConteudo = new Numerico("IND_RV", 1, true, false, 0);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _numeroCredenciamento = new Alpha("CRED", 5, false, false);
        private readonly Alpha _siglaEstado = new Alpha("UF_GR", 5, false, false);

        public RegistroF020(IStoreSef storeSef) : base("F020")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indConteudo);
            AddField(_dataInicial);
            AddField(_dataFinal);
            AddField(_numeroCredenciamento);
            AddField(_siglaEstado);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _storeSef.Movimentos;
            // IND_RV is 1 when the store's movement list is null and 0 otherwise, so an empty but
            // present list still gives 0.
            _indConteudo.Value = (short)(movimentos == null ? 1 : 0);
            // For a ControlesFiscais file DT_INI is the period start; for any other content DT_INI
            // repeats DataFinal, so both dates match.
            _dataInicial.Value = _storeSef.ConteudoArquivo == ConteudoArquivoSefEnum.ControlesFiscais ? _storeSef.DataInicio : _storeSef.DataFinal;
            _dataFinal.Value = _storeSef.DataFinal;

            // CRED and UF_GR get the same fixed values on every call.
            _numeroCredenciamento.Value = "00000";
            _siglaEstado.Value = "PE";

            // The parent line is written before the children so that their lines follow it.
            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimentos);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos
        {
            get; set;
        }
    }
}
