/*
 * Writes the G020 line from the store's guide indicator and period dates, then passes the store's
 * movement list to the child records in RegistroFilhos.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG020 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indConteudo = new Numerico("IND_GEF", 1, true, false, 0);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        public RegistroG020(IStoreSef storeSef) : base("G020")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indConteudo);
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _storeSef.Movimentos;

            // IND_GEF takes the store's GuiaInformacoesEconomicoFiscaisEnum value directly.
            _indConteudo.Value = _storeSef.GuiaInformacoesEconomicoFiscaisEnum;
            // Unlike F020, DT_INI here is always the period start, whatever the file content.
            _dataInicial.Value = _storeSef.DataInicio;
            _dataFinal.Value = _storeSef.DataFinal;

            // The parent line goes out before any child lines.
            AppendLine(stringBuilder);

            RegistroFilhos.Append(stringBuilder, movimentos);
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos
        {
            get; set;
        }
    }
}
