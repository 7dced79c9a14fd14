/*
 * Writes one C405 line per Z reduction of a given ECF equipment, taken from the shared store.
 * After each line, it passes that reduction to every child record so their lines follow it. The
 * parent supplies the equipment through the equipment overload, which stores it before the
 * override filters by its code.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC405 : Registro, IRegistroEquipamentoEcf
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set by the equipment overload on each parent iteration; the override reads its Codigo,
        /// so it must be set first.
        /// </summary>
        private EquipamentoEcf _equipamentoEcf;
        /// <summary>
        /// Child writers that receive one reduction at a time, in list order.
        /// </summary>
        private readonly List<IRegistroReducaoZ> _registroReducoes;

        private readonly NumericoData _dataMovimento = new NumericoData("DT_DOC", true);
        private readonly Numerico _contadorReinicioOperacao = new Numerico("CRO", 3, true, false, 0);
        private readonly Numerico _contadorReducaoZ = new Numerico("CRZ", 6, true, false, 0);
        private readonly Numerico _numeroCooFinal = new Numerico("NUM_COO_FIN", 6, true, false, 0);
        private readonly Numerico _granTotalFim = new Numerico("GT_FIN", 19, true, false, 2);
        private readonly Numerico _vendaTotalBruta = new Numerico("VL_BRT", 19, true, false, 2);

        public RegistroC405(IContribStore storeContrib, List<IRegistroReducaoZ> registroReducoes) : base("C405")
        {
            _registroReducoes = registroReducoes;
            _storeContrib = storeContrib;

            AddRecords(_registroReducoes.ToList<IRegistro>());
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
            // Keeps only reductions whose EquipamentoId equals the current equipment's Codigo, so
            // each equipment lists only its own reductions.
            foreach (var reducaoZ in _storeContrib.ReducoesZ
                .Where(c => c.EquipamentoId == _equipamentoEcf.Codigo))
            {
                SetReducao(reducaoZ);
                AppendLine(stringBuilder);

                // Nested here so the child lines for a reduction come right after that reduction's
                // C405 line.
                foreach (var registroReducaoZ in _registroReducoes)
                {
                    registroReducaoZ.Append(stringBuilder, reducaoZ);
                }
            }
        }

        /// <summary>
        /// Fills all six fields from one reduction, overwriting the values of the previous line.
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

        public void Append(IStringBuilder stringBuilder, EquipamentoEcf equipamentoEcf)
        {
            // Called once per equipment by the parent, replacing the equipment used by the
            // previous call.
            _equipamentoEcf = equipamentoEcf;
            Append(stringBuilder);
        }
    }
}
