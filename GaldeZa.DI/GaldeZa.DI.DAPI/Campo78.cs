/*
 * Builds the DAPI line with identification code 07800 from the prior credit balance in the store's
 * ICMS-ST summaries. Only summaries whose UF equals the establishment's UF are counted. The
 * constructor registers five field objects. Append sums the matching balances, fills the fields
 * from IDapiStore and writes the line with AppendLine only when the sum is positive. The
 * movement-list overload throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class Campo78 : RegistroDapi, IRegistroMovimentoGia
    {
        private readonly IDapiStore _dapiStore;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", isMandatory: true, scale: 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", isMandatory: true);
        private readonly NumericoCodigoIdentificacaoGiaSp _registro = new NumericoCodigoIdentificacaoGiaSp("registro", 5, isMandatory: true);
        private readonly NumericoGiaSp _valorSaldoAnteriorSt = new NumericoGiaSp("valorSaldoAnteriorSt", 15, isMandatory: true, isFixed: true, scale: 2);

        public Campo78(IDapiStore dapiStore) : base("10")
        {
            this._dapiStore = dapiStore;
            this.AddFields();
        }

        /// <summary>
        /// Registers the fields once, in this order; Append only sets values on them.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_inscricaoEstadual);
            this.AddField(_anoMesDia);
            this.AddField(_diaInical);
            this.AddField(_registro);
            this.AddField(_valorSaldoAnteriorSt);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
          
            // The Where is deferred and runs when Sum enumerates it. Establishment UF is read for
            // each summary compared, so summaries for other states are skipped.
            var resumo = _dapiStore.ResumoApuracaoIcmsSt.Where(c => c.UF == _dapiStore.Estabelecimento.UF);

            var entidade = _dapiStore.Entidade;

            // Adds ValorSaldoCredorAnterior over the matching summaries; no match gives 0.
            // Example: 40.00 and 10.00 for the home UF give 50.00, and an entry for another UF is
            // ignored.
            decimal valor= resumo.Sum(c => c.ValorSaldoCredorAnterior);


            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;;
            _diaInical.Value = _dapiStore.DataInicio;
            // Five-digit code sized to the width of 5 of _registro.
            _registro.Value = "07800";
               _valorSaldoAnteriorSt.Value =  valor;

            // A zero or negative sum writes no line, although the field value was already set
            // above.
            if (valor > 0)
            {
                AppendLine(stringBuilder);
            }
        }



        /// <summary>
        /// Not supported for this record; every call throws.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}
