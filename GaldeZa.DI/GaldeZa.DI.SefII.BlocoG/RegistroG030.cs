/*
 * Writes G030 lines, one per Z reduction (ReducaoZ), each summing up the ECF equipment and the
 * fiscal movements linked to that reduction. The list overload picks reductions by date from the
 * store. The ReducaoZ overload pins one reduction in _reducaoZ, so that only it is written, and
 * then clears it. Each line is built by overwriting the shared field objects and calling
 * AppendLine, so the values of one line never carry into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    // ReSharper disable once InconsistentNaming
    public class RegistroG030 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        /// <summary>
        /// Non-null only while the ReducaoZ overload runs; it makes the list overload skip date
        /// matching.
        /// </summary>
        private ReducaoZ _reducaoZ;
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Numerico _numeroCaixa = new Numerico("ECF_CX", 1);
        private readonly Numerico _posicaoContadorReinicioOper = new Numerico("ECF_CX", 1);
        private readonly Numerico _numeroPrimeiroCupomFiscal = new Numerico("NUM_DOC_INI", 1);
        private readonly Numerico _numeroUltimoCupomFiscal = new Numerico("NUM_DOC_FIN", 1);
        private readonly Numerico _qtdeCuponsEmitidosPeriodo = new Numerico("QTD_DOC", 1);
        private readonly Numerico _valorContabilTotalPeriodo = new Numerico("VL_CONT", 1, false);
        private readonly Numerico _valorTotalIssPeriodo = new Numerico("VL_ISS", 1, false);
        private readonly Numerico _valorTotalIcmsDebitadoPeriodo = new Numerico("VL_ICMS", 1, false);
        private readonly Numerico _valorTotalIcmsStPeriodo = new Numerico("VL_ICMS_ST", 1, false);

        public RegistroG030(IStoreSef storeSef)
            : base("G030")
        {
            _storeSef = storeSef;

            AddFields();
        }

        /// <summary>
        /// The order of the AddField calls sets the column order of each written line.
        /// </summary>
        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_numeroCaixa);
            AddField(_posicaoContadorReinicioOper);
            AddField(_numeroPrimeiroCupomFiscal);
            AddField(_numeroUltimoCupomFiscal);
            AddField(_qtdeCuponsEmitidosPeriodo);
            AddField(_valorContabilTotalPeriodo);
            AddField(_valorTotalIssPeriodo);
            AddField(_valorTotalIcmsDebitadoPeriodo);
            AddField(_valorTotalIcmsStPeriodo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty list writes nothing, even when _reducaoZ is set.
            if (!movimentos.Any()) return;

            // A reduction is written when any movement's DocDoc equals its DataEmissao, so two
            // reductions on the same date give two lines; the list only selects reductions and is
            // not used for the totals.
            foreach (var reducaoZ in _reducaoZ != null ? new[] { _reducaoZ } : _storeSef.ReducoesZ.Where(c => movimentos.Any(m => m.DocDoc == c.DataEmissao)))
            {
                // First throws InvalidOperationException when no equipment has this EquipamentoId.
                var equipamentoECF = _storeSef.EquipamentosEcfs.First(v => v.Codigo == reducaoZ.EquipamentoId);

                // The totals come from every store movement of this reduction, not from the list
                // passed in.
                var movimentosEcf = _storeSef.Movimentos.SomenteReducaoZ(reducaoZ).ToList();

                _codigoModelo.Value = equipamentoECF.ModeloDocumento;
                _numeroCaixa.Value = equipamentoECF.NumeroCaixa;
                _posicaoContadorReinicioOper.Value = reducaoZ.CooReinicio;
                _numeroPrimeiroCupomFiscal.Value = reducaoZ.CooInicial;
                _numeroUltimoCupomFiscal.Value = reducaoZ.CooFinal;
                // Counts distinct (ObjType, DocEntry) pairs, so a document with several rows
                // counts once; three rows from two documents give 2.
                _qtdeCuponsEmitidosPeriodo.Value = movimentosEcf.Select(c => new { c.ObjType, c.DocEntry }).Distinct().Count();
                _valorContabilTotalPeriodo.Value = movimentosEcf.Sum(c => c.ValorContabil);
                _valorTotalIssPeriodo.Value = movimentosEcf.Sum(c => c.ValorIss);
                _valorTotalIcmsDebitadoPeriodo.Value = movimentosEcf.Sum(c => c.ValorIcms);
                _valorTotalIcmsStPeriodo.Value = movimentosEcf.Sum(c => c.ValorIcmsSt);
                // Writes the values set above; the next pass overwrites them.
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ)
        {
            _reducaoZ = reducaoZ;
            Append(stringBuilder, _storeSef.Movimentos.SomenteReducaoZ(reducaoZ).ToList());
            // Cleared so that later list calls go back to date matching.
            _reducaoZ = null;
        }
    }
}
