/*
 * Writes one C600 line per group of Z-reduction movements, each followed by its child records. For
 * each reduction in the store it looks up the matching ECF equipment, takes that reduction's
 * movements grouped by Serial, and fills the equipment and counter fields once. It then fills the
 * document and amount fields per group before writing the line. All fields are shared instance
 * state overwritten before every AppendLine, so the set-then-write order inside the loops matters.
 * RegistroFilhos has to be assigned by the caller before Append runs, since the constructor does
 * not set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SefII.BlocoC
{
    /// <summary>
    /// Reduções Z
    /// </summary>
    public class RegistroC600 : Registro, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        private Estabelecimento _estabelecimento;

        #region Campos

        private readonly static string[] _modelos = { "01", "55", "04" };
        private readonly Alpha _cpfCons = new Alpha("CPF_CONS", 11);
        private readonly Alpha _cnpjCons = new Alpha("CNPJ_CONS", 14);
        private readonly Alpha _codMod = new Alpha("COD_MOD", 2);
        private readonly NumericoCodigoIdentificacao _codSit = new NumericoCodigoIdentificacao("COD_SIT", 2);
        private readonly Numerico _ecfCx = new Numerico("ECF_CX", 1);
        private readonly Alpha _ecfFab = new Alpha("ECF_FAB", 20);
        private readonly Numerico _cro = new Numerico("CRO", 1);
        private readonly Numerico _crz = new Numerico("CRZ", 1);
        private readonly Numerico _numDoc = new Numerico("NUM_DOC", 1);
        private readonly NumericoData _dtDoc = new NumericoData("DT_DOC");
        private readonly Alpha _cop = new Alpha("COP", 4);
        private readonly Numerico _vlDoc = new Numerico("VL_DOC", 1, true, false, 2);
        private readonly Numerico _vlCancIcms = new Numerico("VL_CANC_ICMS", 1, true, false, 2);
        private readonly Numerico _vlDescIcms = new Numerico("VL_DESC_ICMS", 1, true, false, 2);
        private readonly Numerico _vlAcmoIcms = new Numerico("VL_ACMO_ICMS", 1, true, false, 2);
        private readonly Numerico _vlOpIss = new Numerico("VL_OP_ISS", 1, true, false, 2);
        private readonly Numerico _vlBcIcms = new Numerico("VL_BC_ICMS", 1, true, false, 2);
        private readonly Numerico _vlIcms = new Numerico("VL_ICMS", 1, true, false, 2);
        private readonly Numerico _vlIsn = new Numerico("VL_ISN", 1, true, false, 2);
        private readonly Numerico _vlNt = new Numerico("VL_NT", 1, true, false, 2);
        private readonly Numerico _vlSt = new Numerico("VL_ST", 1, true, false, 2);

        #endregion Campos

        public RegistroC600(IStoreSef parameterSef) : base("C600")
        {
            _storeSef = parameterSef;
            this.AddField();
        }

        /// <summary>
        /// Keeps the establishment in the field and then runs the main override with an empty key
        /// array.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            this.Append(stringBuilder, Array.Empty<object>());
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var reducaoZ in _storeSef.ReducoesZ)
            {
                // First throws InvalidOperationException when no equipment has a Codigo equal to
                // the reduction's EquipamentoId.
                var equipamentoEcf = _storeSef.EquipamentosEcfs.First((v) => v.Codigo == reducaoZ.EquipamentoId);

                // Each distinct Serial becomes one C600 line, and its key is written as NUM_DOC.
                var movimentos = _storeSef.Movimentos.SomenteReducaoZ(reducaoZ).GroupBy(v => v.Serial);

                // These four fields are the same for every reduction: consumer CPF and CNPJ are
                // left empty and the situation code is fixed at "00".
                this._cpfCons.Value = string.Empty;
                this._cnpjCons.Value = string.Empty;
                this._codMod.Value = equipamentoEcf.ModeloDocumento;
                this._codSit.Value = "00";
                this._ecfCx.Value = equipamentoEcf.NumeroCaixa;
                this._ecfFab.Value = equipamentoEcf.NumeroSerie;
                this._cro.Value = reducaoZ.CooReinicio;
                this._crz.Value = reducaoZ.ContadorReducao;

                foreach (var movimento in movimentos)
                {
                    this._numDoc.Value = movimento.Key;
                    // The document date is the latest DocLanc in the group.
                    this._dtDoc.Value = movimento.Max(v => v.DocLanc);
                    this._cop.Value = $"SP10";
                    this._vlDoc.Value = movimento.Sum(v => v.ValorContabil);
                    // VL_DOC sums every movement, cancelled ones included, while this sums only
                    // the cancelled ones; with values 100 and 30, where the 30 is cancelled,
                    // VL_DOC is 130 and VL_CANC_ICMS is 30.
                    this._vlCancIcms.Value = movimento.Where(v => v.Cancelado).Sum(v => v.ValorContabil);
                    this._vlDescIcms.Value = movimento.Sum(v => v.DescontoTotalLinha);
                    // VL_ACMO_ICMS, VL_OP_ISS, VL_ISN and VL_NT are always written as zero.
                    this._vlAcmoIcms.Value = decimal.Zero;
                    this._vlOpIss.Value = decimal.Zero;
                    this._vlBcIcms.Value = movimento.Sum(v => v.BaseIcms);
                    this._vlIcms.Value = movimento.Sum(v => v.ValorIcms);
                    this._vlIsn.Value = decimal.Zero;
                    this._vlNt.Value = decimal.Zero;
                    this._vlSt.Value = movimento.Sum(v => v.BaseIcmsSt);

                    this.AppendLine(stringBuilder);
                    // Children are written right after their parent line and receive the same
                    // group of movements, so each child block sits under the C600 it belongs to.
                    this.RegistroFilhos.Append(stringBuilder, movimento);
                }
            }
        }

        /// <summary>
        /// Child records written beneath each C600 line; assigned from outside.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        /// <summary>
        /// Each field is added once, in the sequence the record's columns are declared.
        /// </summary>
        private void AddField()
        {
            this.AddField(this._cpfCons);
            this.AddField(this._cnpjCons);
            this.AddField(this._codMod);
            this.AddField(this._codSit);
            this.AddField(this._ecfCx);
            this.AddField(this._ecfFab);
            this.AddField(this._cro);
            this.AddField(this._crz);
            this.AddField(this._numDoc);
            this.AddField(this._dtDoc);
            this.AddField(this._cop);
            this.AddField(this._vlDoc);
            this.AddField(this._vlCancIcms);
            this.AddField(this._vlDescIcms);
            this.AddField(this._vlAcmoIcms);
            this.AddField(this._vlOpIss);
            this.AddField(this._vlBcIcms);
            this.AddField(this._vlIcms);
            this.AddField(this._vlIsn);
            this.AddField(this._vlNt);
            this.AddField(this._vlSt);
        }
    }
}
