/*
 * Declares the "8590" record with fourteen numeric fields, G4_01 through G4_14, each built with
 * the same constructor arguments. It implements IRegistroMovimentoFilho through an Append overload
 * that receives a list of Movimento. The constructor registers the fields once, and their
 * registration order sets the column order of the line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8590 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// All fourteen fields share one Numerico signature, so a change to the width or to the
        /// trailing argument must be repeated on each line to keep the columns alike.
        /// </summary>
        private readonly Numerico _percentualIncentivoEntradas = new Numerico("G4_01", 1, false, false, 2);
        private readonly Numerico _entradasNaoIncentivadaItemIncentivado = new Numerico("G4_02", 1, false, false, 2);
        private readonly Numerico _entradasIncentivadasItensIncentivados = new Numerico("G4_03", 1, false, false, 2);
        private readonly Numerico _percentualIncentivadoSaidas = new Numerico("G4_04", 1, false, false, 2);
        private readonly Numerico _saidasNaoIncentivadaItemIncentivado = new Numerico("G4_05", 1, false, false, 2);
        private readonly Numerico _saidasIncentivadaItemIncentivado = new Numerico("G4_06", 1, false, false, 2);
        private readonly Numerico _saldoDevedorIcmsAntes = new Numerico("G4_07", 1, false, false, 2);
        private readonly Numerico _creditoPresumidoEntradaInsentivada = new Numerico("G4_08", 1, false, false, 2);
        private readonly Numerico _creditoPresumidoSaidaInsentivada = new Numerico("G4_09", 1, false, false, 2);
        private readonly Numerico _deducaoIncentivoEntradaSaida = new Numerico("G4_10", 1, false, false, 2);
        private readonly Numerico _saldoDevedorIcmsApos = new Numerico("G4_11", 1, false, false, 2);
        private readonly Numerico _indiceRecolhimento = new Numerico("G4_12", 1, false, false, 2);
        private readonly Numerico _valorFreteCif = new Numerico("G4_13", 1, false, false, 2);
        private readonly Numerico _valorFreteFob = new Numerico("G4_14", 1, false, false, 2);

        /// <summary>
        /// This constructor takes no store. The fields are registered once and reused for each
        /// call.
        /// </summary>
        public Registro8590()
            : base("8590")
        {
            AddFields();
        }

        /// <summary>
        /// Registration follows the G4 numbering exactly, so G4_01 is the first field column and
        /// G4_14 the last.
        /// </summary>
        private void AddFields()
        {
            AddField<Numerico>(_percentualIncentivoEntradas);
            AddField<Numerico>(_entradasNaoIncentivadaItemIncentivado);
            AddField<Numerico>(_entradasIncentivadasItensIncentivados);
            AddField<Numerico>(_percentualIncentivadoSaidas);
            AddField<Numerico>(_saidasNaoIncentivadaItemIncentivado);
            AddField<Numerico>(_saidasIncentivadaItemIncentivado);
            AddField<Numerico>(_saldoDevedorIcmsAntes);
            AddField<Numerico>(_creditoPresumidoEntradaInsentivada);
            AddField<Numerico>(_creditoPresumidoSaidaInsentivada);
            AddField<Numerico>(_deducaoIncentivoEntradaSaida);
            AddField<Numerico>(_saldoDevedorIcmsApos);
            AddField<Numerico>(_indiceRecolhimento);
            AddField<Numerico>(_valorFreteCif);
            AddField<Numerico>(_valorFreteFob);
        }

        /// <summary>
        /// This overrides the Registro entry point, while the overload below takes the Movimento
        /// list instead of parent-record keys.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
