/*
 * Writes one C405 line per Z reduction of the ECF equipment found first in the parent key,
 * selecting reductions whose EquipamentoId equals the equipment's Codigo. For each reduction,
 * SetReducao copies its six values into the shared fields and AppendLine emits them. The reduction
 * is then passed as the key to the child records, whose lines follow it.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC405 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoData _dataMovimento = new NumericoData("DT_DOC", isMandatory: true);
        private readonly Numerico _contadorReinicioOperacao = new Numerico("CRO", 3, isMandatory: true);
        private readonly Numerico _contadorReducaoZ = new Numerico("CRZ", 6, isMandatory: true);
        private readonly Numerico _numeroCooFinal = new Numerico("NUM_COO_FIN", 6, isMandatory: true);
        private readonly Numerico _granTotalFim = new Numerico("GT_FIN", 19, isMandatory: true, scale: 2);
        private readonly Numerico _vendaTotalBruta = new Numerico("VL_BRT", 19, isMandatory: true, scale: 2);

        public RegistroC405(IContribStore storeContrib)
            : base("C405")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataMovimento);
            AddField(_contadorReinicioOperacao);
            AddField(_contadorReducaoZ);
            AddField(_numeroCooFinal);
            AddField(_granTotalFim);
            AddField(_vendaTotalBruta);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var equipamentoEcf = chaveRegistroSuperior.PrimeiroEquipamentoEcf();

            // If the equipment has no reductions, neither this record nor its children write
            // anything for it.
            foreach (var reducaoZ in _storeContrib.ReducoesZ.Where(c => c.EquipamentoId == equipamentoEcf.Codigo))
            {
                SetReducao(reducaoZ);
                AppendLine(stringBuilder);

                foreach (var registro in Registros)
                    registro.Append(stringBuilder, reducaoZ);
            }
        }

        /// <summary>
        /// Must run before AppendLine, because the field objects keep the last values assigned to
        /// them. CRO is filled from CooReinicio, and the other fields map one-to-one to the
        /// reduction's counters and totals.
        /// </summary>
        private void SetReducao(ReducaoZ reducaoZ)
        {
            _dataMovimento.Value = reducaoZ.DataEmissao;
            _contadorReinicioOperacao.Value = reducaoZ.CooReinicio;
            _contadorReducaoZ.Value = reducaoZ.ContadorReducao;
            _numeroCooFinal.Value = reducaoZ.CooFinal;
            _granTotalFim.Value = reducaoZ.GranTotalFinal;
            _vendaTotalBruta.Value = reducaoZ.VendaBruta;
        }
    }
}
