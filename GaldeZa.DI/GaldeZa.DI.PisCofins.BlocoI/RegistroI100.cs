/*
 * Writes the I100 lines of one establishment, then drives the lines nested under each. The
 * establishment is set through the two-argument Append, which calls the override. The override
 * reads every I100 record in the store whose EntidadeId equals the establishment's Codigo. For
 * each record, the shared field objects are overwritten and one line is emitted. That record's
 * I200List is then handed to each injected child writer, so child lines follow their parent line
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoI
{
    public class RegistroI100 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Store shared with the child writers; its I100Records list is the source of every line
        /// this class writes.
        /// </summary>
        private readonly IContribStore _contribStore;
        /// <summary>
        /// Set only by Append(IStringBuilder, Estabelecimento); the override filters on it, so it
        /// must be assigned first.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly List<IRegistroFilho> _registrosFilhos;
        /// <summary>
        /// Field objects are created once and reused: each loop pass overwrites their values before
        /// AppendLine.
        /// </summary>
        private readonly Numerico _valorTotalFaturamento = new Numerico("VL_REC", 19);
        private readonly NumericoCodigoIdentificacao _cstPisCofins = new NumericoCodigoIdentificacao("CST_PIS_COFINS", 2, true);
        private readonly Numerico _valorTotalDeducaoGeral = new Numerico("VL_TOT_DED_GER", 19);
        private readonly Numerico _valorTotalDeducaoEspecifico = new Numerico("VL_TOT_DED_ESP ", 19);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8);
        private readonly Numerico _valorPis = new Numerico("VLR_PIS", 19);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        public RegistroI100(IContribStore contribStore, List<IRegistroFilho> registrosFilhos) : base("I100")
        {
            _contribStore = contribStore;
            _registrosFilhos = registrosFilhos;
            // Each child is also registered with the base record's Registros list; the cast throws
            // InvalidCastException for a child that does not implement IRegistro.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }
        private void AddFields()
        {
            AddField(_valorTotalFaturamento);
            AddField(_cstPisCofins);
            AddField(_valorTotalDeducaoGeral);
            AddField(_valorTotalDeducaoEspecifico);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_informacaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // No matching record means no I100 line and no child calls for this establishment.
            foreach (var item in _contribStore.I100Records.Where(c => c.EntidadeId == _estabelecimento.Codigo))
            {
                _valorTotalFaturamento.Value = item.ValorTotalFaturamento;
                _cstPisCofins.Value = item.CstPisCofins;
                _valorTotalDeducaoGeral.Value = item.ValorTotalGeral;
                _valorTotalDeducaoEspecifico.Value = item.ValorTotalEspecifico;
                _valorBasePis.Value = item.ValorBasePisPasep;
                _aliqPis.Value = item.AliqPisPasep;
                _valorPis.Value = item.ValorPisPasep;
                _valorBaseCofins.Value = item.ValorBaseCofins;
                _aliqCofins.Value = item.AliqCofins;
                _valorCofins.Value = item.ValorCofins;
                _informacaoComplementar.Value = item.InformacaoComplementar;
                AppendLine(stringBuilder);

                // Children are called in list order after every parent line, receiving only this
                // record's I200List as objects.
                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, item.I200List.Cast<object>());
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            // The one-argument call reaches the override with an empty key array, which is not
            // read.
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
