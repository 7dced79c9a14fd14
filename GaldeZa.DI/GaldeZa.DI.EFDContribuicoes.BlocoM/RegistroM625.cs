/*
 * Writes M625 lines, one per PisCofinsM625 item, each filling eight fields that are registered
 * once and overwritten per item. The params-based Append override writes nothing. Output only
 * comes through the IRegistroFilho overload, which expects the item list as the first element of
 * registros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM625 : Registro, IRegistroFilho
    {
        private readonly Campos.Numerico _detalhamentoValor = new Campos.Numerico("DET_VALOR_AJ", 19, true, scale: 2);
        private readonly Campos.NumericoCodigoIdentificacao _cstCofins = new Campos.NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        /// <summary>
        /// The credit base detail uses 3 decimal places, unlike the 2 used by the value detail.
        /// </summary>
        private readonly Campos.Numerico _detalhamentoBaseCredito = new Campos.Numerico("DET_BC_CRED", 19, true, scale: 3);
        private readonly Campos.Numerico _aliquota = new Campos.Numerico("DET_ALIQ", 8, true, scale: 4);
        private readonly Campos.NumericoData _dataOperacao = new Campos.NumericoData("DT_OPER_AJ");
        private readonly Campos.Alpha _descricaoAjuste = new Campos.Alpha("DESC_AJ", 255);
        private readonly Campos.Alpha _codigoContaContabil = new Campos.Alpha("COD_CTA", 255);
        private readonly Campos.Alpha _informacaoComplementar = new Campos.Alpha("INFO_COMPL", 255);

        private readonly IContribStore _storeContrib;

        public RegistroM625(IContribStore storeContrib) : base("M625")
        {
            this._storeContrib = storeContrib;
            this.AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            #region AdicionarCampos
            // Registration order sets the order of the fields from DET_VALOR_AJ to INFO_COMPL.
            this.AddField(this._detalhamentoValor);
            this.AddField(this._cstCofins);
            this.AddField(this._detalhamentoBaseCredito);
            this.AddField(this._aliquota);
            this.AddField(this._dataOperacao);
            this.AddField(this._descricaoAjuste);
            this.AddField(this._codigoContaContabil);
            this.AddField(this._informacaoComplementar);
            #endregion
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The generic path writes nothing, so callers must use the overload that takes a
            // sequence of records.
            return;
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only the first element is used. First() throws on an empty sequence, and an element
            // that is not a List<PisCofinsM625> makes the method return without output.
            var storeM625 = registros.First() as List<PisCofinsM625>;
            if (storeM625 == null) return;
            foreach (var pisCofinsM625 in storeM625)
            {
                this._detalhamentoValor.Value = pisCofinsM625.DetalhamentoValorContribuicao;
                this._cstCofins.Value = pisCofinsM625.CSTCOFINS;
                this._detalhamentoBaseCredito.Value = pisCofinsM625.DetalhamentoBaseCalculo;
                this._aliquota.Value = pisCofinsM625.DetalhamentoAliquota;
                // DateTime.MinValue is treated as having no operation date, so DT_OPER_AJ is left
                // null.
                if (pisCofinsM625.DataOperacao == DateTime.MinValue) 
                    this._dataOperacao.Value = null;
                else
                    this._dataOperacao.Value = pisCofinsM625.DataOperacao;
                this._descricaoAjuste.Value = pisCofinsM625.Descricao;
                this._codigoContaContabil.Value = pisCofinsM625.ContaContabil;
                this._informacaoComplementar.Value = pisCofinsM625.InformacaoComplementar;
                // One line is written per item, using the field values just assigned.
                this.AppendLine(stringBuilder);
            }
        }
    }
}
